/*
 * First-person look: Mouse X turns playerBody about the up axis, and Mouse Y tilts this object.
 * Outside "underworld", a slow sway is added to all three angles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public float speed = 0.005f;
    public float RotAngleZ = 5f;

    public Transform playerBody;

    [SerializeField] float xRotation;
    float r;
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "underworld")
        {
        r = 0f;
        }
        else
        {
        // With speed 0.005, one full sway cycle between -RotAngleZ and RotAngleZ takes 400 s.
        // drunkController sets RotAngleZ from drunkLevel.
        r = Mathf.SmoothStep(-RotAngleZ, RotAngleZ, Mathf.PingPong(Time.time * speed, 1f));   
        }

        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;
        xRotation -= mouseY;
        // The clamp runs before the sway is added, so the final pitch can pass ±90 by r.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        this.gameObject.transform.localRotation = Quaternion.Euler(xRotation + r, 0f + r, 0f + r);

        playerBody.Rotate(Vector3.up * mouseX);
    }
}
