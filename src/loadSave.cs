/*
 * Saves and restores the game in four slots with the SaveGame library, along with shared display
 * settings and the slot labels. In the main menu, SetSaveNames fills the four slot labels from the
 * stored saveName record, and onSave1Clicked writes the chosen slot number into that record before
 * loading roadSide. Start loads the display settings in every scene; in roadSide it then calls
 * setSave, which reads the record again and copies the chosen slot's data onto the player, car and
 * managers. During play the 3 key reruns setSave, the 4 key calls setLoadedSave to write the live
 * state back into the slot and stamp its label with the time, and the 5 key erases everything
 * saved.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using TMPro;
using System;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class loadSave : MonoBehaviour
{
    /// <summary>
    /// These references, with player and carMain, are where setSave writes slot values and where
    /// setLoadedSave reads them back.
    /// </summary>
    public moneyManager mM;
    public drunkController dC;
    public timeManager tM;
    public statsManager sM;
    public health healthScript;
    public GameObject player;
    public GameObject carMain;
    /// <summary>
    /// One data object per slot: slot 1 uses customData under key "customData", and slots 2, 3 and
    /// 4 use customData0, customData1 and customData2 under keys of the same names. loadOnStart.cs
    /// reads the slot-1 object's loadOnStart flag through the "essential" object.
    /// </summary>
    public customData customData;
    public customData0 customData0;
    public customData1 customData1;
    public customData2 customData2;
    public menuControls mC;
    /// <summary>
    /// Taken from the loaded slot's loadOnStart flag and written back into the slot on save;
    /// nothing else in this class changes it.
    /// </summary>
    public bool loadOnStart;
    /// <summary>
    /// Stored under key "saveName": loadSaveInt selects slot 1 to 4, and saveNameStringSavegame1 to
    /// 4 hold the slot labels.
    /// </summary>
    public saveName saveName;
    /// <summary>
    /// Copy of the label most recently written by setSaveName.
    /// </summary>
    public string saveNameName;
    /// <summary>
    /// Menu labels for slots 1 to 4, in that order; onSave1Clicked finds the clicked slot by
    /// comparing against these references.
    /// </summary>
    public TextMeshProUGUI saveText0;
    public TextMeshProUGUI saveText1;
    public TextMeshProUGUI saveText2;
    public TextMeshProUGUI saveText3;
    public rayCastButtons rcb;
    /// <summary>
    /// Display settings shared by all slots, stored under key "settingsData".
    /// </summary>
    public settingsData settingsData;

        // Start is called before the first frame update
        void Start()
    {
        // Runs in every scene, so mC and its controls must be assigned wherever this component is
        // used; only roadSide goes on to apply a slot.
        loadDisplaySettings();
        if (SceneManager.GetActiveScene().name == "roadSide")
        {
            setSave();
        }
    }

    /// <summary>
    /// Reads the labels from storage on each call, so they show the last setSaveName stamp, even
    /// one from an earlier session. Slot labels are numbered from 1 and the text fields from 0, so
    /// saveNameStringSavegame1 goes to saveText0. A null or empty label shows a create-new
    /// placeholder. Outside mainMenu the method does nothing.
    /// </summary>
    public void SetSaveNames()
    {
        if (SceneManager.GetActiveScene().name == "mainMenu")
        {
            saveName = SaveGame.Load<saveName>("saveName", new saveName());

            if (saveName.saveNameStringSavegame1 != null && saveName.saveNameStringSavegame1 != "")
            {
                saveText0.text = saveName.saveNameStringSavegame1;
            }
            else
            {
                saveText0.text = "Savegame 1: Create new savegame";
            }
            if (saveName.saveNameStringSavegame2 != null && saveName.saveNameStringSavegame2 != "")
            {
                saveText1.text = saveName.saveNameStringSavegame2;
            }
            else
            {
                saveText1.text = "Savegame 2: Create new savegame";
            }
            if (saveName.saveNameStringSavegame3 != null && saveName.saveNameStringSavegame3 != "")
            {
                saveText2.text = saveName.saveNameStringSavegame3;
            }
            else
            {
                saveText2.text = "Savegame 3: Create new savegame";
            }
            if (saveName.saveNameStringSavegame4 != null && saveName.saveNameStringSavegame4 != "")
            {
                saveText3.text = saveName.saveNameStringSavegame4;
            }
            else
            {
                saveText3.text = "Savegame 4: Create new savegame";
            }
        }
    }
    private void Update()
    {
        // Keys 3 and 4 work in any scene: 3 reapplies the selected slot, and 4 writes the current
        // state into it.
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            setSave();
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            setLoadedSave();
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            // Erases everything stored through SaveGame, including all four slots, their labels
            // and the display settings; later loads then get the fresh default objects passed to
            // SaveGame.Load.
            SaveGame.DeleteAll();
        }
    }

    /// <summary>
    /// Stamps the selected slot's label with the local time in the current culture's default
    /// format; for loadSaveInt 2 the label starts "Savegame 2: (Save at ". The whole saveName
    /// record is then saved. With a slot number outside 1 to 4, no label changes, but the record is
    /// still saved.
    /// </summary>
    void setSaveName()
    {
        if (saveName.loadSaveInt == 1)
        {

            saveName.saveNameStringSavegame1 = "Savegame 1: (Save at " + System.DateTime.Now.ToString() + ")";
            saveNameName = saveName.saveNameStringSavegame1;
        }
        if (saveName.loadSaveInt == 2)
        {

            saveName.saveNameStringSavegame2 = "Savegame 2: (Save at " + System.DateTime.Now.ToString() + ")";
            saveNameName = saveName.saveNameStringSavegame2;
        }
        if (saveName.loadSaveInt == 3)
        {

            saveName.saveNameStringSavegame3 = "Savegame 3: (Save at " + System.DateTime.Now.ToString() + ")";
            saveNameName = saveName.saveNameStringSavegame3;
        }
        if (saveName.loadSaveInt == 4)
        {

            saveName.saveNameStringSavegame4 = "Savegame 4: (Save at " + System.DateTime.Now.ToString() + ")";
            saveNameName = saveName.saveNameStringSavegame4;
        }

        SaveGame.Save<saveName>("saveName", saveName);
    }

    /// <summary>
    /// Copies the current menu control values into settingsData and saves them; loadDisplaySettings
    /// does the reverse.
    /// </summary>
    public void saveDisplaySettings()
    {
        // Empty or non-numeric text keeps the previous sensitivity. The parse follows the current
        // culture, the one loadDisplaySettings writes the text in.
        if (float.TryParse(mC.mouseSensitivityInput.text, out float mouseSens))
        {
            settingsData.mouseSens = mouseSens;
        }

        // Dropdown indexes 0, 1 and 2 map to High, Medium and Low; any other index leaves the
        // stored quality unchanged.
        if (mC.graphicsPresetsDropdown.value == 0)
        {
            settingsData.quality = "High";
        }
        if (mC.graphicsPresetsDropdown.value == 1)
        {
            settingsData.quality = "Medium";
        }
        if (mC.graphicsPresetsDropdown.value == 2)
        {
            settingsData.quality = "Low";
        }
        // Fullscreen comes from the live screen state, not from a menu control.
        settingsData.isFullScreen = Screen.fullScreen;
        settingsData.upscalefiltermode = mC.upscaleFilterDropdown.value;
        settingsData.renderScale_ = mC.renderScaleSlider.value;
        settingsData.vSyncCount = mC.vsynccountSlider.value;
        settingsData.renderDistance = mC.renderDistanceSlider.value;


        SaveGame.Save<settingsData>("settingsData", settingsData);
    }

    /// <summary>
    /// Reads settingsData, or a fresh settingsData when none is stored, and pushes each value into
    /// the menu controls. Apart from Screen.fullScreen, only control values are set here; in
    /// roadSide, setSave later calls the menuControls setters.
    /// </summary>
    public void loadDisplaySettings()
    {

        settingsData = SaveGame.Load<settingsData>("settingsData", new settingsData());


        // A quality string other than High, Medium or Low leaves the dropdown on its current
        // index.
        if (settingsData.quality == "High")
        {
            mC.graphicsPresetsDropdown.value = 0;
        }
        if (settingsData.quality == "Medium")
        {
            mC.graphicsPresetsDropdown.value = 1;
        }
        if (settingsData.quality == "Low")
        {
            mC.graphicsPresetsDropdown.value = 2;
        }
        mC.mouseSensitivityInput.text = settingsData.mouseSens.ToString();

        Screen.fullScreen = settingsData.isFullScreen;

        mC.upscaleFilterDropdown.value = settingsData.upscalefiltermode;

        mC.renderScaleSlider.value = settingsData.renderScale_;

        mC.vsynccountSlider.value = settingsData.vSyncCount;

        mC.renderDistanceSlider.value = settingsData.renderDistance;
    }

    /// <summary>
    /// Handles a click on a slot label. The matching field selects slot 1 to 4, and the choice is
    /// saved under "saveName" before roadSide loads, because setSave in the new scene reads the
    /// slot number from storage, not from this object. A label that matches none of the four fields
    /// does nothing.
    /// </summary>
    public void onSave1Clicked(TextMeshProUGUI savegame)
    {
        if (savegame == this.saveText0)
        {
            saveName.loadSaveInt = 1;
            SaveGame.Save<saveName>("saveName", saveName);
            SceneManager.LoadScene("roadSide");
        }
        if (savegame == this.saveText1)
        {
            saveName.loadSaveInt = 2;
            SaveGame.Save<saveName>("saveName", saveName);
            SceneManager.LoadScene("roadSide");
        }
        if (savegame == this.saveText2)
        {
            saveName.loadSaveInt = 3;
            SaveGame.Save<saveName>("saveName", saveName);
            SceneManager.LoadScene("roadSide");
        }
        if (savegame == this.saveText3)
        {
            saveName.loadSaveInt = 4;
            SaveGame.Save<saveName>("saveName", saveName);
            SceneManager.LoadScene("roadSide");
        }
    }

    /// <summary>
    /// Restores the slot given by the stored loadSaveInt. A missing entry yields the fresh default
    /// object passed to SaveGame.Load, and any slot number outside 1 to 4 applies nothing.
    /// </summary>
    void setSave()
    {
        saveName = SaveGame.Load<saveName>("saveName", new saveName());
        // Debug.LogError only writes the slot trace to the console and does not stop execution.
        Debug.LogError("1");
        if (saveName.loadSaveInt == 1)
        {
            Debug.LogError("1");
            customData = SaveGame.Load<customData>("customData", new customData());

            mC.enableFPS("hhng");
            mC.setFullscreen("");
            mC.graphicsPresets("");
            // Transforms are restored in local space, matching the local values that setLoadedSave
            // stores.
            player.transform.localPosition = customData.playerPos;
            player.transform.localRotation = customData.playerRot;
            carMain.transform.localPosition = customData.carPos;
            carMain.transform.localRotation = customData.carRot;
            loadOnStart = customData.loadOnStart;
            mM.money = customData.money_;
            tM.t = customData.time;
            healthScript.healthF = customData.health_;
            tM.day = customData.days;
            dC.drunkLevel = customData.drunkLevel_;
            // The drunk effects all scale from drunkLevel: with drunkLevel 2 the volume weight
            // becomes 3, the shader gets _alpha 2 and _distortionDir (-1, 0), and the third-person
            // camera's RotAngleZ becomes 50.
            dC.drunkVolume.GetComponent<Volume>().weight = dC.drunkLevel * 1.5f;
            dC.mat.SetFloat("_alpha", dC.drunkLevel);
            dC.mat.SetVector("_distortionDir", new Vector2(-dC.drunkLevel / 2, 0));
            dC.timer();
            dC.drivercam3rdPerson.GetComponent<mouseLook3rdPerson>().RotAngleZ = dC.drunkLevel * 25;
            // Saved play time is added to sM.t instead of replacing it: with sM.t at 30 and
            // timePlayed_ 100, sM.t becomes 130, and setLoadedSave later stores that sum.
            sM.t = sM.t + customData.timePlayed_;
            sM.totalDistance = customData.distanceTravelled_;
            healthScript.deaths = customData.timesDied_;
            // The menuControls setters run after the slot values are in place; loadDisplaySettings
            // filled the display controls earlier in Start.
            mC.setMouseSensitivity(""); 
            mC.setRenderScale();
            mC.setResolution("");
            mC.setFullscreen("");
            mC.setUpscaleFilter();
            mC.graphicsPresets("");
            mC.enableFPS("");
        }
        // Slots 2 to 4 repeat the slot 1 steps with their own data type and key, so a change to
        // one branch must be made in all four.
        if (saveName.loadSaveInt == 2)
        {
            Debug.LogError("2");
            customData0 = SaveGame.Load<customData0>("customData0", new customData0());

            mC.enableFPS("hhng");
            mC.setFullscreen("");
            mC.graphicsPresets("");
            player.transform.localPosition = customData0.playerPos;
            player.transform.localRotation = customData0.playerRot;
            carMain.transform.localPosition = customData0.carPos;
            carMain.transform.localRotation = customData0.carRot;
            loadOnStart = customData0.loadOnStart;
            mM.money = customData0.money_;
            tM.t = customData0.time;
            healthScript.healthF = customData0.health_;
            tM.day = customData0.days;
            dC.drunkLevel = customData0.drunkLevel_;
            dC.drunkVolume.GetComponent<Volume>().weight = dC.drunkLevel * 1.5f;
            dC.mat.SetFloat("_alpha", dC.drunkLevel);
            dC.mat.SetVector("_distortionDir", new Vector2(-dC.drunkLevel / 2, 0));
            dC.timer();
            dC.drivercam3rdPerson.GetComponent<mouseLook3rdPerson>().RotAngleZ = dC.drunkLevel * 25;
            sM.t = sM.t + customData0.timePlayed_;
            sM.totalDistance = customData0.distanceTravelled_;
            healthScript.deaths = customData0.timesDied_;
            mC.setMouseSensitivity("");
            mC.setRenderScale();
            mC.setResolution("");
            mC.setFullscreen("");
            mC.setUpscaleFilter();
            mC.graphicsPresets("");
            mC.enableFPS("");
        }
        if (saveName.loadSaveInt == 3)
        {
            Debug.LogError("3");
            customData1 = SaveGame.Load<customData1>("customData1", new customData1());

            mC.enableFPS("hhng");
            mC.setFullscreen("");
            mC.graphicsPresets("");
            player.transform.localPosition = customData1.playerPos;
            player.transform.localRotation = customData1.playerRot;
            carMain.transform.localPosition = customData1.carPos;
            carMain.transform.localRotation = customData1.carRot;
            loadOnStart = customData1.loadOnStart;
            mM.money = customData1.money_;
            tM.t = customData1.time;
            healthScript.healthF = customData1.health_;
            tM.day = customData1.days;
            dC.drunkLevel = customData1.drunkLevel_;
            dC.drunkVolume.GetComponent<Volume>().weight = dC.drunkLevel * 1.5f;
            dC.mat.SetFloat("_alpha", dC.drunkLevel);
            dC.mat.SetVector("_distortionDir", new Vector2(-dC.drunkLevel / 2, 0));
            dC.timer();
            dC.drivercam3rdPerson.GetComponent<mouseLook3rdPerson>().RotAngleZ = dC.drunkLevel * 25;
            sM.t = sM.t + customData1.timePlayed_;
            sM.totalDistance = customData1.distanceTravelled_;
            healthScript.deaths = customData1.timesDied_;
            mC.setMouseSensitivity("");
            mC.setRenderScale();
            mC.setResolution("");
            mC.setFullscreen("");
            mC.setUpscaleFilter();
            mC.graphicsPresets("");
            mC.enableFPS("");
        }
        if (saveName.loadSaveInt == 4)
        {
            Debug.LogError("4");
            customData2 = SaveGame.Load<customData2>("customData2", new customData2());

            mC.enableFPS("hhng");
            mC.setFullscreen("");
            mC.graphicsPresets("");
            player.transform.localPosition = customData2.playerPos;
            player.transform.localRotation = customData2.playerRot;
            carMain.transform.localPosition = customData2.carPos;
            carMain.transform.localRotation = customData2.carRot;
            loadOnStart = customData2.loadOnStart;
            mM.money = customData2.money_;
            tM.t = customData2.time;
            healthScript.healthF = customData2.health_;
            tM.day = customData2.days;
            dC.drunkLevel = customData2.drunkLevel_;
            dC.drunkVolume.GetComponent<Volume>().weight = dC.drunkLevel * 1.5f;
            dC.mat.SetFloat("_alpha", dC.drunkLevel);
            dC.mat.SetVector("_distortionDir", new Vector2(-dC.drunkLevel / 2, 0));
            dC.timer();
            dC.drivercam3rdPerson.GetComponent<mouseLook3rdPerson>().RotAngleZ = dC.drunkLevel * 25;
            sM.t = sM.t + customData2.timePlayed_;
            sM.totalDistance = customData2.distanceTravelled_;
            healthScript.deaths = customData2.timesDied_;
            mC.setMouseSensitivity("");
            mC.setRenderScale();
            mC.setResolution("");
            mC.setFullscreen("");
            mC.setUpscaleFilter();
            mC.graphicsPresets("");
            mC.enableFPS("");
        }
    }

    /// <summary>
    /// Writes the live scene state into the selected slot's data object, saves it under that slot's
    /// key and then restamps the slot label through setSaveName. It uses the saveName record
    /// already in memory, normally the one setSave loaded in Start. With a slot number outside 1 to
    /// 4, nothing is saved.
    /// </summary>
    void setLoadedSave()
    {
        if (SceneManager.GetActiveScene().name == "roadSide")
        {
            if (saveName.loadSaveInt == 1)
            {
                customData.playerPos = player.transform.localPosition;
                customData.playerRot = player.transform.localRotation;
                customData.carPos = carMain.transform.localPosition;
                customData.carRot = carMain.transform.localRotation;
                customData.money_ = mM.money;
                customData.time = tM.t;
                customData.health_ = healthScript.healthF;
                customData.days = tM.day;
                customData.drunkLevel_ = dC.drunkLevel;
                // Stores the accumulated sM.t, which already includes the play time restored by
                // setSave.
                customData.timePlayed_ = sM.t;
                customData.distanceTravelled_ = sM.totalDistance;
                customData.timesDied_ = healthScript.deaths;
                customData.loadOnStart = loadOnStart;
                SaveGame.Save<customData>("customData", customData);
                setSaveName();

            }
            // Same steps as slot 1, using customData0 and its key.
            if (saveName.loadSaveInt == 2)
            {
                customData0.playerPos = player.transform.localPosition;
                customData0.playerRot = player.transform.localRotation;
                customData0.carPos = carMain.transform.localPosition;
                customData0.carRot = carMain.transform.localRotation;
                customData0.money_ = mM.money;
                customData0.time = tM.t;
                customData0.health_ = healthScript.healthF;
                customData0.days = tM.day;
                customData0.drunkLevel_ = dC.drunkLevel;
                customData0.timePlayed_ = sM.t;
                customData0.distanceTravelled_ = sM.totalDistance;
                customData0.timesDied_ = healthScript.deaths;
                customData0.loadOnStart = loadOnStart;
                SaveGame.Save<customData0>("customData0", customData0);
                setSaveName();
            }
            if (saveName.loadSaveInt == 3)
            {
                customData1.playerPos = player.transform.localPosition;
                customData1.playerRot = player.transform.localRotation;
                customData1.carPos = carMain.transform.localPosition;
                customData1.carRot = carMain.transform.localRotation;
                customData1.money_ = mM.money;
                customData1.time = tM.t;
                customData1.health_ = healthScript.healthF;
                customData1.days = tM.day;
                customData1.drunkLevel_ = dC.drunkLevel;
                customData1.timePlayed_ = sM.t;
                customData1.distanceTravelled_ = sM.totalDistance;
                customData1.timesDied_ = healthScript.deaths;
                customData1.loadOnStart = loadOnStart;
                SaveGame.Save<customData1>("customData1", customData1);
                setSaveName();
            }
            if (saveName.loadSaveInt == 4)
            {
                customData2.playerPos = player.transform.localPosition;
                customData2.playerRot = player.transform.localRotation;
                customData2.carPos = carMain.transform.localPosition;
                customData2.carRot = carMain.transform.localRotation;
                customData2.money_ = mM.money;
                customData2.time = tM.t;
                customData2.health_ = healthScript.healthF;
                customData2.days = tM.day;
                customData2.drunkLevel_ = dC.drunkLevel;
                customData2.timePlayed_ = sM.t;
                customData2.distanceTravelled_ = sM.totalDistance;
                customData2.timesDied_ = healthScript.deaths;
                customData2.loadOnStart = loadOnStart;
                SaveGame.Save<customData2>("customData2", customData2);
                setSaveName();
            }
        } else
        {
            // Any scene other than roadSide ends up here, not only the underworld.
            Debug.LogError("You cannot save or load in the Underwold.");
        }
    }
}
