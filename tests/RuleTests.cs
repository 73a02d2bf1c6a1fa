/*
 * These tests drive scenes by sending text commands to Host (mouse turns, key presses, field
 * edits, method calls), let frames or seconds pass, then check component fields, scene objects and
 * on-screen labels. Each test starts in a freshly loaded scene. Some tests reload a scene partway
 * through to check what carries over from saved data.
 */
using System.Linq;
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void HealthDropsAHitInTheCooldownAndCountsADeathAtZero()
    {
        EnterRoadSide();
        var hp = Get<health>("player");
        hp.takeDmg(5f);
        // A second hit straight after the first is dropped, so health is 100 - 5 = 95 rather than
        // 90.
        hp.takeDmg(5f);
        Assert.Equal(95f, hp.healthF);
        // After 0.55 s the next hit lands and takes health from 95 to 90.
        Host.Wait(0.55f);
        hp.takeDmg(5f);
        Assert.Equal(90f, hp.healthF);
        Host.Wait(0.55f);
        hp.healthF = 5f;
        hp.takeDmg(5f);
        // One frame passes before the death count and the reset to 100 are checked.
        Host.Frames(1);
        Assert.Equal(1, hp.deaths);
        Assert.Equal(100f, hp.healthF);
        // A hit that drives health below 0 is a death too.
        Host.Wait(0.55f);
        hp.healthF = 20f;
        // 20 - 30 = -10 goes past zero rather than landing on it, and still counts as the second
        // death.
        hp.takeDmg(30f);
        Host.Frames(1);
        Assert.Equal(2, hp.deaths);
        Assert.Equal(100f, hp.healthF);
    }

    [Fact]
    public void APoorPlayerIsToldThePriceOfEitherDrinkAndTheDrinkStays()
    {
        // Both "150%" bottles (right, ahead-left) leave nothing for the "5.5%" behind on the right.
        EnterRoadSide();
        // Each turn starts from where the previous one left the view, so the three turns aim at
        // three different bottles in sequence.
        Buy("mouse 54 0", "mouse -81 0", "mouse 108 0");
        // The label names the price of the bottle that could not be bought.
        Assert.Contains("dialogue: unohdin että olen köyhä, tarvitsen 200€.", Host.Labels());
        Assert.Equal(0f, Get<moneyManager>("Rahamäärä").money);
        Assert.Equal(1.4f, Get<drunkController>("essential").amount, 3);
        // The bottle that was not paid for is still in the scene.
        Assert.NotNull(GameObject.Find("drink 5.5%"));
        // After 7.6 s no dialogue label is left on screen.
        Host.Wait(7.6f);
        Assert.DoesNotContain(Host.Labels(), l => l.StartsWith("dialogue"));

        // Both "5.5%" bottles and one "150%" leave too little for the other "150%".
        SceneManager.LoadScene("roadSide");
        // Two frames pass after the load so the scene's objects exist before they are looked up.
        Host.Frames(2);
        Buy("mouse 81 0", "mouse -162 0", "mouse 54 0", "mouse 81 0");
        Assert.Contains("dialogue: unohdin että olen köyhä, tarvitsen 500€.", Host.Labels());
        Assert.Equal(100f, Get<moneyManager>("Rahamäärä").money);
        Assert.Equal(1f, Get<drunkController>("essential").amount, 3);
        Assert.NotNull(GameObject.Find("drink 150%"));
    }

    /// <summary>Turns to each bottle in turn and presses E at it.</summary>
    static void Buy(params string[] turns)
    {
        foreach (string turn in turns)
        {
            Host.Execute(turn);
            Host.Execute("press E");
        }
    }

    [Fact]
    public void AnEmptySlotKeepsTheScenesState()
    {
        // Slot 2 has nothing saved, so every value checked below is the scene's own default.
        EnterRoadSide(2);
        Host.Frames(1);
        Assert.Equal(1000f, Get<moneyManager>("Rahamäärä").money);
        Assert.Equal(100f, Get<health>("player").healthF);
        Assert.Equal(500f, Get<timeManager>("mainLight").t, 0);
        Assert.True(Vector3.Distance(new Vector3(0f, 1f, 0f), GameObject.Find("player").transform.position) < 0.05f);
        Assert.True(Vector3.Distance(new Vector3(0f, 1f, -4.5f), GameObject.Find("sport_car_1_body").transform.position) < 0.05f);
        // Entering an empty slot writes nothing under customData0.
        Assert.False(Saved("customData0"));
    }

    [Fact]
    public void ABadMouseSensitivityKeepsTheLastOneAndTheMenuStillCloses()
    {
        EnterRoadSide();
        Host.Execute("set mouseSensitivityInput 75");
        Host.Execute("press Esc");
        Host.Execute("press Esc");
        // "abc" is not a number, so 75 stays the sensitivity.
        Host.Execute("set mouseSensitivityInput abc");
        Host.Execute("press Esc");
        Host.Execute("press Esc");
        // A timeScale of 1 shows the menu closed and the game runs again after the bad input.
        Assert.Equal(1f, Time.timeScale);
        SceneManager.LoadScene("roadSide");
        Host.Frames(2);
        // After the reload, both the field and the camera read 75.
        Assert.Equal("75", Get<TMP_InputField>("mouseSensitivityInput").text);
        Assert.Equal(75f, Get<mouseLook>("playerCam").mouseSensitivity);

        // Reverting over an empty field brings the saved value back.
        Host.Execute("set mouseSensitivityInput");
        // Reverting fills the empty field again from the saved setting.
        Host.Execute("call menuControl revertDisplaySettings");
        Assert.Equal("75", Get<TMP_InputField>("mouseSensitivityInput").text);
    }

    [Fact]
    public void Key5WipesTheSlotsTheirLabelsAndTheSettings()
    {
        EnterRoadSide();
        // Key 4 and the menu's open-and-close cycle write the slot, its name and the settings.
        Host.Execute("press 4");
        Host.Execute("press Esc");
        Host.Execute("press Esc");
        Assert.True(Saved("customData") && Saved("saveName") && Saved("settingsData"));
        Host.Execute("press 5");
        Assert.False(Saved("customData") || Saved("saveName") || Saved("settingsData"));
        SceneManager.LoadScene("mainMenu");
        Host.Frames(2);
        Host.Execute("point 960 540");
        Host.Execute("click");
        // Slot 1's label offers a new savegame, so the wipe also cleared its name.
        Assert.Equal("save1: Savegame 1: Create new savegame", Host.Labels()[0]);
    }

    [Fact]
    public void DrinksAreFreeInTheUnderworld()
    {
        SceneManager.LoadScene("underworld");
        Host.Frames(2);
        var dc = Get<drunkController>("player");
        Host.Execute("mouse 54 0");
        Host.Execute("press E");
        // Drinking costs nothing here, and the first bottle adds 0.7.
        Assert.Equal(0.7f, dc.amount, 3);
        Host.Execute("mouse 27 0");
        Host.Execute("press E");
        Assert.Equal(1f, dc.amount, 3);
        Assert.Null(GameObject.Find("drink 150%"));
        // Both bottles are removed from the scene once drunk.
        Assert.Null(GameObject.Find("drink 5.5%"));
    }

    [Fact]
    public void EveryHellClipHasItsTurn()
    {
        SceneManager.LoadScene("underworld");
        Host.Frames(2);
        Host.FindAny("chickenSpawner").SetActive(false);
        Host.Execute("press O");
        Host.Wait(25f);
        var played = Get<AudioSource>("birds").played.Select(c => c.name).ToList();
        // Within the 25 s window, the birds source must play each of these four clips more than
        // once.
        foreach (string clip in new[] { "hellClip2", "hellClip4", "hellClip5", "hellClip6" })
            Assert.True(played.Count(c => c == clip) > 1, clip);
    }
}
