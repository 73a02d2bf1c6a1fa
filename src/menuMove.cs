/*
 * Unlocks the cursor and slowly drifts this object. Each frame r swings within ±0.0002 over a 20 s
 * cycle and is used directly in the quaternion. Half of r is added to every position axis, so the
 * position wanders cumulatively.
 */
using UnityEngine;

public class menuMove : MonoBehaviour
{
    float r;
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
    }
    void Update()
    {
        float r = Mathf.SmoothStep(-0.0002f, 0.0002f, Mathf.PingPong(Time.time * 0.1f, 1f));
        transform.localRotation = new Quaternion(r, r, r, 0.1f);

        transform.localPosition = new Vector3(transform.localPosition.x + r/2, transform.localPosition.y + r/2, transform.localPosition.z + r/2);
    }
}
