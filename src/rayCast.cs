/*
 * Casts a ray forward from this transform each frame to handle attacks and interactions. Holding
 * the left mouse button while canPunch is true plays the punch, starts a one-second cooldown, and
 * pushes the body hit within mask; "chicken" targets also lose speed and health. On the
 * interactKey press, a hit "ladaKaara" enters the car, "150%" and "5.5%" drinks are bought from
 * moneyManager and raise dController, and "100€" pickups add money; in the "underworld" scene
 * drinks cost nothing. isInVechicle is shared with mouseLook3rdPerson, which also clears it on
 * exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class rayCast : MonoBehaviour
{
    [SerializeField]
    private int rayLength = 3;
    [SerializeField]
    private LayerMask layerMaskInteract;
    [SerializeField]
    private string excludeLayerName;
    [SerializeField]
    public KeyCode interactKey = KeyCode.E;
    [SerializeField]
    private drunkController dController;
    private bool isCrosshairActive;
    public GameObject nkObject;
    /// <summary>
    /// Makes the crosshair switch on only on the first frame a tagged object is hit; it is reset
    /// once the interaction ray hits nothing.
    /// </summary>
    private bool doOnce;
    [SerializeField]
    private Image crosshair;
    [SerializeField]
    private Image attackCrosshair;
    public LayerMask mask;
    public GameObject player;
    private moneyManager mM;
    [SerializeField]
    private GameObject rahaMäärä;

    [SerializeField]
    private dialogueManager dialogue;

    [SerializeField]
    private string dialogueString;

    /// <summary>
    /// Pool of characters sampled by randomString to build dialogueString.
    /// </summary>
    const string glyphs = "...jjhhttmmnnbbzzaay...";

    private Rigidbody hitRigid;
    private chasePlayer hitChasePlayer;
    private UnityEngine.AI.NavMeshAgent hitNavMeshAgent;

    public Transform punchHand;

    [SerializeField]
    private bool canPunch = true;

    public Animator attackAnimator;

    public string currentWeapon;

    public GameObject haulikko;
    public GameObject nyrkki;

    public GameObject bullet;

    private bool reloading;

    public float reloadTime;

    public bool canReEnter = true;
    public float waitTimeActual;

    /// <summary>
    /// Set when entering the car. It is cleared here on interactKey or by mouseLook3rdPerson on B.
    /// </summary>
    public bool isInVechicle;
    public GameObject ladaPivot;

    public GameObject driverCam;
    public GameObject overlayCam;

    void Start()
    {
        StartCoroutine("m");
        // The money checks below need mM, which is taken from the rahaMäärä object.
        mM = rahaMäärä.GetComponent<moneyManager>();
        StartCoroutine("randomString");
        canPunch = true;
    }

    private IEnumerator randomString()
    {
        dialogueString = "";

        // count is drawn once before the loop. Integer Random.Range excludes its maximum, so
        // strings have 1 to 39 characters.
        for (int i = 0, count = Random.Range(1, 40); i < count; i++)
        {
            dialogueString = dialogueString + glyphs[Random.Range(0, glyphs.Length)];
        }

        yield return new WaitForSeconds(1f);

        // Restarts itself, so the gibberish line changes every second.
        StartCoroutine("randomString");
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            // F toggles the Light component on this object.
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
        }

        if (Input.GetKeyDown(interactKey) && isInVechicle)
        {
            isInVechicle = false;
            // Leaving the car puts the player 3 units along x from the pivot, at the pivot's
            // height.
            player.transform.position = new Vector3(ladaPivot.transform.position.x + 3, ladaPivot.transform.position.y, ladaPivot.transform.position.z);
            player.SetActive(true);
        }

        // These keys are checked while held, so the weapon choice is reapplied every frame the key
        // is down.
        if (Input.GetKey(KeyCode.Alpha1))
        {
            nyrkki.SetActive(true);
            haulikko.SetActive(false);
        }
        if (Input.GetKey(KeyCode.Alpha2))
        {
            nyrkki.SetActive(false);
            haulikko.SetActive(true);
        }

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;

        // Because the button is read while held, an attack repeats each time the cooldown ends.
        if (Input.GetMouseButton(0) && canPunch == true)
        {
            attackAnimator.Play("punch");

            // punchTimer clears canPunch immediately, so at most one swing lands per second.
            StartCoroutine("punchTimer");
            if (Physics.Raycast(transform.position, forward, out hit, rayLength, mask))
            {
                // Every collider hit within mask gets a −5000 local-Z force, so it needs a
                // Rigidbody.
                hit.collider.GetComponent<Rigidbody>().AddRelativeForce(0, 0, -5000);
                if (hit.collider.CompareTag("chicken"))
                {
                    punchHand.LookAt(hit.collider.gameObject.transform.position);
                    hitRigid = hit.collider.gameObject.GetComponent<Rigidbody>();
                    hitChasePlayer = hit.collider.gameObject.GetComponent<chasePlayer>();
                    hitNavMeshAgent = hit.collider.GetComponent<UnityEngine.AI.NavMeshAgent>();

                    if (!doOnce)
                    {
                        CrosshairChange(true);
                    }
                    isCrosshairActive = true;
                    doOnce = true;

                    // The same button was already required above, so this branch runs on every
                    // chicken hit. Each hit adds another push, halves the agent's speed (two hits
                    // leave a quarter) and removes 5 health.
                    if (Input.GetMouseButton(0))
                    {
                        hitRigid.AddRelativeForce(0, 0, -500);

                        hitNavMeshAgent.speed /= 2;

                        hitChasePlayer.healthAmount -= 5;
                    }

                }
            }
        }

        // This second cast has no layer mask, so any collider within rayLength counts.
        if (Physics.Raycast(transform.position, forward, out hit, rayLength))
        {

            if (Input.GetKeyDown(interactKey))
            {
                if (hit.collider.CompareTag("ladaKaara") && !isInVechicle)
                {
                    // interactTimer holds canReEnter false for one second.
                    StartCoroutine("interactTimer");
                    driverCam.SetActive(true);
                    overlayCam.transform.position = driverCam.transform.position;
                    overlayCam.transform.rotation = driverCam.transform.rotation;
                    // The overlay camera copies the driver camera's pose first, then becomes its
                    // child so it follows the car.
                    overlayCam.transform.parent = driverCam.transform;
                    player.SetActive(false);
                    overlayCam.SetActive(true);
                    isInVechicle = true;
                }

                if (hit.collider.CompareTag("150%"))
                {
                    if (!doOnce)
                    {
                        CrosshairChange(true);
                    }
                    isCrosshairActive = true;
                    doOnce = true;

                    // This repeats the press check already passed above, so it is true here.
                    if (Input.GetKeyDown(interactKey))
                    {
                        if (SceneManager.GetActiveScene().name != "underworld")
                        {
                            // The purchase needs money above 499: exactly 500 passes and leaves 0,
                            // while 499.5 fails.
                            if (mM.money > 499)
                            {
                                mM.money = mM.money - 500;
                                dController.amount += 0.7f;
                                StartCoroutine(dController.drunkTimer(0.02f, 0.02f));
                                Destroy(hit.collider.gameObject);
                            }
                            else
                            {
                                // Below a drunk level of 0.3 the readable message is shown; above
                                // it, the random dialogueString is shown.
                                if (dController.drunkLevel < 0.3f)
                                {
                                    StartCoroutine(dialogue.dialogueText("unohdin että olen köyhä, tarvitsen 500€.", 7.5f));
                                }
                                else
                                {
                                    StartCoroutine(dialogue.dialogueText(dialogueString, 7.5f));
                                }
                            }
                        }
                        else
                        {
                            // In "underworld" the drink is free but has the same effect as a paid
                            // one.
                            dController.amount += 0.7f;
                            StartCoroutine(dController.drunkTimer(0.02f, 0.02f));
                            Destroy(hit.collider.gameObject);
                        }
                    }
                }

                if (hit.collider.CompareTag("5.5%"))
                {
                    if (!doOnce)
                    {
                        CrosshairChange(true);
                    }
                    isCrosshairActive = true;
                    doOnce = true;

                    if (Input.GetKeyDown(interactKey))
                    {
                        if (SceneManager.GetActiveScene().name != "underworld")
                        {
                            if (mM.money > 199)
                            {
                                dController.amount += 0.15f;
                                StartCoroutine(dController.drunkTimer(0.02f, 0.02f));
                                // Destroy takes effect at the end of the frame, so deducting money
                                // after it still works.
                                Destroy(hit.collider.gameObject);
                                mM.money = mM.money - 200;
                            }
                            else
                            {
                                // This drink uses a lower threshold of 0.15 for switching to the
                                // slurred line.
                                if (dController.drunkLevel < 0.15f)
                                {
                                    StartCoroutine(dialogue.dialogueText("unohdin että olen köyhä, tarvitsen 200€.", 7.5f));
                                }
                                else
                                {
                                    StartCoroutine(dialogue.dialogueText("uhgFhurhw hghh... *hik*", 7.5f));
                                }
                            }
                        }
                        else
                        {
                            // The free version here adds 0.3, double the paid amount.
                            dController.amount += 0.3f;
                            StartCoroutine(dController.drunkTimer(0.02f, 0.02f));
                            Destroy(hit.collider.gameObject);
                        }
                    }
                }

                if (hit.collider.CompareTag("100€"))
                {
                    if (!doOnce)
                    {
                        CrosshairChange(true);
                    }
                    isCrosshairActive = true;
                    doOnce = true;

                    if (Input.GetKeyDown(interactKey))
                    {
                        mM.money += 100f;
                        Destroy(hit.collider.gameObject);
                    }
                }
            }
            else
            {
                // When the ray hits something but interactKey is not pressed, the punch hand's
                // rotation is reset.
                punchHand.localRotation = Quaternion.identity;
            }
        }
        else if (isCrosshairActive)
        {
            CrosshairChange(false);
            doOnce = false;
        }
    }


    /// <summary>
    /// The crosshair is enabled only when on is true and doOnce is still false, which is why
    /// callers set doOnce only after calling this. Every other call hides it.
    /// </summary>
    void CrosshairChange(bool on)
    {
        if (on && !doOnce)
        {
            crosshair.enabled = true;
            isCrosshairActive = true;
        }
        else
        {
            crosshair.enabled = false;
            isCrosshairActive = false;
        }
    }

    private IEnumerator punchTimer()
    {
        canPunch = false;
        yield return new WaitForSeconds(1f);
        canPunch = true;
    }

    private IEnumerator shotgunTimer(int pellets)
    {
        Vector3 forward = new Vector3(transform.forward.x - Random.Range(-10f, 10f), transform.forward.y - Random.Range(-10f, 10f), transform.forward.z - Random.Range(-10f, 10f));

        if (pellets > 0)
        {
            RaycastHit hit;
            pellets--;
            if (Physics.Raycast(transform.position, forward, out hit, 10, layerMaskInteract))
            {
                Debug.Log("hitBalls");
                hit.collider.GetComponent<Rigidbody>().AddRelativeForce(0, 0, Random.Range(-1500, -500));
            }
        }
        else
        {
            StopCoroutine("shotgunTimer");
        }
        yield return new WaitForSeconds(Random.Range(0.001f, 0.005f));
    }

    private IEnumerator shotgunReload()
    {
        reloading = true;
        yield return new WaitForSeconds(reloadTime);
        reloading = false;
    }


    IEnumerator m()
    {
        yield return new WaitForSeconds(Random.Range(1, 5));
        StartCoroutine("m");
    }

    /// <summary>
    /// Keeps canReEnter false for one second after entering the car.
    /// </summary>
    IEnumerator interactTimer()
    {
        canReEnter = false;
        yield return new WaitForSeconds(1f);
        canReEnter = true;
    }
}
