/*
 * Drives a chase camera while the player is in the car. Mouse input accumulates pitch and yaw
 * angles clamped to ±90°, and a slow ping-pong sway r is added to every rotation axis. A/D ease
 * the LookAtConstraint roll toward a tilt scaled by the car's speed ratio, and the scroll wheel
 * moves the camera along local Z. Pressing B while rayCast_ reports being in the vehicle puts the
 * player back beside ladaPivot, re-parents the overlay camera and disables this object. A
 * self-restarting coroutine refreshes the tilt multiplier from carController0 every two seconds,
 * and dC's drunk level slows the roll easing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;

public class mouseLook3rdPerson : MonoBehaviour
{

    public Transform playerBody;
    [SerializeField]
    private float xRotation;
    public float yRotation;
    public float mouseSensitivity = 40f;
    public float distanceZ;
    private float tiltAngle;
    /// <summary>
    /// Taken from this same object in Start; its roll is rewritten every frame by the steering
    /// branches below.
    /// </summary>
    private LookAtConstraint lookAtC;

    public float speed_;
    public GameObject player;
    public GameObject ladaPivot;

    public rayCast rayCast_;

    public GameObject playercam;

    public PrometeoCarController carController0;

    [SerializeField] private float scroll;
    [SerializeField] private float cameraTiltMult;

    public float speed = 0.005f;
    public float RotAngleZ = 5;
    private float addYMult;
    [SerializeField]
    private float addY;

    [SerializeField]
    private float r;

    public Transform overlayCam;

    public drunkController dC;
    void Start()
    {
        lookAtC = GetComponent<LookAtConstraint>();

        // Set on every Start, replacing any inspector value; scrolling then adds to it.
        distanceZ = -5.75f;
        //Set the cursor lock state
        Cursor.lockState = CursorLockMode.Locked;
        StartCoroutine(refreshInterval(2f));
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.B) && rayCast_.isInVechicle)
        {
            // The player reappears offset by 3 units on x and y from the car pivot.
            player.transform.position = new Vector3(ladaPivot.transform.position.x + 3, ladaPivot.transform.position.y +3, ladaPivot.transform.position.z);
            player.SetActive(true);
            rayCast_.isInVechicle = false;
            rayCast_.overlayCam.transform.position = playercam.transform.position;
            overlayCam.parent = playercam.transform;
            // Disabling this object stops its Update, so this exit check and all camera motion
            // pause until it is reactivated.
            gameObject.SetActive(false);
        }

        if (Input.GetKey(KeyCode.W) && rayCast_.isInVechicle)
        {
            addYMult = 1;
        }
        else
        {
            addYMult = 2;
        }

        if (!Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
        {
            // With no steering key held, roll eases toward 0. SmoothStep clamps t to 0..1 and
            // smooths it as 3t²−2t³. With speed_ 0.1 and drunkLevel 0.05, t is 0.1, giving a 0.028
            // weight, so a roll of 20 becomes about 19.44 this frame. A higher drunk level lowers
            // t and slows the return.
            lookAtC.roll = Mathf.SmoothStep(lookAtC.roll, 0, (speed_ - dC.drunkLevel) + 0.05f);
        }

        if (Input.GetKey(KeyCode.D))
        {
            // The target tilt is 25° times the speed ratio, so at half max speed it is 12.5°. Only
            // the D branch adds the sway r on top.
            lookAtC.roll = r + Mathf.SmoothStep(lookAtC.roll, 25 * cameraTiltMult, (speed_ - dC.drunkLevel) + 0.05f);
        }

        if (Input.GetKey(KeyCode.A))
        {
            lookAtC.roll = Mathf.SmoothStep(lookAtC.roll, -25 * cameraTiltMult, (speed_ - dC.drunkLevel) + 0.05f);
        }

        // The previous frame's scroll is applied before the new value is read, so scrolling takes
        // effect one frame later.
        distanceZ += scroll;
        scroll = Input.GetAxis("scrollWheel");

        // r sweeps between −RotAngleZ and +RotAngleZ. With speed 0.005, each 0→1 leg of PingPong
        // lasts 200 seconds.
        r = Mathf.SmoothStep(-RotAngleZ, RotAngleZ, Mathf.PingPong(Time.time * speed, 1));

        // mouse options
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        yRotation -= mouseX;
        xRotation -= mouseY;

        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        yRotation = Mathf.Clamp(yRotation, -90f, 90f);

        // The same sway r is added to pitch, yaw and roll.
        transform.rotation = Quaternion.Euler(xRotation + r, r, tiltAngle + r);

        // Height follows pitch: an xRotation of 45 raises the camera by 3 units plus addY.
        transform.localPosition = new Vector3(transform.localPosition.x, (xRotation/15) + addY, distanceZ);
        
        // The body turns by the unclamped mouseX, so it can keep turning after the camera yaw has
        // stopped at ±90.
        playerBody.Rotate(Vector3.up * mouseX);
    }
    private void FixedUpdate()
    {

    }
    IEnumerator refreshInterval(float interval)
    {
        // The absolute value makes reversing tilt the same as driving forward at the same speed.
        cameraTiltMult = Mathf.Abs(carController0.carSpeed / carController0.maxSpeed);
        yield return new WaitForSeconds(interval);
        // Reschedules itself with a fixed 2-second interval, whatever interval was passed in.
        StartCoroutine(refreshInterval(2f));
    }

    IEnumerator rumble()
    {
        addY = Mathf.SmoothStep(-1, 1, r + Mathf.PingPong(Time.time * 25, 1)) * (Mathf.Round(carController0.carSpeed / carController0.maxSpeed * 100) / 100) * 0.01f*addYMult;
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("rumble");
    }

}
