// Replacement for the outside asset PrometeoCarController: only what src/ reads of it, the car's
// speed in km/h taken from its Rigidbody, and its top speed. It does not drive the car.
using UnityEngine;

public class PrometeoCarController : MonoBehaviour
{
    public int maxSpeed = 90;

    public float carSpeed => GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
}
