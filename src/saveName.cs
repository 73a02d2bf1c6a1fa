/*
 * Holds four save-slot display names and reads them from SaveGame. Keys are "saveName" for slot 1
 * through "saveName3" for slot 4, and each field's current value is passed as the fallback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BayatGames.SaveGameFree;
using System;

[System.Serializable]
public class saveName
{
    public int loadSaveInt;

    public string saveNameStringSavegame1;
    public string saveNameStringSavegame2;
    public string saveNameStringSavegame3;
    public string saveNameStringSavegame4;

    public void loadName()
    {
        // Slot numbers are one higher than the key suffixes; slot 1 uses the key without a number.
        saveNameStringSavegame1 = SaveGame.Load<string>("saveName", saveNameStringSavegame1);
        saveNameStringSavegame2 = SaveGame.Load<string>("saveName1", saveNameStringSavegame2);
        saveNameStringSavegame3 = SaveGame.Load<string>("saveName2", saveNameStringSavegame3);
        saveNameStringSavegame4 = SaveGame.Load<string>("saveName3", saveNameStringSavegame4);
    }
}
