/*
 * Drives a day-night cycle and the pause and speed keys through Time.timeScale. Update advances t
 * by scaled time and turns it into pingPongF, the 0–1 fraction of a day, adding a day each time
 * that fraction fills. Every 0.05 s the timeIe coroutine turns t into a light level ft for the
 * sun, fog, ambient light and skybox, and turns pingPongF into clock text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
public class timeManager : MonoBehaviour
{
    public List<Material> skyBoxes;
    public Material skybox;

    public float timeGlobal;

    public string actualTime;
    public TextMeshProUGUI aika;

    public int hour;
    public float ft;
    public int day;

    [SerializeField]private int minute;
    [SerializeField]public float pingPongF;

    [SerializeField] private Light sun;
    [SerializeField] float speedMult;
    [SerializeField] float divider;

    [SerializeField] float redMult,greenMult,blueMult;

    public float t;

    public bool isPaused;
    bool isSlowed,isSpedUp;

    public GameObject menu,settingsMenu,displaySettingsMenu,menuCanvas,statsCanvas;

    public float lightMult,dayNightOffset;

    public loadSave loadSave;
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        t = 500f;
        // The sun is read from this object and replaces any serialized value, so this object must
        // have a Light.
        sun = GetComponent<Light>();
        StartCoroutine("timeIe");
        StartCoroutine("setAmbient");
    }

    public void resume(string resumePauseMenu)
    {
        menuCanvas.SetActive(false);
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.Locked;
        isPaused = false;
    }  
    public void quit(string quit)
    {
       Application.Quit();
    }
    bool enabled_ = true;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isPaused)
        {
            if (!settingsMenu.activeInHierarchy)
            {
                isPaused = true;
                Time.timeScale = 0f;
                Cursor.lockState = CursorLockMode.Confined;
                menu.SetActive(true);
                
                
            
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isPaused)
        {
            // Display settings are saved on every Escape while paused, even when an open settings
            // menu keeps the game paused.
            loadSave.saveDisplaySettings();
            if (!settingsMenu.activeInHierarchy)
            {
                Time.timeScale = 1f;
                Cursor.lockState = CursorLockMode.Locked;
                isPaused = false;
                menu.SetActive(false);
                settingsMenu.SetActive(false);
                displaySettingsMenu.SetActive(false);
                statsCanvas.SetActive(false);
            }
        }


        // Plus halves game speed and J restores it; like the O toggle below, neither key acts
        // while paused.
        if (Input.GetKeyDown(KeyCode.Plus) && !isSlowed && Time.timeScale != 0f)
        {
            isSlowed = true;
            Time.timeScale = .5f;
        }
        else if (Input.GetKeyDown(KeyCode.J) && isSlowed && Time.timeScale != 0f)
        {
            Time.timeScale = 1f;
            isSlowed = false;
        }
        
        if (Input.GetKeyDown(KeyCode.O) && Time.timeScale != 0f)
        {
            enabled_ = !enabled_;
            if (enabled_)
            {
                    Time.timeScale = 1f;
                
            }
            if (!enabled_)
            {
                    Time.timeScale = 40f;
            }
        }

        
            // Lerp clamps its input, so pingPongF reaches exactly 1 once t reaches
            // divider/speedMult. With speedMult 1 and divider 600, a day lasts 600 scaled seconds,
            // and starting t at 500 begins most of the way through it.
            pingPongF = Mathf.Lerp(0.0f, 1.0f, t * speedMult / divider);
            t += Time.deltaTime;
            if (pingPongF == 1f)
            {
                t = 0f;
                day++;
            }
    }

    IEnumerator timeIe()
    {
        
            // Intensity and clock text use the ft and actualTime from the previous pass, one tick
            // behind.
            sun.intensity = ft * 1.4f + 0.1f;
            aika.text = actualTime;

            // ft is a sine of t, scaled by lightMult and lowered by 0.25; this one value feeds
            // rotation, fog, ambient, reflection and exposure.
            ft = -0.25f + Mathf.Sin((t+dayNightOffset) / Mathf.PI * (speedMult*1.25f))*lightMult;

              sun.transform.rotation = Quaternion.Euler((ft * 10f), (ft * 60f), 0f);

            RenderSettings.fogColor = new Color(ft, ft, ft);

            RenderSettings.ambientIntensity = ft;
            RenderSettings.reflectionIntensity = ft * .5f;

            skybox.SetFloat("_Exposure", ft * .75f);


            // minute counts down from 1440 as the day fills. At pingPongF 0.3, minute is 1008 and
            // hour is 16, so the text reads 07:11.
            minute = (1440 - Mathf.RoundToInt(pingPongF * 1440));
            hour = (Mathf.RoundToInt(minute / 60));

            actualTime = string.Format("{0:00}:{1:00}", (23 - hour), (59 - Mathf.Abs((60 * hour) - Mathf.RoundToInt(minute))));
        
        // WaitForSeconds runs on scaled time, so lighting and the clock freeze while paused and
        // speed up at 40×; each pass starts a fresh coroutine.
        yield return new WaitForSeconds(.05f);
        StartCoroutine("timeIe");
    }

    IEnumerator setAmbient()
    {
        yield return new WaitForSeconds(8f);

    }
}
