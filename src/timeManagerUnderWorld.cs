/*
 * Handles Escape pausing and the slow and 40× speed keys through Time.timeScale, and fills a clock
 * text with random numbers that change every 0.05 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class timeManagerUnderWorld : MonoBehaviour
{

    public string actualTime;

    public TextMeshProUGUI aika;

    public int hour;

    [SerializeField] private int minute;


    public bool isPaused;
    bool isSlowed;
    public GameObject menu, settingsMenu, displaySettingsMenu, menuCanvas,statsCanvas;


    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;

        StartCoroutine("timeIe");


    }



    bool enabled_ = true;
    void Update()
    {


        // Escape pauses only when the settings menu is closed. A second Escape unpauses and hides
        // every menu, but not while settings are open.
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

        // Plus halves game speed and J restores it; both keys are ignored while paused at time
        // scale 0.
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
        
         // O flips enabled_, and with it the speed between 1 and 40; it leaves isSlowed as it was.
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
        
        
    }


    IEnumerator timeIe()
    {

        // Integer Random.Range excludes its upper bound, so minute runs 0–2879 and hour runs 1–98.
        // The 00 format pads but does not cap, giving text such as 07:1500.
        minute = UnityEngine.Random.Range(0,2880);
        hour = UnityEngine.Random.Range(1, 99);

        actualTime = string.Format("{0:00}:{1:00}", hour, minute);

        aika.text = actualTime;

        // The wait runs on scaled time, so the numbers stop changing while paused; each pass
        // starts a new coroutine.
        yield return new WaitForSeconds(.05f);
        StartCoroutine("timeIe");

    }
}
