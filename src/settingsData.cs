/*
 * A serializable settings record built from the "menuControl" object's menuControls widgets:
 * upscale filter, render scale, mouse sensitivity, graphics preset name, full screen, vSync count
 * and render distance. distanceTravelled_ is not filled here. Creating the record needs that
 * object in the scene, since GameObject.Find returning null makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class settingsData
{
   public float renderScale_;
   public int upscalefiltermode;
   public string quality;

   public bool isFullScreen;

   public float mouseSens;

   public float distanceTravelled_;
    public float vSyncCount;
   public float renderDistance;
   
   public settingsData()
   {
        upscalefiltermode = GameObject.Find("menuControl").GetComponent<menuControls>().upscaleFilterDropdown.value;
        renderScale_ = GameObject.Find("menuControl").GetComponent<menuControls>().renderScaleSlider.value;

        // Empty or non-numeric text leaves mouseSens at 0. The text is read in the current culture,
        // the one loadSave writes it in.
        float.TryParse(GameObject.Find("menuControl").GetComponent<menuControls>().mouseSensitivityInput.text, out mouseSens);
        // Stores the selected preset's label text, not its index.
        quality = GameObject.Find("menuControl").GetComponent<menuControls>().graphicsPresetsDropdown.options[GameObject.Find("menuControl").GetComponent<menuControls>().graphicsPresetsDropdown.value].text;

        isFullScreen = Screen.fullScreen;
        // Side effect: every time a record is created, the menu's full-screen check mark is synced
        // to Screen.fullScreen.
        GameObject.Find("menuControl").GetComponent<menuControls>().CheckBoxIMG.enabled = Screen.fullScreen;
        vSyncCount = GameObject.Find("menuControl").GetComponent<menuControls>().vsynccountSlider.value;
        renderDistance = GameObject.Find("menuControl").GetComponent<menuControls>().renderDistanceSlider.value;
   }
}
