// The host's part: the two scenes as the engine would load them, each object named as the game's
// code looks it up and each component with the fields the Inspector would set, and the prefabs
// the project's Resources would hold. Engine scenes are not files here: each is a builder.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds both playable scenes and the prefabs in code. Every object goes through Make, so its
/// name, parent, local placement, scale and component order are set in one place. The names matter
/// beyond this class: Host finds objects with GameObject.Find or by type, and later steps here look
/// up earlier objects by name.
/// </summary>
public static class Scenes
{
    /// <summary>The player's eye at the start of the apartment; the objects stand around it.</summary>
    public static readonly Vector3 Eye = new Vector3(0, 1.65f, 0);

    /// <summary>
    /// Created once when the class initializes and never replaced. Every menu activator and every
    /// fast access button points at these same two clip instances.
    /// </summary>
    private static readonly AudioClip hover = Clip("menu-hover"), activate = Clip("menu-activate");

    /// <summary>Registers scene 0 "boot", scene 1 "apartment" and the prefabs.</summary>
    public static void Register()
    {
        // Registration order gives the build index: boot is 0, which Host.Start loads. The
        // apartment is 1, which APIGateway.UnityStartNextScene reaches from boot as 0 + 1.
        SceneManager.Register("boot", BuildBoot);
        SceneManager.Register("apartment", BuildApartment);
        // The two menu prefabs differ only in where the activator sits: 0.2 m right and 0.03 m up
        // for MenuPanel, 0.25 m right and 0.2 m up for MenuPane. The lambda builds the children on
        // the object it is given.
        Resources.RegisterPrefab("MenuPanel", go => MenuPanel(go, new Vector3(0.2f, 0.03f, 0)));
        Resources.RegisterPrefab("MenuPane", go => MenuPanel(go, new Vector3(0.25f, 0.2f, 0)));
        Resources.RegisterPrefab("MenuBipAudio", go => go.AddComponent<AudioSource>().clip = Clip("bip"));
        // A 0.4 s clip stored under the name "360", so anything loading that name from Resources
        // gets it.
        AnimationClip spin = new AnimationClip();
        spin.length = 0.4f;
        Resources.Register("360", spin);
    }

