/*
 * Handles the menu's UI events: switching between the main, settings, display, stats and confirm
 * panels, loading scenes, and resuming play. It also applies display and graphics choices at once,
 * to Screen, QualitySettings, the player camera and the active Universal Render Pipeline asset.
 * Handlers that touch the render pipeline asset fetch it again from QualitySettings first, because
 * changing the quality level switches which asset is active. Saving and restoring display settings
 * goes through the loadSave component, and isChecked tracks the fullscreen state for
 * setResolution.
 */
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuControls : MonoBehaviour
{

    public GameObject fpsCounter;
    public GameObject player;
    public bool isFPSenabled;
    public GameObject menu;
    public GameObject playerCam;
    public GameObject settingsMenu;
    public GameObject displayMenu;
    public TMP_InputField mouseSensitivityInput;
    public TMP_Dropdown graphicsPresetsDropdown;
    public TMP_Dropdown resolutionDropdown;
    public float originalMouseSpeed;
    public UnityEngine.UI.Image CheckBoxIMG;

    /// <summary>
    /// Mirrors Screen.fullScreen. loadFloor and setResolution read it from the screen, and
    /// setFullscreen flips it alongside the screen.
    /// </summary>
    bool isChecked;

    public timeManager tm;

    public GameObject statsCanvas;


    public TMP_Dropdown upscaleFilterDropdown;

    /// <summary>
    /// Holds the render pipeline asset for the current quality level. It is looked up again before
    /// each write, so it never points at the asset of a level that is no longer active.
    /// </summary>
    public UniversalRenderPipelineAsset urpasset;

    public UnityEngine.UI.Slider renderScaleSlider;
    public TextMeshProUGUI renderScaleSliderTxt;

    public GameObject confirm;

    public loadSave loadSave;

    public UnityEngine.UI.Slider vsynccountSlider;
    public TextMeshProUGUI vsynccountslidertext;

    public UnityEngine.UI.Slider renderDistanceSlider;
    public TextMeshProUGUI renderDistanceSliderTxt;


    void Start()
    {
        // The cast assumes the active quality level uses a Universal Render Pipeline asset.
        urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
        isFPSenabled = fpsCounter.activeInHierarchy;
        // enableFPS flips the counter's current state, so the counter starts in the opposite of
        // the state it had in the scene.
        enableFPS("heE heE -maikel jäksön");
    }


    public void loadFloor(string floor1)
    {
        SceneManager.LoadScene("floor1");

        isChecked = Screen.fullScreen;
    }

    public void loadFloor2(string floor2)
    {
        SceneManager.LoadScene("floor2");

        // Locks the cursor for gameplay in the second floor scene, the same lock that resume
        // applies.
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void settings(string settings)
    {
        settingsMenu.SetActive(true);
        menu.SetActive(false);
    }

    public void back(string back)
    {
        statsCanvas.SetActive(false);
        settingsMenu.SetActive(false);
        menu.SetActive(true);
    }

    public void loadStats(string loadStats)
    {
        statsCanvas.SetActive(true);
        menu.SetActive(false);
    }

    public void setMouseSensitivity(string mouseSensitivity_)
    {
        // Empty or non-numeric text changes nothing. The text is read in the current culture, the
        // one loadDisplaySettings writes it in.
        if (float.TryParse(mouseSensitivityInput.text, out float mouseSensitivity))
        {
            // The value is also stored on this component, and the camera's look script gets the
            // same number.
            originalMouseSpeed = mouseSensitivity;

            playerCam.GetComponent<mouseLook>().mouseSensitivity = originalMouseSpeed;
        }

    }
    public void displaySettings(string displaySettings)
    {
        settingsMenu.SetActive(false);
        menu.SetActive(false);
        displayMenu.SetActive(true);

        // Writes the current settings through loadSave as the panel opens. confirmExitAndSave
        // writes them again on exit, and revertDisplaySettings loads them back.
        loadSave.saveDisplaySettings();
    }

    public void displayBack(string displayBack)
    {
        confirm.SetActive(false);
        settingsMenu.SetActive(true);
        menu.SetActive(false);
        displayMenu.SetActive(false);
    }

    /// <summary>
    /// Maps dropdown index 0 to Auto, 1 to FSR, 2 to Point and 3 to Linear. Any other index leaves
    /// the filter unchanged.
    /// </summary>
    public void setUpscaleFilter()
    {
        if(upscaleFilterDropdown.value == 0) //auto
        {
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
            urpasset.upscalingFilter = UpscalingFilterSelection.Auto;
        } 
        if(upscaleFilterDropdown.value == 1) //FSR
        {
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
            urpasset.upscalingFilter = UpscalingFilterSelection.FSR;
            Debug.LogError(urpasset.upscalingFilter);
        } 
        if(upscaleFilterDropdown.value == 2) //point
        {
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
            urpasset.upscalingFilter = UpscalingFilterSelection.Point;
            Debug.LogError(urpasset.upscalingFilter);
        } 
        if(upscaleFilterDropdown.value == 3) //linear
        {
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
            urpasset.upscalingFilter = UpscalingFilterSelection.Linear;
            Debug.LogError(urpasset.upscalingFilter);
        }
    }

    public void confirmDisplaySettings()
    {
        confirm.SetActive(true);
    }

    /// <summary>
    /// Leaves the display panel without saving. Changes already applied by the other handlers stay
    /// in effect.
    /// </summary>
    public void confirmExit()
    {
        displayBack("");
    }

    public void confirmExitAndSave()
    {
        loadSave.saveDisplaySettings();
        displayBack("");
    }

    public void revertDisplaySettings()
    {
        // Loading through loadSave reads back what displaySettings or confirmExitAndSave last
        // saved.
        loadSave.loadDisplaySettings();
    }

    public void setResolution(string setResolution)
    {
        // The size keeps the current fullscreen mode, whatever changed it last.
        isChecked = Screen.fullScreen;
        // Each dropdown index selects one fixed size. For example, index 2 gives 1920x1080, and
        // index 25 gives 64x36. At most one branch matches, and any index outside 0 to 25 changes
        // nothing.
        if (resolutionDropdown.value == 0)
        {
            Screen.SetResolution(3840, 2160, isChecked);
        }
        if (resolutionDropdown.value == 1)
        {
            Screen.SetResolution(2560, 1440, isChecked);

        }
        if (resolutionDropdown.value == 2)
        {
            Screen.SetResolution(1920, 1080, isChecked);

        }
        if (resolutionDropdown.value == 3)
        {
            Screen.SetResolution(1650, 1050, isChecked);
        }
        if (resolutionDropdown.value == 4)
        {
            Screen.SetResolution(1600, 900, isChecked);
        }
        if (resolutionDropdown.value == 5)
        {
            Screen.SetResolution(1440, 900, isChecked);
        }
        if (resolutionDropdown.value == 6)
        {
            Screen.SetResolution(1400, 1050, isChecked);
        }
        if (resolutionDropdown.value == 7)
        {
            Screen.SetResolution(1366, 768, isChecked);
        }
        if (resolutionDropdown.value == 8)
        {

            Screen.SetResolution(1360, 768, isChecked);
        }
        if (resolutionDropdown.value == 9)
        {
            Screen.SetResolution(1280, 1024, isChecked);

        }
        if (resolutionDropdown.value == 10)
        {
            Screen.SetResolution(1280, 960, isChecked);
        }
        if (resolutionDropdown.value == 11)
        {
            Screen.SetResolution(1280, 800, isChecked);
        }
        if (resolutionDropdown.value == 12)
        {
            Screen.SetResolution(1280, 768, isChecked);
        }
        if (resolutionDropdown.value == 13)
        {
            Screen.SetResolution(1280, 720, isChecked);
        }
        if (resolutionDropdown.value == 14)
        {
            Screen.SetResolution(1280, 600, isChecked);
        }
        if (resolutionDropdown.value == 15)
        {
            Screen.SetResolution(1152, 864, isChecked);
        }
        if (resolutionDropdown.value == 16)
        {
            Screen.SetResolution(1024, 768, isChecked);

        }
        if (resolutionDropdown.value == 17)
        {
            Screen.SetResolution(800, 600, isChecked);
        }
        if (resolutionDropdown.value == 18)
        {
            Screen.SetResolution(640, 480, isChecked);
        }
        if (resolutionDropdown.value == 19)
        {
            Screen.SetResolution(640, 400, isChecked);
        }
        if (resolutionDropdown.value == 20)
        {
            Screen.SetResolution(512, 384, isChecked);
        }
        if (resolutionDropdown.value == 21)
        {
            Screen.SetResolution(400, 300, isChecked);
        }
        if (resolutionDropdown.value == 22)
        {
            Screen.SetResolution(320, 240, isChecked);
        }
        if (resolutionDropdown.value == 23)
        {
            Screen.SetResolution(320, 200, isChecked);
        }
        if (resolutionDropdown.value == 24)
        {
            Screen.SetResolution(128, 72, isChecked);
        }
        if (resolutionDropdown.value == 25)
        {
            Screen.SetResolution(64, 36, isChecked);
        }
    }

    public void setFullscreen(string setFullScreen)
    {
        // All three toggles flip together; if one gets out of step, the checkbox and the screen
        // mode no longer agree.
        CheckBoxIMG.enabled = !CheckBoxIMG.enabled;
        Screen.fullScreen = !Screen.fullScreen;
        isChecked = !isChecked;


    }

    /// <summary>
    /// Matches the option's text, not its index, so renaming a dropdown option stops that preset
    /// from applying. High, Medium and Low map to quality levels 2, 1 and 0.
    /// </summary>
    public void graphicsPresets(string graphicsPresets)
    {
        if (graphicsPresetsDropdown.options[graphicsPresetsDropdown.value].text == "High")
        {
            QualitySettings.SetQualityLevel(2);
            // The new quality level can bring its own pipeline asset. The current filter and
            // render scale are pushed onto it so the chosen values carry over.
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
            setUpscaleFilter();
            setRenderScale();
           
        }
        if (graphicsPresetsDropdown.options[graphicsPresetsDropdown.value].text == "Medium")
        {
            QualitySettings.SetQualityLevel(1);
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;

            setUpscaleFilter();
            setRenderScale();
        }
        if (graphicsPresetsDropdown.options[graphicsPresetsDropdown.value].text == "Low")
        {
            QualitySettings.SetQualityLevel(0);
            urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;

            setUpscaleFilter();
            setRenderScale();
        }
    }

    public void quit(string quit)
    {
        Application.Quit();
    }

    /// <summary>
    /// Closes every menu panel and restores normal time flow. Resetting tm.isPaused keeps
    /// timeManager in agreement with Time.timeScale.
    /// </summary>
    public void resume(string resume)
    {
        menu.SetActive(false);
        settingsMenu.SetActive(false);
        displayMenu.SetActive(false);
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;
        tm.isPaused = false;
    }

    public void backFromDisplayMenu()
    {
        displayMenu.SetActive(false);
        settingsMenu.SetActive(true);
    }

    public void enableFPS(string enableFps)
    {
        // Reads the live state each call instead of trusting the stored flag, so a toggle always
        // inverts what is on screen.
        isFPSenabled = fpsCounter.activeInHierarchy;
        if (isFPSenabled)
        {
            fpsCounter.SetActive(false);
        }
        if (!isFPSenabled)
        {
            fpsCounter.SetActive(true);
        }
    }

    public void setRenderScale()
    {
       // Fetched again because a preset change may have switched the active asset since the last
       // call.
       urpasset = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
        renderScaleSliderTxt.text = renderScaleSlider.value.ToString();
        urpasset.renderScale = renderScaleSlider.value;
    }

    public void setVsyncCount()
    {
        vsynccountslidertext.text = vsynccountSlider.value.ToString();
        // The cast truncates the slider value. For example, 1.7 becomes 1, and 0 turns vertical
        // sync off.
        QualitySettings.vSyncCount = (int)vsynccountSlider.value;
    }
    public void setRenderDistance()
    {
        renderDistanceSliderTxt.text = renderDistanceSlider.value.ToString();
        // The int cast drops the fraction, so a slider value of 150.8 sets a far clip plane of
        // 150.
        playerCam.GetComponent<Camera>().farClipPlane = (int)renderDistanceSlider.value;
    }
}
