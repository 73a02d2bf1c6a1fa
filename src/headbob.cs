/*
 * Bobs the camera while the player body moves. FixedUpdate reads the player's Rigidbody velocity
 * and applies a wave offset to the camera's rotation and height. When the player is still, it
 * starts moderate, which eases the height back to 0.
 */
using System.Collections;
using UnityEngine;

public class headbob : MonoBehaviour
{
    playerRigidMove rigidMove;
    Rigidbody rb;
    float r;
    [SerializeField]bool canBob = true;
    public bool isBobbing;
    [SerializeField] float strength;
    [SerializeField] float timeMult;
    [SerializeField] public float rotMult;
    void Start()
    {
        rigidMove = GameObject.Find("player").GetComponent<playerRigidMove>();
        rb = GameObject.Find("player").GetComponent<Rigidbody>();
    }
    void Update()
    {
    }
    void FixedUpdate()
    {
        // PingPong runs from 0 to 1 and back over 2/timeMult seconds, and SmoothStep maps that to
        // -strength..strength with eased ends.
        r = Mathf.SmoothStep(-strength, strength, Mathf.PingPong(Time.time * timeMult, 1f));

        if (canBob)
        {
            // && binds before ||, so this reads as: z speed above 0.1, or x speed above 0.1 while
            // not grounded.
            if (Mathf.Abs(rb.velocity.z) > 0.1f || Mathf.Abs(rb.velocity.x) > 0.1f && !rigidMove.isGrounded)
            {
                transform.localRotation = Quaternion.Euler(r * rotMult, r * rotMult, r * rotMult);
                transform.localPosition = new Vector3(0, r, 0);
                isBobbing = true;
            }
            else
            {
                isBobbing = false;
                StartCoroutine("moderate");
            }
        }
    }
    IEnumerator moderate()
    {
        canBob = false;
        if (Mathf.Abs(transform.localPosition.y) > 0.0002f)
        {
            // With t at 0.1, SmoothStep's factor is 0.028, so each call keeps 97.2% of the height.
            // Below 0.0002 the height snaps to 0.
            transform.localPosition = new Vector3(0f, Mathf.SmoothStep(transform.localPosition.y, 0f,0.1f), 0f);
        }
        else
        {
            transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        canBob = true;
        yield return new WaitForSeconds(0.05f);
        if (!canBob)
        {
            StartCoroutine("moderate");
        }
    }
}
