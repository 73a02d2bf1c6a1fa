/*
 * Runs the game end to end, one fact per job. Each test starts in the main menu that the GameTest
 * base opens. It reaches a scene through EnterRoadSide, a menu call, or SceneManager.LoadScene
 * followed by Host.Frames(2). It then drives the game with Host.Execute commands, Input.SetKey and
 * timed Host.Wait or Host.Frames steps, and asserts on component fields, on-screen labels, the
 * scene name or save files. The base constructor fixes the screen at 1920 by 1080, seeds Random
 * with 1, releases every key and points saves at a fresh temporary folder, so "point 960 540" is
 * the screen's centre and every slot starts empty. Horizontal mouse turns are all multiples of 27.
 */
using System.Linq;
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each job of the game, driven through the host's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void J01_HoveringTheStartTextColoursItAndClickingOpensTheSaveSlots()
    {
        var textMat = Get<rayCastButtons>("menuCam").textMat;
        Host.Execute("point 960 540");
        // Pointing at the screen centre, over the start text, gives the hover colour, whose red
        // channel is 0.
        Assert.Equal(0f, textMat.GetColor("frontFaceClr").r);
        // Space over the floor, which has no rigidbody, leaves the colour to follow the mouse.
        Input.mousePosition = new Vector3(10f, 10f, 0f);
        Input.SetKey(KeyCode.Space, true);
        Host.Frames(1);
        Input.SetKey(KeyCode.Space, false);
        // The expected red is 100/255, about 0.392, checked to three decimals.
        Assert.Equal(100f / 255f, textMat.GetColor("frontFaceClr").r, 3);
        Host.Execute("point 960 540");
        Assert.Equal(0f, textMat.GetColor("frontFaceClr").r);
        // FindAny is used where an object may be inactive, since GameObject.Find returns only
        // active objects; the slot canvas must still be hidden before the click.
        Assert.False(Host.FindAny("saveCanvas").activeSelf);
        Host.Execute("click");
        // Every slot offers a new savegame because the base class points saves at a fresh, empty
        // temporary folder.
        Assert.Equal(new[] { "save1: Savegame 1: Create new savegame", "save2: Savegame 2: Create new savegame",
            "save3: Savegame 3: Create new savegame", "save4: Savegame 4: Create new savegame" }, Host.Labels());
    }

    [Fact]
    public void J02_ChoosingASlotStoresItsNumberAndLoadsRoadSide()
    {
        Host.Execute("point 960 540");
        Host.Execute("click");
        // The slot is chosen by calling the button handler directly with save3, after the click
        // has opened the slot canvas.
        Host.Execute("call essential onSave1Clicked save3");
        Assert.Equal("roadSide", Scene);
        // SaveGame.Load gives the null default when the key is missing, so an unsaved slot makes
        // this line throw rather than fail an equality; 3 matches the save3 argument.
        Assert.Equal(3, SaveGame.Load<saveName>("saveName", null).loadSaveInt);
    }

    [Fact]
    public void J03_TheMenuCameraDriftsPropsSpawnAndTheCanvasFadesIn()
    {
        // localPosition is a struct, so start keeps the camera's first position for comparison
        // after the wait.
        Vector3 start = GameObject.Find("menuCam").transform.localPosition;
        Assert.True(Get<Canvas>("menuUI").enabled);
        Assert.Equal("fadeReverse", Get<Animator>("fadeImg").currentState);
        // One cube exists right after start and two or three exist 10.1 s later; balls must match
        // cubes in number, so each spawn brings one of each.
        Assert.Equal(1, Count("menuCube(Clone)"));
        Host.Wait(10.1f);
        Assert.InRange(Count("menuCube(Clone)"), 2, 3);
        Assert.Equal(Count("menuCube(Clone)"), Count("menuBall(Clone)"));
        Assert.NotEqual(start, GameObject.Find("menuCam").transform.localPosition);
    }

    [Fact]
    public void J04_EnteringRoadSideRestoresTheSlot()
    {
        EnterRoadSide();
        var player = GameObject.Find("player").transform;
        var car = GameObject.Find("sport_car_1_body").transform;
        var tm = Get<timeManager>("mainLight");
        var sm = Get<statsManager>("statsCanvas");
        // Values are set after EnterRoadSide has loaded the slot, so they are what key 4 writes
        // and what the reload must bring back.
        player.position = new Vector3(3f, 1f, 4f);
        player.rotation = Quaternion.Euler(0f, 90f, 0f);
        car.position = new Vector3(-6f, 1f, -8f);
        Host.Frames(1);
        Get<moneyManager>("Rahamäärä").money = 700f;
        Get<health>("player").healthF = 55f;
        Get<health>("player").deaths = 3;
        Get<drunkController>("essential").drunkLevel = 0.3f;
        tm.t = 100f;
        tm.day = 4;
        sm.t = 3725f;
        sm.totalDistance = 42f;
        // Key 4 saves the slot; loading roadSide again and running two frames restores it.
        Host.Execute("press 4");

        SceneManager.LoadScene("roadSide");
        Host.Frames(2);
        Assert.True(Vector3.Distance(new Vector3(3f, 1f, 4f), GameObject.Find("player").transform.position) < 0.05f);
        // forward.x is the sine of the yaw, so above 0.99 means within about 8 degrees of the 90
        // set.
        Assert.True(GameObject.Find("player").transform.forward.x > 0.99f);
        Assert.True(Vector3.Distance(new Vector3(-6f, 1f, -8f), GameObject.Find("sport_car_1_body").transform.position) < 0.05f);
        Assert.Equal(700f, Get<moneyManager>("Rahamäärä").money);
        Assert.Equal(55f, Get<health>("player").healthF);
        Assert.Equal(3, Get<health>("player").deaths);
        Assert.Equal(0.3f, Get<drunkController>("essential").drunkLevel, 3);
        // Comparing to 0 decimals tolerates the small amount of time that passes during the frames
        // around the reload.
        Assert.Equal(100f, Get<timeManager>("mainLight").t, 0);
        Assert.Equal(4, Get<timeManager>("mainLight").day);
        Assert.Equal(3725f, Get<statsManager>("statsCanvas").t, 0);
        // The range lets the restored distance exceed the 42 set by up to 6, so distance added by
        // the moves and frames around the save still passes.
        Assert.InRange(Get<statsManager>("statsCanvas").totalDistance, 42f, 48f);

        // The other slots keep their play time too.
        for (int slot = 2; slot <= 4; slot++)
        {
            // Each pass returns to the main menu and enters the next slot; slot 3, for example,
            // stores 3000 and must read 3000 back, so slots do not share play time.
            SceneManager.LoadScene("mainMenu");
            Host.Frames(2);
            EnterRoadSide(slot);
            Get<statsManager>("statsCanvas").t = 1000f * slot;
            Host.Execute("press 4");
            SceneManager.LoadScene("roadSide");
            Host.Frames(2);
            Assert.Equal(1000f * slot, Get<statsManager>("statsCanvas").t, 0);
        }
    }

    [Fact]
    public void J05_Key4SavesTheSlotAndItsLabelAndKey3ReloadsIt()
    {
        EnterRoadSide();
        var money = Get<moneyManager>("Rahamäärä");
        Host.Execute("press 0");
        // Starting money is 1000: key 0 adds 100, so the slot is saved with 1100.
        Host.Execute("press 4");
        Assert.Equal(1100f, SaveGame.Load<customData>("customData", null).money_);
        Host.Execute("press 0");
        // A second key 0 raises the live value to 1200 without touching the save, and key 3 then
        // reloads the saved 1100.
        Assert.Equal(1200f, money.money);
        Host.Execute("press 3");
        Assert.Equal(1100f, money.money);

        SceneManager.LoadScene("mainMenu");
        Host.Frames(2);
        Host.Execute("point 960 540");
        Host.Execute("click");
        // The slot's label now shows its save instead of the create-new text that J01 sees.
        Assert.StartsWith("save1: Savegame 1: (Save at ", Host.Labels()[0]);
    }

    [Fact]
    public void J06_WalkRunJumpAndLook()
    {
        EnterRoadSide();
        var player = GameObject.Find("player").transform;
        float z = player.position.z;
        Host.Execute("hold W 1");
        float walked = player.position.z - z;
        // One second of W moves the player 2 to 2.5 along z.
        Assert.InRange(walked, 2f, 2.5f);
        z = player.position.z;
        Host.Execute("hold Shift+W 1");
        // Shift+W must cover twice the walked distance, within 0.3 either way; with 2.2 walked,
        // anything from 4.1 to 4.7 passes.
        Assert.InRange(player.position.z - z, 2 * walked - 0.3f, 2 * walked + 0.3f);

        Input.SetKey(KeyCode.W, true);
        Host.Frames(30);
        // Thirty held frames start the head bob, which moves the camera off a local y of 0.
        Assert.True(Get<headbob>("Camera").isBobbing);
        Assert.NotEqual(0f, GameObject.Find("Camera").transform.localPosition.y);
        Input.SetKey(KeyCode.W, false);
        Host.Frames(2);

        // The jump must lift the player more than 0.5 within 0.2 s and land back within 0.05 of
        // the start height 2 s later, which relies on gravity and the ground's collider stopping
        // the fall.
        float y = player.position.y;
        Host.Execute("press Space");
        Host.Wait(0.2f);
        Assert.True(player.position.y > y + 0.5f);
        Host.Wait(2f);
        Assert.InRange(player.position.y, y - 0.05f, y + 0.05f);

        Host.Execute("mouse 54 0");
        // Fifty-four horizontal units turn the player to face +x.
        Assert.True(player.forward.x > 0.99f);
        Host.Execute("mouse 0 30");
        // Vertical movement tilts the camera rather than the player, so playerCam is checked;
        // forward.y above 0.4 means about 24 degrees or more upward.
        Assert.True(GameObject.Find("playerCam").transform.forward.y > 0.4f);

    }

    [Fact]
    public void J07_BuyingADrinkTakesMoneyAndTheLevelRisesAfterTenSeconds()
    {
        EnterRoadSide();
        var dc = Get<drunkController>("essential");
        Host.Execute("mouse 54 0");
        // Facing +x puts the first drink in reach; E buys it, taking the starting 1000 down to
        // 500, and its object is gone afterwards.
        Host.Execute("press E");
        Assert.Contains("Rahamäärä: Rahaa: 500€", Host.Labels());
        Assert.Null(GameObject.Find("drink 150%"));
        Host.Execute("mouse 27 0");
        Host.Execute("press E");
        // The second drink, 27 units further round, costs 200 and leaves 300.
        Assert.Contains("Rahamäärä: Rahaa: 300€", Host.Labels());
        Host.Wait(9.5f);
        // The level stays at 0 through 9.5 s and has risen by 10.5 s, so the effect starts at
        // about ten seconds.
        Assert.Equal(0f, dc.drunkLevel);
        Host.Wait(1f);
        Assert.True(dc.drunkLevel > 0.001f);
        // One effect runs for each drink bought.
        Assert.InRange(dc.percent, 0.03f, 0.07f);
    }

    [Fact]
    public void J08_PickingUpTheNoteAndKey0AddMoney()
    {
        EnterRoadSide();
        Host.Execute("mouse -54 0");
        // Turning to -x and pressing E picks up the note, which adds 100 to the starting 1000.
        Host.Execute("press E");
        Assert.Contains("Rahamäärä: Rahaa: 1100€", Host.Labels());
        Host.Execute("press 0");
        // Key 0 adds another 100, the same amount as in J05.
        Assert.Contains("Rahamäärä: Rahaa: 1200€", Host.Labels());
    }

    [Fact]
    public void J09_DrunkLevelDrivesTheEffectsAndDecays()
    {
        EnterRoadSide();
        var dc = Get<drunkController>("essential");
        // H is pressed three times and J once; eight seconds later the level must read 0.2,
        // checked to three decimals.
        for (int i = 0; i < 3; i++) Host.Execute("press H");
        Host.Execute("press J");
        Host.Wait(8f);
        Assert.Equal(0.2f, dc.drunkLevel, 3);
        // At level 0.2 the asserts expect a camera roll of 5, a shader alpha of 0.2, a distortion
        // x of -0.1 and a volume weight of 0.6, which ties each effect to the level.
        Assert.Equal(5f, Get<mouseLook>("playerCam").RotAngleZ, 3);
        Assert.Equal(0.2f, dc.mat.GetFloat("_alpha"), 3);
        Assert.Equal(-0.1f, dc.mat.GetVector("_distortionDir").x, 3);
        Assert.Equal(0.6f, Get<Volume>("drunkVolume").weight, 3);
        // Movement speed is only bounded here and must lie between 1 and 1.98 at this level.
        Assert.InRange(Get<playerRigidMove>("player").speed, 1f, 1.98f);
        // Assert.Same requires the blit to use the controller's own material instance, not an
        // equal copy.
        Assert.Same(dc.mat, Graphics.blitMaterial);

        dc.drunkLevel = 0f;
        Host.Wait(0.5f);
        Host.Execute("mouse 81 0");
        Host.Execute("press E");
        // Fourteen seconds is past the ten-second delay seen in J07, and peak is the level at that
        // point; five seconds later it must be at least 0.01 lower yet still above 0.001, so it
        // decays without reaching 0.
        Host.Wait(14f);
        float peak = dc.drunkLevel;
        Host.Wait(5f);
        Assert.InRange(dc.drunkLevel, 0.001f, peak - 0.01f);
    }

    [Fact]
    public void J10_TheMeterShowsThePercentAndLoadsTheUnderworldAt100()
    {
        EnterRoadSide();
        Host.Execute("press H");
        Host.Wait(0.6f);
        // One H shows 20% on the meter after 0.6 s; four more presses make five in all, which is
        // 100% and loads the underworld.
        Assert.Contains("humalatila: Humalatila: 20%", Host.Labels());
        for (int i = 0; i < 4; i++) Host.Execute("press H");
        Host.Wait(0.6f);
        Assert.Equal("underworld", Scene);
    }

    [Fact]
    public void J11_TheCarIsEnteredWithEAndLeftWithB()
    {
        EnterRoadSide();
        var player = GameObject.Find("player");
        var car = GameObject.Find("sport_car_1_body");
        var carCam = GameObject.Find("carCam").transform;
        Vector3 camStart = carCam.position;
        Host.Execute("mouse 108 0");
        // After the 108-unit turn, E enters the car, which deactivates the player and activates
        // the driver camera.
        Host.Execute("press E");
        Assert.False(player.activeSelf);
        var look = Get<mouseLook3rdPerson>("driverCam");
        Assert.True(look.gameObject.activeSelf);
        Host.Execute("scroll 2");
        Host.Frames(1);
        // Scrolling by 2 sets the third-person distance to -3.75, checked after one frame.
        Assert.Equal(-3.75f, look.distanceZ, 3);

        // The car is driven along +z at 10 directly through its Rigidbody; after 2.1 s, steering
        // with D for 0.5 s must roll the driver camera's LookAtConstraint past 3.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);
        Host.Wait(2.1f);
        Host.Execute("hold D 0.5");
        Assert.True(Get<LookAtConstraint>("driverCam").roll > 3f);
        // The car is stopped so that its position stays fixed between the exit and the position
        // check.
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;

        Host.Execute("press B");
        Assert.True(player.activeSelf);
        Assert.False(look.gameObject.activeSelf);
        // B places the player 3 further along x than the car, compared to two decimals.
        Assert.Equal(car.transform.position.x + 3f, player.transform.position.x, 2);
        Host.Wait(3f);
        // Three seconds after the exit, carCam must be within 1 of its first position shifted by
        // where the car now is.
        Assert.True(Vector3.Distance(carCam.position, camStart + car.transform.position) < 1f);
    }

    [Fact]
    public void J12_PunchesHurtAndSlowAChickenUntilItDiesAndKeysSwitchWeapons()
    {
        EnterRoadSide();
        var chicken = Get<chasePlayer>("chicken");
        var agent = chicken.GetComponent<NavMeshAgent>();
        // After 13.4 s the chicken is within reach; one click takes its health to 15 and slows its
        // agent to speed 1.
        Host.Wait(13.4f);
        Host.Execute("click");
        Assert.Equal(15f, chicken.healthAmount);
        Assert.Equal(1f, agent.speed);
        for (int i = 0; i < 3; i++)
        {
            Host.Wait(1f);
            Host.Execute("click");
        }
        // Three more clicks a second apart destroy it. == is used because a destroyed Unity object
        // equals null only through Unity's overloaded operator, while its reference itself is not
        // null.
        Assert.True(chicken == null);

        Host.Execute("press 2");
        // Key 2 shows "haulikko" and hides "nyrkki", and key 1 swaps them back; FindAny reaches
        // whichever one is hidden.
        Assert.True(Host.FindAny("haulikko").activeSelf);
        Assert.False(Host.FindAny("nyrkki").activeSelf);
        Host.Execute("press 1");
        Assert.True(Host.FindAny("nyrkki").activeSelf);
        Assert.False(Host.FindAny("haulikko").activeSelf);
    }

    [Fact]
    public void J13_AChickenBitesFiveEveryHalfSecondAndADeathIsCounted()
    {
        EnterRoadSide();
        var hp = Get<health>("player");
        Host.Wait(16f);
        float bitten = hp.healthF;
        // By 16 s the chicken has bitten the player below 100.
        Assert.True(bitten < 100f);
        Host.Wait(0.5f);
        // Half a second later health is exactly 5 lower, one bite per 0.5 s.
        Assert.Equal(bitten - 5f, hp.healthF);
        Host.Wait(10f);
        // Ten more seconds is twenty more bites, 100 health in all, so the player dies once;
        // health above 50 afterwards shows it was raised again after the death.
        Assert.Equal(1, hp.deaths);
        Assert.True(hp.healthF > 50f);
    }

    [Fact]
    public void J14_TheClockLightAndBirdsFollowTheDay()
    {
        EnterRoadSide();
        var tm = Get<timeManager>("mainLight");
        string clock = Get<TextMeshProUGUI>("aika").text;
        Host.Wait(2f);
        // Two seconds change the clock text, which must have two-digit hours and minutes.
        Assert.Matches(@"^\d\d:\d\d$", Get<TextMeshProUGUI>("aika").text);
        Assert.NotEqual(clock, Get<TextMeshProUGUI>("aika").text);
        // The light, ambience, fog, skybox exposure and bird volume are all derived from ft; with
        // ft at 0.5, for example, intensity must be 0.8 and exposure 0.375.
        Assert.Equal(tm.ft * 1.4f + 0.1f, Get<Light>("mainLight").intensity, 1);
        Assert.Equal(tm.ft, RenderSettings.ambientIntensity, 1);
        Assert.Equal(tm.ft, RenderSettings.fogColor.r, 1);
        Assert.Equal(tm.ft * 0.75f, tm.skybox.GetFloat("_Exposure"), 1);
        Assert.Equal(0.1f * tm.ft, Get<AudioSource>("birds").volume, 3);
        Host.Wait(4f);
        // Within four more seconds a bird clip has played.
        Assert.NotEmpty(Get<AudioSource>("birds").played);
        // The light is brightest at the clock's noon and darkest at its midnight.
        tm.t = 300f;
        Host.Wait(0.2f);
        // At t 300 the clock reads 11:59 and ft is 0.75.
        Assert.Contains("aika: 11:59", Host.Labels());
        Assert.Equal(0.75f, tm.ft, 2);
        tm.t = 599.5f;
        Host.Wait(1f);
        // From 599.5, one second passes 600, so t wraps to below 1 and day becomes 1; ft is then
        // -1.25.
        Assert.Equal(1, tm.day);
        Assert.True(tm.t < 1f);
        Assert.Equal(-1.25f, tm.ft, 2);
    }

    [Fact]
    public void J15_EscPausesAndResumesAndTheTimeKeysScaleTime()
    {
        EnterRoadSide();
        Host.Execute("press Esc");
        // Esc pauses by setting timeScale to 0 and shows the menu; a second Esc resumes and also
        // writes settingsData to the save folder.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Host.FindAny("menu").activeSelf);
        Host.Execute("press Esc");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Host.FindAny("menu").activeSelf);
        Assert.True(Saved("settingsData"));

        Host.Execute("press Esc");
        // The resume call must undo a pause opened by Esc just as a second Esc does, and it also
        // clears isPaused on the time manager.
        Host.Execute("call menuControl resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<timeManager>("mainLight").isPaused);
        Host.Execute("press +");
        // + halves time, J sets it back to 1, and O switches between 40 and 1.
        Assert.Equal(0.5f, Time.timeScale);
        Host.Execute("press J");
        Assert.Equal(1f, Time.timeScale);
        Host.Execute("press O");
        Assert.Equal(40f, Time.timeScale);
        Host.Execute("press O");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J16_DisplaySettingsApplyAreSavedComeBackAndRevert()
    {
        // A size keeps the screen's fullscreen mode.
        Host.Execute("set resolutionDropdown 6");
        Host.Execute("call menuControl setResolution");
        // In the main menu, dropdown option 6 gives 1400 by 1050.
        Assert.Equal(new[] { 1400, 1050 }, new[] { Screen.width, Screen.height });
        Assert.True(Screen.fullScreen);

        EnterRoadSide();
        Host.Execute("call menuControl settings");
        // settings and then displaySettings open the nested menus in order, and each menu is
        // checked before the next call.
        Assert.True(Host.FindAny("settingsMenu").activeSelf);
        Host.Execute("call menuControl displaySettings");
        Assert.True(Host.FindAny("displayMenu").activeSelf);
        Host.Execute("set resolutionDropdown 4");
        Host.Execute("call menuControl setResolution");
        // Option 4 gives a width of 1600; setFullscreen flips whichever mode is current.
        Assert.Equal(1600, Screen.width);
        bool fullScreen = Screen.fullScreen;
        Host.Execute("call menuControl setFullscreen");
        Assert.NotEqual(fullScreen, Screen.fullScreen);
        Host.Execute("set upscaleFilterDropdown 1");
        Host.Execute("set graphicsPresetsDropdown 1");
        Host.Execute("set renderScaleSlider 1.5");
        // The preset, upscale filter and render scale are set first and applied together by
        // graphicsPresets as quality level 1, FSR and scale 1.5.
        Host.Execute("call menuControl graphicsPresets");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        var urp = (UniversalRenderPipelineAsset)QualitySettings.renderPipeline;
        Assert.Equal(UpscalingFilterSelection.FSR, urp.upscalingFilter);
        Assert.Equal(1.5f, urp.renderScale);
        Host.Execute("set vsyncSlider 0");
        Host.Execute("call menuControl setVsyncCount");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Host.Execute("set renderDistanceSlider 500");
        Host.Execute("call menuControl setRenderDistance");
        Assert.Equal(500f, Get<Camera>("playerCam").farClipPlane);
        Host.Execute("set mouseSensitivityInput 50");
        Host.Execute("call menuControl setMouseSensitivity");
        Assert.Equal(50f, Get<mouseLook>("playerCam").mouseSensitivity);
        Host.Execute("call menuControl confirmDisplaySettings");
        Assert.True(Host.FindAny("confirm").activeSelf);
        // Confirming shows a confirm panel; confirmExitAndSave closes the display menu and keeps
        // the values that the later checks read back.
        Host.Execute("call menuControl confirmExitAndSave");
        Assert.False(Host.FindAny("displayMenu").activeSelf);

        Host.Execute("set renderScaleSlider 0.5");
        // Revert restores the 1.5 kept by the confirm and discards the unconfirmed 0.5.
        Host.Execute("call menuControl revertDisplaySettings");
        Assert.Equal(1.5f, Get<UnityEngine.UI.Slider>("renderScaleSlider").value);
        SceneManager.LoadScene("underworld");
        Host.Frames(2);
        // After the underworld loads, its controls show the kept settings, so they carry across
        // scenes.
        Assert.Equal(1, Get<TMP_Dropdown>("graphicsPresetsDropdown").value);
        Assert.Equal(1, Get<TMP_Dropdown>("upscaleFilterDropdown").value);
        Assert.Equal("50", Get<TMP_InputField>("mouseSensitivityInput").text);
        Assert.Equal(500f, Get<UnityEngine.UI.Slider>("renderDistanceSlider").value);
        Assert.Equal(0f, Get<UnityEngine.UI.Slider>("vsyncSlider").value);
    }

    [Fact]
    public void J17_TheStatsScreenShowsTimeDistanceAndDeaths()
    {
        EnterRoadSide();
        // Two seconds of walking give a play time of 2 to 4 s on the stats screen; distance reads
        // 2m and deaths show as two digits, 03.
        Host.Execute("hold W 2");
        Get<health>("player").deaths = 3;
        Host.Execute("call menuControl loadStats");
        var labels = Host.Labels();
        Assert.Contains(labels, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^timePlayed: Time played: 00:00:0[2-4]$"));
        Assert.Contains("distanceTravelled: Distance travelled: 2m", labels);
        Assert.Contains("timesDied: Times died: 03", labels);
        Host.Execute("call menuControl back");
        // back removes the stats labels and returns to the pause menu.
        Assert.DoesNotContain(Host.Labels(), l => l.StartsWith("timesDied"));
        Assert.True(Host.FindAny("menu").activeSelf);
    }

    [Fact]
    public void J18_TheFpsCounterTogglesAndKeysSetQualityLevels()
    {
        EnterRoadSide();
        Assert.DoesNotContain(Host.Labels(), l => l.StartsWith("fpsCounter"));
        Host.Execute("call menuControl enableFPS");
        // The counter appears only after enableFPS and must read 59 or 60.
        Assert.Contains(Host.Labels(), l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^fpsCounter: FPS: (59|60)$"));
        Host.Execute("press 7");
        // Keys 7, 8 and 9 select quality levels 0, 1 and 2.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Host.Execute("press 8");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Host.Execute("press 9");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void J19_NpcsGetAHomeAndATargetAndWalkToIt()
    {
        EnterRoadSide();
        var npc = Get<npcWander>("npc1");
        // npc1's home is (-10, 1, 10), and its agent's destination is the new target, which
        // differs from home.
        Assert.Equal(new Vector3(-10f, 1f, 10f), npc.wanderLocationStart);
        Assert.Equal(npc.wanderLocationNew, npc.GetComponent<NavMeshAgent>().destination);
        Assert.NotEqual(npc.wanderLocationStart, npc.wanderLocationNew);
        float gap = Vector3.Distance(npc.transform.position, npc.wanderLocationNew);
        // Each NPC stands still for its first 15 to 30 s, then walks.
        Host.Wait(14.5f);
        // After 14.5 s the gap is unchanged to three decimals; after 30.5 s it has shrunk by more
        // than 1.
        Assert.Equal(gap, Vector3.Distance(npc.transform.position, npc.wanderLocationNew), 3);
        Host.Wait(16f);
        Assert.True(Vector3.Distance(npc.transform.position, npc.wanderLocationNew) < gap - 1f);
    }

    [Fact]
    public void J20_ThePortalFadesAndSwapsRoadSideAndTheUnderworld()
    {
        EnterRoadSide();
        Host.Execute("mouse 27 0");
        Host.Execute("hold W 3.5");
        // A 27-unit turn and 3.5 s of walking reach the portal. Its sound must have played exactly
        // once, since Single throws otherwise, and the fade starts while the scene is still
        // roadSide.
        Assert.Equal("portalSound", Get<AudioSource>("portal").played.Single().name);
        Assert.Equal("fade", Get<Animator>("fadeImg").currentState);
        Assert.Equal("roadSide", Scene);
        Host.Wait(5f);
        // Five seconds later the underworld is loaded and the fade plays in reverse; the same walk
        // there leads back to roadSide.
        Assert.Equal("underworld", Scene);
        Assert.Equal("fadeReverse", Get<Animator>("fadeImg").currentState);
        Host.Execute("mouse 27 0");
        Host.Execute("hold W 3.5");
        Host.Wait(5f);
        Assert.Equal("roadSide", Scene);
    }

    [Fact]
    public void J21_AmbienceSoundsPlayHiddenPropsGoAndTheFollowerTrails()
    {
        EnterRoadSide();
        Vector3 birdSpot = GameObject.Find("birds").transform.position;
        Host.Wait(1f);
        // One second in, hiddenProp no longer exists, so even FindAny gives null, and the
        // footsteps follower stays within 2 of the player.
        Assert.Null(Host.FindAny("hiddenProp"));
        var follower = GameObject.Find("footstepsFollower").transform;
        Assert.True(Vector3.Distance(follower.position, GameObject.Find("player").transform.position) < 2f);
        // O sets timeScale to 40, as J15 shows, before the 3.1 s in which the birds must move and
        // both sources must play.
        Host.Execute("press O");
        Host.Wait(3.1f);
        Assert.NotEqual(birdSpot, GameObject.Find("birds").transform.position);
        Assert.NotEmpty(Get<AudioSource>("birds").played);
        Assert.Equal("randomClip", Get<AudioSource>("randomAudio").played.First().name);
    }

    [Fact]
    public void J22_TheUnderworldScramblesTimeAndMoneyCountsPointsAndSpawnsChickens()
    {
        // The underworld is loaded straight from the main menu, with no slot chosen.
        SceneManager.LoadScene("underworld");
        Host.Frames(2);
        Host.Wait(0.5f);
        var labels = Host.Labels();
        Assert.Contains(labels, l => l.StartsWith("aika: ") && l != "aika: ");
        string money = labels.Single(l => l.StartsWith("Rahamäärä: Rahaa: "));
        Host.Frames(3);
        // The money label differs three frames later, so its value changes from frame to frame.
        Assert.NotEqual(money, Host.Labels().Single(l => l.StartsWith("Rahamäärä: ")));
        Assert.Contains("hellClip2", Get<AudioSource>("birds").played.Select(c => c.name));
        Assert.StartsWith("pisteet: Pisteet: ", Host.Labels().Single(l => l.StartsWith("pisteet")));
        float points = Get<pisteetManageri>("pisteet").points;
        // Points pass 5 within the first half second and keep rising; after 4.5 s more, two
        // chickens have been cloned.
        Assert.True(points > 5f);
        Host.Wait(4.5f);
        Assert.Equal(2, Count("chicken(Clone)"));
        Assert.True(Get<pisteetManageri>("pisteet").points > points);
    }

    [Fact]
    public void J23_TheBinarySaveApiRoundTripsData()
    {
        var data = new customData { money_ = 250f, days = 2, saveName = "a", playerPos = new Vector3(1f, 2f, 3f), playerRot = Quaternion.Euler(0f, 90f, 0f) };
        // save returns true for each name, and the second save does not overwrite the first, since
        // both load back from their own .save files.
        Assert.True(saveManagerManager.save("first", data));
        Assert.True(saveManagerManager.save("second", new customData { money_ = 9f }));
        var back = (customData)saveManagerManager.load(Application.persistentDataPath + "/zenmeria.penisDentSaves/first.save");
        Assert.Equal(250f, back.money_);
        Assert.Equal(2, back.days);
        Assert.Equal("a", back.saveName);
        Assert.Equal(new Vector3(1f, 2f, 3f), back.playerPos);
        // Euler(0, 90, 0) has x and z of 0 and y and w near 0.7071, so comparing y and w checks
        // the whole rotation.
        Assert.Equal(data.playerRot.y, back.playerRot.y);
        Assert.Equal(data.playerRot.w, back.playerRot.w);
        Assert.Equal(9f, ((customData)saveManagerManager.load(Application.persistentDataPath + "/zenmeria.penisDentSaves/second.save")).money_);
    }

    [Fact]
    public void J24_ASaveThatSaysLoadOnStartIsLoadedAndTheLoaderSwitchesOff()
    {
        EnterRoadSide();
        Host.Wait(0.3f);
        // 0.3 s after entry the loadOnStart object is active, since GameObject.Find returns only
        // active objects.
        Assert.True(GameObject.Find("loadOnStart") != null);
        Get<loadSave>("essential").loadOnStart = true;
        Host.Execute("press 4");
        Host.Wait(0.3f);
        var loader = Host.FindAny("loadOnStart");
        // After a save made with loadOnStart set, the loader switches itself off and holds the
        // loaded data, whose flag is true.
        Assert.False(loader.activeSelf);
        Assert.True(loader.GetComponent<loadOnStart>().customData.loadOnStart);
    }

    [Fact]
    public void J25_FloorsLoadAndQuitEndsTheProgram()
    {
        Host.Execute("call menuControl loadFloor");
        Assert.Equal("floor1", Scene);
        SceneManager.LoadScene("mainMenu");
        // Returning to the main menu takes two frames, as after every LoadScene in these tests.
        Host.Frames(2);
        Host.Execute("call menuControl loadFloor2");
        Assert.Equal("floor2", Scene);
        SceneManager.LoadScene("mainMenu");
        Host.Frames(2);
        Host.Execute("call menuControl quit");
        Assert.True(Application.quitRequested);
        // The flag is cleared so that the second assertion proves mainLight's own quit sets it in
        // roadSide.
        Application.quitRequested = false;
        EnterRoadSide();
        Host.Execute("call mainLight quit");
        Assert.True(Application.quitRequested);
    }
}
