using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This is a settings snapshot read from the menu widgets, so a "menuControl" object must exist
/// when it is built.
/// </summary>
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

        // float.Parse throws FormatException on empty or non-numeric text, and the result depends
        // on the current culture.
        mouseSens = float.Parse(GameObject.Find("menuControl").GetComponent<menuControls>().mouseSensitivityInput.text);
        // Stores the label of the selected preset rather than its index.
        quality = GameObject.Find("menuControl").GetComponent<menuControls>().graphicsPresetsDropdown.options[GameObject.Find("menuControl").GetComponent<menuControls>().graphicsPresetsDropdown.value].text;

        isFullScreen = Screen.fullScreen;
        // Building this snapshot also syncs the fullscreen checkbox image, which is a side effect.
        GameObject.Find("menuControl").GetComponent<menuControls>().CheckBoxIMG.enabled = Screen.fullScreen;
        vSyncCount = GameObject.Find("menuControl").GetComponent<menuControls>().vsynccountSlider.value;
        renderDistance = GameObject.Find("menuControl").GetComponent<menuControls>().renderDistanceSlider.value;
   }
}