    /// <summary>
    /// Host.Find recognises a menu entry by a TextMesh named "Text-title" and then takes the
    /// sibling "Activator" through the title's parent. Host.Show lists every "Text-title" as a menu
    /// entry and leaves out "Text-description". These names and the shared parent must therefore
    /// stay as built here.
    /// </summary>
    private static void MenuPanel(GameObject go, Vector3 activator)
    {
        Make("Text-title", go.transform, new Vector3(0, 0.02f, 0), Vector3.one, typeof(TextMesh), typeof(MeshRenderer));
        Make("Text-description", go.transform, new Vector3(0, -0.02f, 0), Vector3.one, typeof(TextMesh), typeof(MeshRenderer));
        // Box gives the activator a 4 cm uniform scale, a MeshRenderer and a Collider; the trigger
        // then gets the shared hover and activate clips.
        WEMenuTrigger t = Box("Activator", go.transform, activator, 0.04f).AddComponent<WEMenuTrigger>();
        t.hover = hover;
        t.activate = activate;
        // The three cubes are placed relative to the activator: the active cube 5 cm to its right,
        // the two stare cubes 3 cm to either side. The stare cubes start with their renderers off.
        Make("Cube-active", go.transform, activator + new Vector3(0.05f, 0, 0), Vector3.one * 0.02f, typeof(MeshRenderer));
        Make("Cube-stare1", go.transform, activator + new Vector3(-0.03f, 0, 0), Vector3.one * 0.01f, typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
        Make("Cube-stare2", go.transform, activator + new Vector3(0.03f, 0, 0), Vector3.one * 0.01f, typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// The buttons are wired only after all five objects exist, because each listener is found with
    /// GameObject.Find. A lookup before its Make would return null. Host.Click reaches these
    /// buttons by the same names.
    /// </summary>
    private static void BuildBoot()
    {
        Make("SceneBoot", null, Vector3.zero, Vector3.one, typeof(SceneBoot));
        Make("HeaderText2", null, Vector3.zero, Vector3.one, typeof(Text), typeof(UITextControl)).GetComponent<Text>().text = "Choose your viewing mode";
        Make("TextVersion", null, Vector3.zero, Vector3.one, typeof(Text), typeof(TextVersion), typeof(Button));
        Make("Button3D", null, Vector3.zero, Vector3.one, typeof(Button));
        Make("ButtonSBS", null, Vector3.zero, Vector3.one, typeof(Button));
        SceneBoot boot = GameObject.Find("SceneBoot").GetComponent<SceneBoot>();
        GameObject.Find("Button3D").GetComponent<Button>().onClick.AddListener(boot.basic3d);
        GameObject.Find("ButtonSBS").GetComponent<Button>().onClick.AddListener(boot.sbs);
        GameObject.Find("TextVersion").GetComponent<Button>().onClick.AddListener(GameObject.Find("TextVersion").GetComponent<TextVersion>().OnClick);
        Music();
        Make("GameSettings", null, Vector3.zero, Vector3.one, typeof(GameSettings));
    }

    /// <summary>
    /// Shared by both builders, so each scene gets its own object named "Music" with an
    /// AudioSource, a MusicControl and the "theme" clip.
    /// </summary>
    private static void Music()
    {
        // GameSettings starts or pauses it by the setting, so it does not play on awake.
        AudioSource music = Make("Music", null, Vector3.zero, Vector3.one, typeof(AudioSource), typeof(MusicControl)).GetComponent<AudioSource>();
        music.clip = Clip("theme");
        music.playOnAwake = false;
    }

    /// <summary>
    /// Later steps depend on earlier ones by name. Near finds its marker with GameObject.Find, so
    /// each Seat must come before the Near calls that use its marker. The lift's teleport reads
    /// "marker-floor", so that marker must be made before the lift actions.
    /// </summary>
    private static void BuildApartment()
    {
        // Settings first: its Awake loads the prefs, the dialogs and the logic the others use.
        Make("GameSettings", null, Vector3.zero, Vector3.one, typeof(GameSettings));
        Music();

        // The player: a rig that teleports move, the tagged player and its camera.
        GameObject rig = Make("PlayerRig", null, Vector3.zero, Vector3.one);
        // The player stands 0.8 m up in the rig and the camera 0.85 m above the player. That gives
        // 0.8 + 0.85 = 1.65 m, the height of Eye, around which the room is laid out.
        GameObject player = Make("Player", rig.transform, new Vector3(0, 0.8f, 0), Vector3.one, typeof(CharacterMotor), typeof(WEFPSController));
        player.tag = "Player";
        // Host.Look uses CameraGaze.instance() for this camera and takes cam.parent.parent, here
        // PlayerRig, as the turning frame. The chain rig, then player, then camera must stay as it
        // is.
        GameObject cam = Make("Camera", player.transform, new Vector3(0, 0.85f, 0), Vector3.one, typeof(Camera), typeof(CameraGaze), typeof(Props));
        // Met by a level gaze wherever the player faces; a still, tilted head there walks.
        // It is the walking control itself, so taking control does not stop a run (stoprush off).
        Make("GazeBridge", player.transform, new Vector3(0, 0.85f, 1.2f), new Vector3(2f, 0.2f, 0.05f), typeof(Collider), typeof(IODefaultGazeBridgeAA)).GetComponent<IODefaultGazeBridgeAA>().stoprush = false;

        // The head: UnityControl turns with keys and touch, CardboardControl under it with the headset.
        GameObject head = Make("HeadRig", null, Vector3.zero, Vector3.one, typeof(UnityControl));
        // Host.Look takes the first CardboardControl in the scene, and this builder makes only
        // this one. It also reads the rotation of that object's parent, HeadRig, so Head must stay
        // under it.
        Make("Head", head.transform, Vector3.zero, Vector3.one, typeof(CardboardControl));
        Make("Controller", null, Vector3.zero, Vector3.one, typeof(AxisProcessor), typeof(Controller), typeof(IODefaultAA));

        // What hangs in front of the camera: HUD, dialog box, fader, the cube's gaze source, tutorial.
        Transform c = cam.transform;
        // All four HUD labels share one point 1 m in front of the camera. Label gives each one a
        // TextMesh, a MeshRenderer and a TextControl.
        foreach (string hud in new[] { "hud-left", "hud-right", "hud-top", "hud-bt" })
            Label(hud, c, new Vector3(0, 0, 1), typeof(TextControl));
        Make("hud-bg", c, new Vector3(0, 0, 1.01f), Vector3.one, typeof(MeshRenderer));
        Make("CharSprite", c, new Vector3(-0.3f, -0.3f, 1), Vector3.one, typeof(SpriteRenderer));
        Make("CharSpriteSelf", c, new Vector3(0.3f, -0.3f, 1), Vector3.one, typeof(SpriteRenderer));
        Label("TextZone", c, new Vector3(0, -0.3f, 1), typeof(TextControlTimed));
        Make("DialogBG", c, new Vector3(0, -0.3f, 1.01f), Vector3.one, typeof(MeshRenderer));
        // At 0.3 m the fader is nearer to the camera than anything else hung on it: the gaze
        // source is at 0.6 m and the HUD at 1 m. It therefore covers all of them.
        GameObject fader = Make("Fader", c, new Vector3(0, 0, 0.3f), Vector3.one, typeof(MeshRenderer), typeof(FaderControl));
        fader.GetComponent<Renderer>().material = new Material(Shader.Find("Unlit/Transparent"));
        // The fader starts fully transparent, so nothing is hidden until FaderControl changes its
        // colour.
        fader.GetComponent<Renderer>().material.color = Color.clear;
        Make("ICubeGazeSrc", c, new Vector3(0, 0, 0.6f), Vector3.one * 0.02f, typeof(MeshRenderer), typeof(ICubeGazeSrc));
        // Host.Show prints enabled SpriteRenderers with their sprite names, so these two appear as
        // [tutorial-tilt] and [tutorial-arrow] while shown.
        GameObject tutorial = Make("Tutorial", null, Vector3.zero, Vector3.one, typeof(Tutorial));
        Make("TutorialSprite", tutorial.transform, new Vector3(0, 0.2f, 1), Vector3.one, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("tutorial-tilt");
        Make("TutorialSpriteB", tutorial.transform, new Vector3(0, 0.3f, 1), Vector3.one, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("tutorial-arrow");

        // The game's managers.
        Make("Control", null, Vector3.zero, Vector3.one, typeof(Control));
        Make("World", null, Vector3.zero, Vector3.one, typeof(WorldControl));
        Make("Dialog", null, Vector3.zero, Vector3.one, typeof(DialogControl));
        GameObject apm = Make("AugmentedPlayer", null, Vector3.zero, Vector3.one, typeof(AugmentedPlayerManager));
        // The timer's four segments rt0 to rt3 stack 1 cm apart, so rt3 is 3 cm up. All four start
        // inactive. GameObject.Find does not return inactive objects, so they can only be reached
        // through the timer's transform.
        GameObject cuberoot = Make("ICubeRoot", apm.transform, Vector3.zero, Vector3.one);
        Make("ICube", cuberoot.transform, Vector3.zero, Vector3.one * 0.05f, typeof(MeshRenderer));
        Label("ICubeText", cuberoot.transform, new Vector3(0, 0.05f, 0), typeof(TextControl));
        GameObject timer = Make("timer-right", cuberoot.transform, new Vector3(0.05f, 0, 0), Vector3.one);
        for (int i = 0; i < 4; i++)
            Make("rt" + i, timer.transform, new Vector3(0, 0.01f * i, 0), Vector3.one * 0.01f, typeof(MeshRenderer)).SetActive(false);

        // The fast access bar below the camera: its button 62 degrees down, the others 29.
        GameObject fab = Make("FastAccess", null, Vector3.zero, Vector3.one, typeof(FastAccessBarControl));
        GameObject bar = Make("fast-access-bar", fab.transform, Vector3.zero, Vector3.one, typeof(Animator));
        // Positions are local to the bar. The menu button's angle below level is atan(0.8 / 0.42),
        // about 62 degrees. The row's is atan(0.3 / 0.55), about 29 degrees. The seven row buttons
        // are 7 cm apart, from -0.21 to 0.21, centred on fab-menu.
        Fab<IOFAB>("MenuButton", bar.transform, new Vector3(0, -0.8f, 0.42f));
        Fab<IOFABL>("fab-left", bar.transform, new Vector3(-0.21f, -0.3f, 0.55f));
        Fab<IOFABRecenter>("fab-recenter", bar.transform, new Vector3(-0.14f, -0.3f, 0.55f));
        Fab<IOFABWalk>("fab-walk", bar.transform, new Vector3(-0.07f, -0.3f, 0.55f));
        Fab<IOFABMenu>("fab-menu", bar.transform, new Vector3(0, -0.3f, 0.55f));
        Fab<IOFABRun>("fab-run", bar.transform, new Vector3(0.07f, -0.3f, 0.55f));
        Fab<IOFABInventory>("fab-inventory", bar.transform, new Vector3(0.14f, -0.3f, 0.55f));
        Fab<IOFABR>("fab-right", bar.transform, new Vector3(0.21f, -0.3f, 0.55f));

        // The room: objects on two rings around the eye, looked at 12 degrees up or down.
        Io<IOBookEden>("books-eden", 45, -12);
        Io<IOBookMisc>("books-misc", 60, -12);
        Io<IOBookRyan>("books-ryan", 75, -12);
        Io<IOBookOffice>("book", 90, -12);
        Io<IOPosterWE>("poster", 105, -12);
        Io<IOPaint>("paint", 120, -12);
        Io<IOWall>("wall", 135, -12);
        Io<IODoor>("door-quit", 165, -12);
        Io<IODebug>("debug-trigger", 180, -12);
        Io<IOEden>("eden", 255, -12);
        Io<IOChairA>("chair", 45, 12);
        Io<IODesk>("desk", 60, 12);
        Io<IOSofa>("sofa", 75, 12);
        Io<IOFruits>("fruits", 90, 12);
        Io<IOPlants>("plants", 105, 12);
        // The lamp stands ahead, where the tutorial's walk and run end.
        GameObject lamp = Box("lamp", null, new Vector3(0.9f, 1.3f, 2.8f), 0.25f);
        lamp.AddComponent<IOLightGen>();
        Make("lamplight", lamp.transform, Vector3.zero, Vector3.one, typeof(Light));
        Make("lampabj", lamp.transform, Vector3.zero, Vector3.one, typeof(MeshRenderer));
        // Two thin collider walls, 0.1 m thick, 2 m high and 6 m long, stand at x = 3 and x = -3.
        Make("TW0", null, new Vector3(3, 1, 0), new Vector3(0.1f, 2, 6), typeof(Collider));
        Make("TW1", null, new Vector3(-3, 1, 0), new Vector3(0.1f, 2, 6), typeof(Collider));
        // Placed in the upper ring's gap between the wall at 135 degrees and door-quit at 165
        // degrees.
        Label("clock-digits", null, Around(150, -12, 1.5f), typeof(TextControl));

        // The nearer hit wins: the void stands in front of the globe's right side.
        IOCustom globe = Io<IOCustom>("globe", 300, -30, 2f, 0.5f).GetComponent<IOCustom>();
        globe._displayname = "Globe";
        globe.toptext = "Ares and New Gaia";
        Io<IOVoid>("void", 306, -30, 1.2f, 0.16f);

        // Seats: each marker has what can be looked at from it, and a get-up point.
        Seat("marker-sofa", new Vector3(5, 1.3f, 0), "getup-sofa", 90);
        // Near measures from the marker, not from Eye. Marker-sofa at (5, 1.3, 0) with yaw 90,
        // pitch -12 and 1.5 m puts the window near (6.47, 1.61, 0).
        Near<IONGaia>("window-gaia", "marker-sofa", 90, -12, 1.5f).indexed = true;
        Near<IOSpaceElev>("space-elevator", "marker-sofa", 110, -12, 1.5f).indexed = true;
        Seat("marker-desk", new Vector3(-5, 1.3f, 0), "getup-desk", -90);
        // Pitch 12 puts the cube 1 m from the desk marker and below its level.
        CyberCube cube = Near<CyberCube>("cyber-cube", "marker-desk", -90, 12, 1f);
        cube.indexed = true;
        GameObject sphere = Make("SphereCPU", cube.transform, Vector3.zero, Vector3.one, typeof(Animator), typeof(CyberCubeControl));
        // Two handlers are attached to the same CUBEON event, differing only in the flag.
        sphere.GetComponent<Animator>().AddEvent("CUBEON", true, "sendInitMessage");
        sphere.GetComponent<Animator>().AddEvent("CUBEON", false, "startup");
        Label("CyberCubeTextZone", sphere.transform, new Vector3(0, 0.3f, 0), typeof(TextControlTimed));
        Label("CyberCubeASCIILogo", sphere.transform, new Vector3(0, 0.6f, 0), typeof(TextControlTimed));
        Seat("marker-chair0", new Vector3(0, 1.3f, -5), "getup-chair0", 180);
        Make("marker-floor", null, new Vector3(0, 0.8f, 4), Vector3.one);

        // The hidden bed scene: Eden's body and the sheets.
        GameObject hips = Make("Hips", null, Around(255, 30, 1.5f), Vector3.one, typeof(Animation), typeof(Eden));
        AddClip(hips.GetComponent<Animation>(), "eden", 3f);
        AddClip(hips.GetComponent<Animation>(), "edentalk", 1f);
        // Each sheet gets its own Material instance; the flat one starts with its renderer off.
        Make("sheets", null, Around(240, 30, 1.5f), Vector3.one, typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Custom/Sheets"));
        GameObject flat = Make("sheets-flat", null, Around(240, 30, 1.5f), Vector3.one, typeof(MeshRenderer));
        flat.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Custom/Sheets"));
        flat.GetComponent<Renderer>().enabled = false;

        // Interaction managers wired to the script actions.
        IMScripted bed = Io<IMScripted>("Bed", 240, -12).GetComponent<IMScripted>();
        bed.enableL = true;
        bed.lefthint = "Get up";
        bed.onstareleft = "%Bed-up";
        bed.enableR = true;
        bed.righthint = "Look";
        bed.onstareright = "@Bed";
        NPCInteractionManager rei = Io<NPCInteractionManager>("Rei", 225, -12).GetComponent<NPCInteractionManager>();
        rei.gameObject.AddComponent<Animator>();
        // The Animator is added before the NPCController on the same object, and the NPC's target
        // is its own transform.
        NPCController npc = rei.gameObject.AddComponent<NPCController>();
        npc.starep = new Vector3(0.01f, 0.01f, 1f);
        rei.CharacterName = "Rei";
        rei.target = rei.transform;

        GameObject door = Make("door", null, new Vector3(0, 1, 6), new Vector3(1, 2, 0.1f), typeof(MeshRenderer), typeof(CardboardAudioSource), typeof(SADoor));
        Make("door-light", door.transform, Vector3.zero, Vector3.one, typeof(Projector));
        SADoor sadoor = door.GetComponent<SADoor>();
        sadoor.opensound = Clip("door-open");
        sadoor.closesound = Clip("door-close");
        IMbuttoncommand button = Io<IMbuttoncommand>("door-button", 210, -12).GetComponent<IMbuttoncommand>();
        button.gameObject.AddComponent<CardboardAudioSource>();
        // SABridge hands the button's action to the door's SADoor, found here by reference rather
        // than by name.
        button.gameObject.AddComponent<SABridge>().target = sadoor;
        GameObject b = Make("button", button.transform, Vector3.zero, Vector3.one * 0.5f, typeof(MeshRenderer));
        // The button's renderer gets two separate Standard materials. Each Colored call also makes
        // a new material, so changing one never affects another.
        b.GetComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
        Make("button-light", button.transform, Vector3.zero, Vector3.one, typeof(Projector)).GetComponent<Projector>().material = Colored(new Color(0.2f, 0.2f, 1f));
        button.grantmat = Colored(Color.white);
        button.denymat = Colored(new Color(1f, 0.2f, 0.2f));
        button.sound = Clip("button-hover");
        button.grantsound = Clip("button-grant");
        button.denysound = Clip("button-deny");
        button.granted = true;

        GameObject lift = Make("lift", null, new Vector3(6, 0, 6), Vector3.one, typeof(CardboardAudioSource), typeof(SALift));
        lift.GetComponent<CardboardAudioSource>().clip = Clip("lift-hum");
        // All five script actions live on one object, so each GetComponent returns its single
        // instance. The chain runs the debug, vibrate and logic actions only. The teleport is
        // wired separately to the panel's right choice, and the SALogic waits 1 s.
        GameObject actions = Make("lift-actions", null, Vector3.zero, Vector3.one, typeof(SADebug), typeof(SAVibrate), typeof(SALogic), typeof(SAChain), typeof(SATeleport));
        actions.GetComponent<SADebug>().message = "lift called";
        actions.GetComponent<SAVibrate>().vibrate = true;
        actions.GetComponent<SALogic>().id = "@lift";
        actions.GetComponent<SALogic>().delay = 1f;
        actions.GetComponent<SAChain>().targets = new ScriptAction[] { actions.GetComponent<SADebug>(), actions.GetComponent<SAVibrate>(), actions.GetComponent<SALogic>() };
        actions.GetComponent<SATeleport>().span = GameObject.Find("marker-floor").transform;
        actions.GetComponent<SATeleport>().speed = 2f;
        IMGeneric panel = Io<IMGeneric>("lift-panel", 195, -12).GetComponent<IMGeneric>();
        // Staring at the panel goes to the SALift itself. Left calls the chain and right runs the
        // teleport.
        panel.onstare = lift.GetComponent<SALift>();
        panel.lefthint = "Call";
        panel.onstareleft = actions.GetComponent<SAChain>();
        panel.righthint = "Go down";
        panel.onstareright = actions.GetComponent<SATeleport>();

        // Ambient effects.
        Make("shiplight0", null, new Vector3(20, 30, 40), Vector3.one, typeof(Animation));
        AddClip(GameObject.Find("shiplight0").GetComponent<Animation>(), "lightmove", 5f);
        Make("shiplight1", null, new Vector3(-20, 30, 40), Vector3.one, typeof(Animation));
        AddClip(GameObject.Find("shiplight1").GetComponent<Animation>(), "lightmove2", 5f);
        Make("moonlight", null, new Vector3(0, 20, 0), Vector3.one, typeof(Light), typeof(MoonLightControl)).GetComponent<Light>().color = UTILS.HSVToRGB(0.368f, 0.8f, 0.4f);
        GameObject aurora = Make("aurora", null, new Vector3(0, 30, 0), Vector3.one, typeof(Projector));
        aurora.GetComponent<Projector>().material = Colored(Color.black);
        aurora.AddComponent<MoonProjControl>();
        GameObject tracks = Make("tracklights", null, new Vector3(30, 0, -50), Vector3.one);
        GameObject light = Make("tracklight", null, Vector3.zero, Vector3.one, typeof(MeshRenderer));
        light.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Unlit/TrackLight"));
        tracks.AddComponent<TrackLightsControl>().source = light.transform;

        // The on-screen controls, shown outside stereo mode.
        UIControls ui = Make("UI", null, Vector3.zero, Vector3.one, typeof(UIControls)).GetComponent<UIControls>();
        // Host.Drag finds "Overlay" and calls OnDrag on its parent's UIControls, so Overlay must
        // stay a direct child of UI. Host.Click reaches ButtonL and ButtonR by name.
        GameObject overlay = Make("Overlay", ui.transform, Vector3.zero, Vector3.one);
        Make("ButtonL", overlay.transform, Vector3.zero, Vector3.one, typeof(Button)).GetComponent<Button>().onClick.AddListener(ui.L);
        Make("ButtonR", overlay.transform, Vector3.zero, Vector3.one, typeof(Button)).GetComponent<Button>().onClick.AddListener(ui.R);

        // Helpers.
        Make("debug-this", null, Vector3.zero, Vector3.one, typeof(DebugThis));
        // The tracker camera follows the player camera through a direct reference.
        Make("tracker-camera", null, Vector3.zero, Vector3.one, typeof(Camera), typeof(Tracker)).GetComponent<Tracker>().target = cam.transform;
        GameObject samples = Make("samples", null, new Vector3(0, 5, 0), Vector3.one, typeof(MeshRenderer), typeof(samples));
        Make("samples-child", samples.transform, Vector3.zero, Vector3.one, typeof(MeshRenderer));
        Make("tests", null, Vector3.zero, Vector3.one, typeof(TESTS));
    }

    /// <summary>A point at that yaw and pitch (positive looks down) and distance from the eye.</summary>
    public static Vector3 Around(float yaw, float pitch, float distance)
    {
        // The result is in world space, measured from Eye rather than from the player's current
        // position. Yaw 0, pitch 0 and distance 1.5 give (0, 1.65, 1.5). A positive pitch lowers
        // the point and a negative one raises it.
        return Eye + Quaternion.Euler(pitch, yaw, 0) * Vector3.forward * distance;
    }

    /// <summary>
    /// SetParent with false keeps the given values as local ones; with a null parent the object
    /// sits at the scene root, so local is also world. Components are added in the listed order.
    /// With no types, the result is a bare transform, as the markers are.
    /// </summary>
    private static GameObject Make(string name, Transform parent, Vector3 local, Vector3 scale, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        go.transform.localScale = scale;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// A uniform cube of that size carrying a MeshRenderer and a Collider.
    /// </summary>
    private static GameObject Box(string name, Transform parent, Vector3 local, float size)
    {
        return Make(name, parent, local, Vector3.one * size, typeof(MeshRenderer), typeof(Collider));
    }

    /// <summary>
    /// The control type is added last, after the TextMesh and MeshRenderer it sits beside.
    /// </summary>
    private static GameObject Label(string name, Transform parent, Vector3 local, Type control)
    {
        return Make(name, parent, local, Vector3.one, typeof(TextMesh), typeof(MeshRenderer), control);
    }

    /// <summary>An interactive object facing the eye, 1.5 m away unless told.</summary>
    private static GameObject Io<T>(string name, float yaw, float pitch, float distance = 1.5f, float size = 0.25f) where T : Component
    {
        GameObject go = Box(name, null, Around(yaw, pitch, distance), size);
        // The object gets the same yaw and pitch as the ray from the eye, so its forward axis
        // points along that ray.
        go.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
        go.AddComponent<T>();
        return go;
    }

    private static T Near<T>(string name, string marker, float yaw, float pitch, float distance) where T : InteractiveObject
    {
        // The marker must already exist and be active; otherwise GameObject.Find returns null and
        // the position lookup throws. Unlike Io, the object keeps its default rotation.
        GameObject go = Box(name, null, GameObject.Find(marker).transform.position + Quaternion.Euler(pitch, yaw, 0) * Vector3.forward * distance, 0.25f);
        return go.AddComponent<T>();
    }

    private static void Seat(string marker, Vector3 at, string getup, float yaw)
    {
        Make(marker, null, at, Vector3.one);
        // Pitch 30 puts each get-up point 1 m from its seat and below it. indexid is set to the
        // get-up object's own name.
        IOGetUp up = Near<IOGetUp>(getup, marker, yaw, 30, 1f);
        up.indexid = getup;
        up.indexed = true;
    }

    private static void Fab<T>(string name, Transform bar, Vector3 local) where T : FABIOBase
    {
        // Parented to the bar, so the position is local to it. Each button gets its own
        // AudioSource but the shared hover and activate clips.
        T io = Box(name, bar, local, 0.06f).AddComponent<T>();
        io.gameObject.AddComponent<AudioSource>();
        io.hover = hover;
        io.activate = activate;
    }

    private static void AddClip(Animation a, string name, float length)
    {
        AnimationClip clip = new AnimationClip();
        // The clip is stored under the same name it carries.
        clip.name = name;
        clip.length = length;
        a.AddClip(clip, name);
    }

    private static AudioClip Clip(string name)
    {
        // Each call makes a new clip, so two Clip calls with one name give two distinct objects.
        // Only the static hover and activate fields are shared.
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    private static Sprite Art(string name)
    {
        Sprite s = new Sprite();
        s.name = name;
        return s;
    }

    private static Material Colored(Color c)
    {
        // A new Standard-shader material tinted with the given colour, one per call.
        Material m = new Material(Shader.Find("Standard"));
        m.color = c;
        return m;
    }
}
