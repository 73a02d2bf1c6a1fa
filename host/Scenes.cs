/*
 * Builds each scene's objects in code when its registered builder runs: mainMenu, roadSide,
 * underworld and two empty floors. Small helpers make named objects, labels, widgets and box
 * colliders. BuildPlayer assembles the parts that both game scenes share and returns them in a
 * Player. RoadSide and Underworld then hand those references to their own time, money, drunk and
 * save components. Public fields of the game's components are assigned directly, and private
 * serialized ones through Set by reflection. Order matters wherever a component reads another, as
 * loadSave does, and names matter because the host finds objects by exact name.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes that the game loads by name, from src/ classes wired as their fields, Find and
/// GetComponent calls need, with the values an inspector would hold.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks are built from these as bits: the ground mask is 1 &lt;&lt; 8 = 256 and the chicken
    /// mask is 1 &lt;&lt; 9 = 512.
    /// </summary>
    const int groundLayer = 8, chickenLayer = 9;

    public static void Register()
    {
        // Each name maps to the builder that runs when that scene loads; registering a name again
        // replaces its builder.
        SceneManager.RegisterScene("mainMenu", MainMenu);
        SceneManager.RegisterScene("roadSide", RoadSide);
        SceneManager.RegisterScene("underworld", Underworld);
        // menuControls loads these by name; nothing in src/ fills them.
        SceneManager.RegisterScene("floor1", () => { });
        SceneManager.RegisterScene("floor2", () => { });
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        // worldPositionStays is false and localPosition is set next, so x, y, z are relative to
        // the parent, or world coordinates for a root object.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static TextMeshProUGUI Label(string name, Transform parent, string text = "")
    {
        // The text sits on the label's own object, so the host prints it under that object's name,
        // as "timePlayed: …".
        var label = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>An inspector value of a private [SerializeField] field.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// A clip that carries only a name, enough for fields that hold a clip.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Solid(string name, float x, float y, float z, float sx, float sy, float sz, string tag = "Untagged")
    {
        var go = Obj(name, null, x, y, z);
        go.tag = tag;
        // The size is the full box, not half extents: 0.3 gives a 0.3 m cube.
        go.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
        return go;
    }

    /// <summary>
    /// A 400 by 400 slab, 1 thick and centred at y = -0.5, so its top is at y = 0. It alone is on
    /// layer 8, which playerRigidMove's groundMask of 256 selects.
    /// </summary>
    static void Ground() => Solid("ground", 0f, -0.5f, 0f, 400f, 1f, 400f).layer = groundLayer;

    /// <summary>The shared menus: pause, settings, display settings, stats, and the FPS counter.</summary>
    static menuControls Menus(GameObject playerCam, timeManager tm, health health = null)
    {
        var canvas = Obj("menuCanvas");
        canvas.AddComponent<Canvas>();
        var menu = Obj("menu", canvas.transform);
        var settings = Obj("settingsMenu", canvas.transform);
        var display = Obj("displayMenu", canvas.transform);
        var confirm = Obj("confirm", display.transform);
        var stats = Obj("stats", Obj("statsCanvas").transform);
        // All five panels start inactive, but FindAny still reaches them because the host walks
        // inactive objects too.
        foreach (var panel in new[] { menu, settings, display, confirm, stats }) panel.SetActive(false);
        var timePlayed = Label("timePlayed", stats.transform);
        var distanceTravelled = Label("distanceTravelled", stats.transform);
        var timesDied = Label("timesDied", stats.transform);
        // sessionTime is the one stats label with its own stats component; statsManager fills the
        // other three.
        Label("sessionTime", stats.transform).gameObject.AddComponent<stats>();
        if (health != null)
        {
            // statsManager sits on the "statsCanvas" root, the stats panel's parent, where
            // Essential later looks for it. The main menu passes no health and gets no
            // statsManager.
            var statsManager = stats.transform.parent.gameObject.AddComponent<statsManager>();
            statsManager.player = health.transform;
            statsManager.health_ = health;
            statsManager.timeTxt = timePlayed;
            statsManager.distanceTravelled = distanceTravelled;
            statsManager.timesDied = timesDied;
        }

        var mc = Obj("menuControl").AddComponent<menuControls>();
        mc.menu = menu;
        mc.settingsMenu = settings;
        mc.displayMenu = display;
        mc.confirm = confirm;
        mc.statsCanvas = stats;
        mc.playerCam = playerCam;
        mc.tm = tm;
        mc.fpsCounter = Label("fpsCounter", canvas.transform).gameObject;
        mc.fpsCounter.AddComponent<fpsCounter>();
        mc.mouseSensitivityInput = Obj("mouseSensitivityInput", settings.transform).AddComponent<TMP_InputField>();
        mc.mouseSensitivityInput.text = "100";
        mc.graphicsPresetsDropdown = Dropdown("graphicsPresetsDropdown", display.transform, "High Medium Low");
        mc.resolutionDropdown = Dropdown("resolutionDropdown", display.transform,
            "3840x2160 2560x1440 1920x1080 1650x1050 1600x900 1440x900 1400x1050 1366x768 1360x768 1280x1024 1280x960 1280x800 1280x768 " +
            "1280x720 1280x600 1152x864 1024x768 800x600 640x480 640x400 512x384 400x300 320x240 320x200 128x72 64x36");
        // The value is set after the options exist, because TMP_Dropdown clamps value to
        // options.Count - 1. Index 2 is "1920x1080": 0 is 3840x2160 and 1 is 2560x1440.
        mc.resolutionDropdown.value = 2;
        mc.upscaleFilterDropdown = Dropdown("upscaleFilterDropdown", display.transform, "Auto FSR Point Linear");
        mc.CheckBoxIMG = Obj("fullscreenCheckBox", display.transform).AddComponent<Image>();
        mc.renderScaleSlider = Slider("renderScaleSlider", display.transform, 0.1f, 2f, 1f);
        mc.renderScaleSliderTxt = Label("renderScaleText", display.transform);
        mc.vsynccountSlider = Slider("vsyncSlider", display.transform, 0f, 4f, 1f);
        mc.vsynccountslidertext = Label("vsyncText", display.transform);
        mc.renderDistanceSlider = Slider("renderDistanceSlider", display.transform, 10f, 2000f, 1000f);
        mc.renderDistanceSliderTxt = Label("renderDistanceText", display.transform);
        return mc;
    }

    static TMP_Dropdown Dropdown(string name, Transform parent, string options)
    {
        var dropdown = Obj(name, parent).AddComponent<TMP_Dropdown>();
        // Options are split on single spaces and keep their order, so index 0 is the first word.
        foreach (string option in options.Split(' ')) dropdown.options.Add(new TMP_Dropdown.OptionData(option));
        return dropdown;
    }

    static Slider Slider(string name, Transform parent, float min, float max, float value)
    {
        var slider = Obj(name, parent).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        // The value goes last because the setter clamps to the bounds in force. Setting 1000
        // before maxValue = 2000 would clamp to the default maximum of 1 and stay 1.
        slider.value = value;
        return slider;
    }

    /// <summary>The HUD canvas with the fade image that loadIn plays.</summary>
    static GameObject Hud(out GameObject fadeImg)
    {
        var hud = Obj("hud");
        hud.AddComponent<Canvas>();
        fadeImg = Obj("fadeImg", hud.transform);
        // Black with alpha 0, so the fade image starts fully transparent.
        fadeImg.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        fadeImg.AddComponent<Animator>();
        hud.AddComponent<loadIn>().fadeImgR = fadeImg;
        return hud;
    }

    /// <summary>The parts every game scene shares: player, camera, weapons, car and HUD.</summary>
    sealed class Player
    {
        public GameObject player, playerCam, driverCam, car, hud, fadeImg, volume;
        public TextMeshProUGUI money, clock;
        public rayCast rc;
        public health health;
        public drunkController drunk;
        /// <summary>
        /// One material is shared by runAsImage on the player camera and by the drunkController
        /// that Drunk adds, so both act on the same instance.
        /// </summary>
        public Material drunkMat = new Material { name = "drunk" };
        public menuControls menus;
    }

    static Player BuildPlayer(timeManager tm)
    {
        var p = new Player();
        Ground();
        // Hud fills p.fadeImg through out; it is later handed to the portal's enter.
        p.hud = Hud(out p.fadeImg);
        // The money label. Each game scene adds its own money component to it after BuildPlayer
        // returns.
        p.money = Label("Rahamäärä", p.hud.transform);
        p.clock = Label("aika", p.hud.transform);
        var dialogue = Label("dialogue", p.hud.transform).gameObject.AddComponent<dialogueManager>();
        // The dialogue text object is the dialogueManager's own object.
        dialogue.dTxtObj = dialogue.gameObject;
        var hurt = Obj("hurtImg", p.hud.transform);
        hurt.AddComponent<Image>();
        hurt.AddComponent<Animator>();
        var crosshair = Obj("crosshair", p.hud.transform).AddComponent<Image>();
        var attackCrosshair = Obj("attackCrosshair", p.hud.transform).AddComponent<Image>();
        p.volume = Obj("drunkVolume");
        p.volume.AddComponent<Volume>();

        // At y = 1 with a 1 by 2 by 1 box, the player spans y 0 to 2 and stands on the ground's
        // top. groundCheck, at local -1, is at the feet (world y 0) and is tested within 0.4.
        p.player = Obj("player", null, 0f, 1f, 0f);
        p.player.tag = "player";
        p.player.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        var body = p.player.AddComponent<Rigidbody>();
        var move = p.player.AddComponent<playerRigidMove>();
        move.rigid = body;
        move.speed = 2.2f;
        move.jumpHeight = 250f;
        move.SpeedMultipl = 1f;
        move.groundMask = 1 << groundLayer;
        move.groundCheck = Obj("groundCheck", p.player.transform, 0f, -1f, 0f).transform;
        move.groundDistance = 0.4f;
        p.health = p.player.AddComponent<health>();
        p.player.AddComponent<spawnScript>();
        // The camera chain runs player, then campivot 0.8 up with its Animator, then "Camera" with
        // headbob, then playerCam, so the eye starts at world y 1.8.
        var pivot = Obj("campivot", p.player.transform, 0f, 0.8f, 0f);
        pivot.AddComponent<Animator>();
        var bob = Obj("Camera", pivot.transform).AddComponent<headbob>();
        // strength and timeMult are private serialized fields, hence Set; rotMult is public.
        Set(bob, "strength", 0.05f);
        Set(bob, "timeMult", 1f);
        bob.rotMult = 10f;
        p.playerCam = Obj("playerCam", bob.transform);
        p.playerCam.tag = "MainCamera";
        p.playerCam.AddComponent<Camera>();
        // The player camera carries a Light that starts switched off.
        p.playerCam.AddComponent<Light>().enabled = false;
        p.playerCam.AddComponent<mouseLook>().playerBody = p.player.transform;
        p.playerCam.AddComponent<runAsImage>().material = p.drunkMat;
        move.playerCam = p.playerCam;
        var overlayCam = Obj("overlayCam", p.playerCam.transform);
        overlayCam.AddComponent<Camera>();
        overlayCam.AddComponent<bobWeapons>();
        // The fist and the shotgun share one spot in front of the overlay camera. The shotgun
        // starts inactive, so only the fist shows.
        var fist = Obj("nyrkki", overlayCam.transform, 0.3f, -0.3f, 0.5f);
        var shotgun = Obj("haulikko", overlayCam.transform, 0.3f, -0.3f, 0.5f);
        shotgun.SetActive(false);

        // The car body is tagged "ladaKaara", centred at y 1 with a 2 by 2 by 4 box, 4.5 m behind
        // the player, with a mass of 1000.
        p.car = Solid("sport_car_1_body", 0f, 1f, -4.5f, 2f, 2f, 4f, "ladaKaara");
        p.car.AddComponent<Rigidbody>().mass = 1000f;
        var carController = p.car.AddComponent<PrometeoCarController>();
        var driverPivot = Obj("driverPivot", p.car.transform, 0f, 1.5f, 0f);
        // The driver camera sits 1 up and 5.75 back from the car's pivot and starts inactive.
        p.driverCam = Obj("driverCam", driverPivot.transform, 0f, 1f, -5.75f);
        p.driverCam.AddComponent<Camera>();
        p.driverCam.AddComponent<LookAtConstraint>();
        p.driverCam.SetActive(false);

        // rayCast goes on the player camera. Its private fields come through Set, and its mask of
        // 512 covers only the chicken layer.
        p.rc = p.playerCam.AddComponent<rayCast>();
        Set(p.rc, "crosshair", crosshair);
        Set(p.rc, "attackCrosshair", attackCrosshair);
        Set(p.rc, "rahaMäärä", p.money.gameObject);
        Set(p.rc, "dialogue", dialogue);
        p.rc.mask = 1 << chickenLayer;
        p.rc.player = p.player;
        p.rc.punchHand = fist.transform;
        p.rc.attackAnimator = fist.AddComponent<Animator>();
        p.rc.nyrkki = fist;
        p.rc.haulikko = shotgun;
        p.rc.ladaPivot = p.car;
        p.rc.driverCam = p.driverCam;
        p.rc.overlayCam = overlayCam;

        // The third-person look turns driverPivot and holds references back to the player, the
        // car, rayCast, the first-person camera and the car controller.
        var look3rd = p.driverCam.AddComponent<mouseLook3rdPerson>();
        look3rd.playerBody = driverPivot.transform;
        look3rd.player = p.player;
        look3rd.ladaPivot = p.car;
        look3rd.rayCast_ = p.rc;
        look3rd.playercam = p.playerCam;
        look3rd.carController0 = carController;
        look3rd.overlayCam = overlayCam.transform;
        look3rd.speed_ = 0.1f;

        // Health is passed so that the stats canvas gets its statsManager.
        p.menus = Menus(p.playerCam, tm, p.health);

        // Two bottles, each tagged with its strength and placed 1.8 up near the player's start.
        Drink("150%", 2f, 0f);
        Drink("5.5%", 1.7f, -1.7f);
        // A 2 by 3 by 2 trigger centred at (6, 1.5, 6), covering y 0 to 3. enter gets the HUD fade
        // image and a clip, with an AudioSource on the same object.
        var portal = Obj("portal", null, 6f, 1.5f, 6f);
        var portalBox = portal.AddComponent<BoxCollider>();
        portalBox.size = new Vector3(2f, 3f, 2f);
        portalBox.isTrigger = true;
        portal.AddComponent<AudioSource>();
        var gate = portal.AddComponent<enter>();
        gate.fadeImg = p.fadeImg;
        gate.portalSound = Clip("portalSound");
        return p;
    }

    /// <summary>A bottle; a second copy is named "drink TAG (1)", as Unity names a duplicate.</summary>
    static void Drink(string tag, float x, float z, int copy = 0) =>
        Solid("drink " + tag + (copy > 0 ? " (" + copy + ")" : ""), x, 1.8f, z, 0.3f, 0.3f, 0.3f, tag);

    static drunkController Drunk(GameObject on, Player p, float drunkLevel)
    {
        // Wires the controller to the shared material, the volume, both cameras and rayCast. It is
        // stored in p.drunk and also given to rayCast's private dController and to the
        // third-person look, so all three use one controller. It must follow BuildPlayer, since it
        // reads the driver camera's mouseLook3rdPerson.
        var dc = on.AddComponent<drunkController>();
        dc.mat = p.drunkMat;
        dc.drunkVolume = p.volume;
        dc.player = p.player;
        dc.playerCam = p.playerCam;
        dc.drivercam3rdPerson = p.driverCam;
        dc.rc = p.rc;
        dc.speed_ = 0.1f;
        dc.drunkLevel = drunkLevel;
        p.drunk = dc;
        Set(p.rc, "dController", dc);
        p.driverCam.GetComponent<mouseLook3rdPerson>().dC = dc;
        return dc;
    }

    static birdEngine Birds(timeManager tm)
    {
        // The bird audio object. tm is null in the underworld.
        var birds = Obj("birds");
        birds.AddComponent<AudioSource>();
        var engine = birds.AddComponent<birdEngine>();
        engine.tm = tm;
        engine.birdClip1 = Clip("birdClip1");
        engine.birdClip2 = Clip("birdClip2");
        engine.birdClip3 = Clip("birdClip3");
        engine.hellClip2 = Clip("hellClip2");
        engine.hellClip4 = Clip("hellClip4");
        engine.hellClip5 = Clip("hellClip5");
        engine.hellClip6 = Clip("hellClip6");
        return engine;
    }

    /// <summary>loadSave goes on "essential" after the components it restores into, as a script execution order would.</summary>
    static loadSave Essential(GameObject essential, Player p, timeManager tm)
    {
        // ls.mM finds a moneyManager only if the scene added one to the money label before this
        // point; roadSide does so right after BuildPlayer. ls.dC is whatever Drunk stored.
        var ls = essential.AddComponent<loadSave>();
        ls.mM = p.money.GetComponent<moneyManager>();
        ls.dC = p.drunk;
        ls.tM = tm;
        ls.sM = p.menus.statsCanvas.GetComponentInParent<statsManager>();
        ls.healthScript = p.health;
        ls.player = p.player;
        ls.carMain = p.car;
        ls.mC = p.menus;
        // Back references let the menus and the clock reach the same loadSave. In the underworld
        // tm is null, so only the menus get it.
        p.menus.loadSave = ls;
        if (tm != null) tm.loadSave = ls;
        ls.saveName = new saveName();
        return ls;
    }

    static void PauseMenus(menuControls mc, out GameObject menu, out GameObject settings, out GameObject display, out GameObject canvas, out GameObject stats)
    {
        menu = mc.menu;
        settings = mc.settingsMenu;
        display = mc.displayMenu;
        // The menus' shared parent, "menuCanvas".
        canvas = mc.menu.transform.parent.gameObject;
        stats = mc.statsCanvas;
    }

    static void MainMenu()
    {
        // A 100 by 100 floor left on the default layer.
        Solid("floor", 0f, -0.5f, 0f, 100f, 1f, 100f);
        var cam = Obj("menuCam", null, 0f, 1f, -5f);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<menuMove>();
        // The start text is a tagged box whose Rigidbody has gravity off, so it does not fall.
        var text = Solid("startText", 0f, 1f, 0f, 3f, 1f, 0.2f, "Aloita3D");
        text.AddComponent<Rigidbody>().useGravity = false;
        var ui = Obj("menuUI");
        // The UI canvas starts disabled, with enableCanvas on the same object. While it is
        // disabled, the host lists none of the labels under it.
        ui.AddComponent<Canvas>().enabled = false;
        ui.AddComponent<enableCanvas>();
        var saveCanvas = Obj("saveCanvas", ui.transform);
        var fadeImg = Obj("fadeImg", ui.transform);
        fadeImg.AddComponent<Image>();
        fadeImg.AddComponent<Animator>();
        ui.AddComponent<loadIn>().fadeImgR = fadeImg;
        var spawner = Obj("menuSpawner").AddComponent<menuSpawner>();
        // Templates for menuSpawner, each with a box collider and a Rigidbody from Prop.
        spawner.spawnable = Prop("menuCube");
        spawner.spawnable0 = Prop("menuBall");
        // No time manager and no health, so the main menu has no statsManager.
        var mc = Menus(cam, null);

        var buttons = cam.AddComponent<rayCastButtons>();
        buttons.textMat = new Material { name = "startText" };
        buttons.textStart = text;
        buttons.fadeImg = fadeImg;
        buttons.saveLoadCanvas = saveCanvas;
        // This loadSave gets only the menus, the buttons and the four save labels; there are no
        // player parts in this scene.
        var ls = Obj("essential").AddComponent<loadSave>();
        ls.mC = mc;
        ls.rcb = buttons;
        ls.saveName = new saveName();
        mc.loadSave = ls;
        buttons.loadSave = ls;
        ls.saveText0 = Label("save1", saveCanvas.transform);
        ls.saveText1 = Label("save2", saveCanvas.transform);
        ls.saveText2 = Label("save3", saveCanvas.transform);
        ls.saveText3 = Label("save4", saveCanvas.transform);
        // The save canvas becomes inactive once its four labels exist.
        saveCanvas.SetActive(false);
    }

    static GameObject Prop(string name)
    {
        var prefab = GameObject.CreatePrefab(name);
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<Rigidbody>();
        return prefab;
    }

    static void RoadSide()
    {
        var sun = Obj("mainLight", null, 0f, 10f, 0f);
        sun.AddComponent<Light>();
        // The timeManager goes on the light object, and aika is the HUD clock label.
        var tm = sun.AddComponent<timeManager>();
        var p = BuildPlayer(tm);
        p.money.gameObject.AddComponent<moneyManager>();
        tm.aika = p.clock;
        tm.skybox = new Material { name = "skybox" };
        // The light's sine repeats every divider / speedMult seconds when divider is 2π² / 1.25, the
        // same 600 s day as the clock; the offset puts its peak at the clock's noon.
        float divider = 2f * Mathf.PI * Mathf.PI / 1.25f;
        Set(tm, "divider", divider);
        // divider is about 15.79 and speedMult about 0.0263, so divider / speedMult = 600.
        Set(tm, "speedMult", divider / 600f);
        tm.dayNightOffset = -150f;
        tm.lightMult = 1f;
        // The pause menus are copied into the timeManager's fields; menuCanvas is the menus'
        // parent canvas.
        PauseMenus(p.menus, out tm.menu, out tm.settingsMenu, out tm.displaySettingsMenu, out tm.menuCanvas, out tm.statsCanvas);
        var essential = Obj("essential");
        // In roadSide the drunkController lives on "essential" and starts at level 0.
        var dc = Drunk(essential, p, 0f);
        // The "humalatila" label gets känninMäärä, which reads the controller and writes to the
        // label's own text.
        var meter = Label("humalatila", p.hud.transform).gameObject.AddComponent<känninMäärä>();
        meter.txt = meter.GetComponent<TextMeshProUGUI>();
        meter.dC = dc;

        // A note tagged "100€", placed 1.8 up like the bottles.
        Solid("100€ note", -2f, 1.8f, 0f, 0.3f, 0.3f, 0.3f, "100€");
        // Second bottles, ahead-left and behind-left, so that buying runs the money out.
        Drink("150%", -1.7f, 1.7f, 1);
        Drink("5.5%", -1.7f, -1.7f, 1);
        // A chicken 30 m ahead of the player's start.
        AddChicken(Obj("chicken", null, 0f, 1f, 30f));
        var npcs = Obj("npcs").AddComponent<npcController>();
        // Two NPCs in npcController's list, each with its own npcWander.
        npcs.npcs.Add(Obj("npc1", null, -10f, 1f, 10f));
        npcs.npcs.Add(Obj("npc2", null, -12f, 1f, 12f));
        foreach (var npc in npcs.npcs) npc.AddComponent<npcWander>();

        Birds(tm);
        var randomAudio = Obj("randomAudio", null, 20f, 2f, 20f);
        randomAudio.AddComponent<AudioSource>().clip = Clip("randomClip");
        randomAudio.AddComponent<setAudioRandom>();
        // A prop 60 m behind the start with a Renderer, which isOccluded checks against the player
        // camera.
        var hidden = Obj("hiddenProp", null, 0f, 1f, -60f);
        hidden.AddComponent<Renderer>();
        var occluder = Obj("occluder").AddComponent<isOccluded>();
        occluder.occluadableObject = hidden;
        occluder.playerCam = p.playerCam;
        // Footsteps.CameraFollow is a different type from the CameraFollow below. Its private
        // target is set through Set to the player, while the other one follows the car.
        var follower = Obj("footstepsFollower", null, 0f, 5f, -10f).AddComponent<Footsteps.CameraFollow>();
        Set(follower, "target", p.player.transform);
        var carCam = Obj("carCam", null, 0f, 4f, -12f);
        carCam.AddComponent<Camera>();
        carCam.AddComponent<CameraFollow>().carTransform = p.car.transform;

        // Essential comes after everything it reads, including the drunkController on the same
        // "essential" object; the custom data objects are attached afterwards.
        var ls = Essential(essential, p, tm);
        ls.customData = new customData();
        ls.customData0 = new customData0();
        ls.customData1 = new customData1();
        ls.customData2 = new customData2();
        // loadOnStart is added last, after the save component exists.
        Obj("loadOnStart").AddComponent<loadOnStart>();
    }

    static void AddChicken(GameObject chicken)
    {
        // Tag and layer 9 put the chicken under rayCast's mask of 512.
        chicken.tag = "chicken";
        chicken.layer = chickenLayer;
        var box = chicken.AddComponent<BoxCollider>();
        // Centred 0.5 up, the 2 m high box spans local y -0.5 to 1.5.
        box.center = new Vector3(0f, 0.5f, 0f);
        box.size = new Vector3(0.8f, 2f, 0.8f);
        var reach = chicken.AddComponent<SphereCollider>();
        // A trigger sphere of radius 1 around the chicken's origin.
        reach.isTrigger = true;
        reach.radius = 1f;
        // Kinematic, so physics does not push it; its NavMeshAgent moves it at 2 per second.
        chicken.AddComponent<Rigidbody>().isKinematic = true;
        chicken.AddComponent<NavMeshAgent>().speed = 2f;
        chicken.AddComponent<Animator>();
        chicken.AddComponent<chasePlayer>();
    }

    static void Underworld()
    {
        var sun = Obj("mainLight", null, 0f, 10f, 0f);
        sun.AddComponent<Light>();
        // The underworld uses timeManagerUnderWorld in place of timeManager. BuildPlayer gets
        // null, so the menus and Essential get no time manager.
        var clock = sun.AddComponent<timeManagerUnderWorld>();
        var p = BuildPlayer(null);
        // The underworld's own money component goes on the money label.
        p.money.gameObject.AddComponent<moneyManagerUnderworld>();
        clock.aika = p.clock;
        PauseMenus(p.menus, out clock.menu, out clock.settingsMenu, out clock.displaySettingsMenu, out clock.menuCanvas, out clock.statsCanvas);
        // The player arrives drunk: the underworld's drunk level starts at 100 %.
        Drunk(p.player, p, 0.5f);
        // The "pisteet" HUD label carries pisteetManageri.
        Label("pisteet", p.hud.transform).gameObject.AddComponent<pisteetManageri>();
        Birds(null);
        // A chicken template built with the same parts as roadSide's chicken, handed to spawn.
        var chicken = GameObject.CreatePrefab("chicken");
        AddChicken(chicken);
        var spawner = Obj("chickenSpawner").AddComponent<spawn>();
        spawner.spawnableChicken = chicken;
        Obj("spawnManager").AddComponent<spawnManager>();
        // Essential with a null time manager, so only the menus get the loadSave back reference.
        Essential(Obj("essential"), p, null);
    }
}
