/*
 * Moves a Rigidbody player from the Vertical and Horizontal axes by overwriting its velocity each
 * frame. Left Shift doubles the speed while held, and Space applies an upward force for a jump
 * when a ground check succeeds.
 */
using UnityEngine;

public class playerRigidMove : MonoBehaviour
{
    public float speed;
    public float jumpHeight;
    public Rigidbody rigid;
    private Vector3 moveV3;

    public float SpeedMultipl;
    public LayerMask groundMask;
    public GameObject playerCam;

    public bool isGrounded;
    public Transform groundCheck;
    public float groundDistance;

    public bool isCrouching;

    public bool isRunning;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame from a sphere at groundCheck, so any value written by
        // OnTriggerStay is replaced on the next Update.
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            rigid.AddForce(new Vector3(0, jumpHeight, 0));
        }

        // Vertical speed is carried over from the current velocity so that gravity and jump force
        // still act after velocity is overwritten.
        moveV3 = (transform.forward * speed * SpeedMultipl * Input.GetAxis("Vertical")) + (transform.right * speed * SpeedMultipl * Input.GetAxis("Horizontal")) + (transform.up * rigid.velocity.y);

        rigid.velocity = moveV3;

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            isRunning = true;
            SpeedMultipl = 2;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            isRunning = false;
            SpeedMultipl = 1;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // ORing in the collider's layer bit leaves the mask unchanged only if that layer is
        // already in groundMask. For example, layer 8 against mask 0x100 matches.
        if (groundMask == (groundMask | (1 << other.transform.gameObject.layer)))
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }
    }
}
