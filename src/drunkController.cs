/*
 * Drives the drunk effect from one shared drunkLevel. Every 0.2 s, timer pushes the level into
 * camera tilt and a screen material. FixedUpdate puts it into a post-processing Volume's weight,
 * and movementSpeed turns it into a random walk speed. Every 0.1 s, minusTimer lowers the level at
 * a rate set by mult. drunkTimer, which this class never starts itself, raises drunkLevel toward
 * amount and sets mult. Start resets mouse sensitivity to 100 and walk speed to 2.2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class drunkController : MonoBehaviour
{
    public Material mat;
    public float drunkLevel;
    public GameObject drunkVolume;
    float weight;
    public GameObject player;
    public GameObject playerCam;
    public float startTime;
    public float percent;
    public GameObject drivercam3rdPerson;
    public rayCast rc;
    public float speed_;
    public float duration;
    public float amount;
    bool laskuTrue;
    float t;
    [SerializeField]float mult;
    void Start()
    {
        // Clears earlier chains so that each of the three loops below runs exactly once.
        StopAllCoroutines();
        StartCoroutine("minusTimer");
        StartCoroutine("timer");
        StartCoroutine("movementSpeed");
        drunkVolume.GetComponent<Volume>().weight = 0f;
        startTime = Time.time;
        playerCam.GetComponent<mouseLook>().mouseSensitivity = 100f;
        player.GetComponent<playerRigidMove>().speed = 2.2f;
    }

    void Update()
    {
        t += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.N))
        {
            StartCoroutine("testTimer");
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            drunkLevel += 0.1f;
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            drunkLevel -= 0.1f;
        }
    }
    public IEnumerator timer()
    {
        // Example: drunkLevel 0.4 gives a tilt amplitude of 10 and a distortion direction of
        // (-0.2, 0). The first-person camera tilts only on foot, while the third-person driver
        // camera always tilts.
        if (!rc.isInVechicle) {playerCam.GetComponent<mouseLook>().RotAngleZ = drunkLevel * 25f;}
        mat.SetFloat("_alpha", drunkLevel);
        mat.SetVector("_distortionDir", new Vector2(-drunkLevel / 2f,0f));
        drivercam3rdPerson.GetComponent<mouseLook3rdPerson>().RotAngleZ = drunkLevel * 25f;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("timer");
    }
    public IEnumerator drunkTimer(float speedMult, float timeStep)
    {    
        yield return new WaitForSeconds(10f);
        // This tiny bump lets the check below pass even when drunkLevel starts at 0.
        drunkLevel += 0.0001f;
        if (drunkLevel > 0f) 
        {
            // percent is a field and is not reset here, so its value carries over between calls.
            while (percent < amount)
            {
            percent += Time.deltaTime * speed_;
            // SmoothStep clamps its third argument to 0..1. With speed_ 1, t is 0.5 and the eased
            // factor is 0.5, so each pass moves drunkLevel halfway to amount.
            drunkLevel = Mathf.SmoothStep(drunkLevel, amount, speed_/2f);
            yield return new WaitForSeconds(timeStep);
            // mult tracks drunkLevel / 2, e.g. 0.4 gives 0.2, and minusTimer uses that as its
            // decay factor.
            mult = 0f + drunkLevel / 2;     
            }
        }
    }
    public IEnumerator movementSpeed()
    {
        if (!rc.isInVechicle && drunkLevel > 0.1f)
        {
            // The speed changes only above 0.1 and on foot; otherwise the last speed stays.
            // Example: drunkLevel 0.5 picks a speed between 1 and 1.95.
            player.GetComponent<playerRigidMove>().speed = Random.Range(1f, 2 - (drunkLevel / 10f));
        }
        yield return new WaitForSeconds(Random.Range(5f, 7.5f));
        StartCoroutine("movementSpeed");
    }
       IEnumerator minusTimer()
    {  
        if (drunkLevel > 0f)
        {
        // Each 0.1 s step removes speed_/10 * mult, e.g. speed_ 1 and mult 0.2 remove 0.02. The
        // level can step below 0. The else branch then zeroes mult, so decay stops until
        // drunkTimer sets mult again.
        drunkLevel -= speed_/10 * mult;
        }
        else
        {
            mult = 0f;
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("minusTimer");
    }
    void FixedUpdate()
    {
        // The weight is three times the level, e.g. 0.2 gives 0.6.
        drunkVolume.GetComponent<Volume>().weight = drunkLevel * 3;
    }
}
