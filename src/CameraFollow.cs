/*
 * Eases a camera after a target transform each physics step, turning it toward the target and
 * moving it toward the target's position plus the camera's starting position.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [Range(1,10)]
    public float followSpeed = 2;
    [Range(1, 10)]
    public float lookSpeed = 5;
    public Transform carTransform;

    Vector3 initialCameraPosition;

    private void Start()
    {
        initialCameraPosition = gameObject.transform.position;
    }

    private void FixedUpdate()
    {
        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(carTransform.position.x, carTransform.position.y, carTransform.position.z) - transform.position, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, lookSpeed * Time.deltaTime);

        // Start's recorded world position serves as a fixed offset from the target, so the camera
        // keeps that spacing as the target moves.
        Vector3 moveLocation = initialCameraPosition + carTransform.transform.position;
        // Each step covers followSpeed * Time.deltaTime of the remaining gap; at followSpeed 2
        // with a 0.02 s physics step, that is 4% per step.
        transform.position = Vector3.Lerp(transform.position, moveLocation, followSpeed * Time.deltaTime);
    }
}
