/*
 * Builds the game's four scenes as trees of objects with the project's scripts attached and their
 * public fields set, then lets a host press named buttons and read the screen as text. Register
 * must run before Engine.Load, because Load calls the builder stored for that scene number. Each
 * builder adds to three static lists through Btn, Show and the bay loop in Gameplay. Press looks
 * up a button in those lists, calls its press action, runs frames and then calls its release
 * action. Screen reports the listed objects along with every active object in Engine.objects, in
 * the order the objects were made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the game's four scenes in code, as Unity's scene files would hold them
/// (the objects, the project's scripts and their public fields wired as the inspector would), takes
/// button presses and prints what the screen shows.
/// </summary>
public static class Game
{
    /// <summary>
    /// One pressable control. Press matches it by name, and it counts as shown while its object is
    /// active in the hierarchy. Both actions receive that object, and release may be null.
    /// </summary>
    public class Button
    {
        public string name;
        public GameObject gameObject;
        public Action<GameObject> press, release;
    }

    /// <summary>
    /// Buttons are kept in the order they were registered. Press picks the last active match, so
    /// when two shown buttons share a name, the one built later takes the press.
    /// </summary>
    public static readonly List<Button> buttons = new List<Button>();
    /// <summary>Dialogs and icons that the screen names when they are shown.</summary>
    static readonly List<GameObject> shown = new List<GameObject>();
    /// <summary>
    /// Holds Gameplay's three bay roots, which Screen lists with their positions whenever they are
    /// active.
    /// </summary>
    static readonly List<GameObject> bays = new List<GameObject>();

    public static void Register()
    {
        // The index in this array is the scene number: 0 main menu, 1 level select, 2 garage, 3
        // gameplay.
        Action[] builders = { MainMenu, LevelSelect, Garage, Gameplay };
        for (int i = 0; i < builders.Length; i++)
        {
            // Copying into a local gives each lambda its own builder. Capturing the shared loop
            // variable i would leave every scene reading builders[4] and failing with an
            // out-of-range index.
            Action build = builders[i];
            // The lists are static, so they are cleared first. Otherwise buttons from the previous
            // scene would stay pressable after Engine.Load has dropped their objects.
            Engine.scenes[i] = () => { buttons.Clear(); shown.Clear(); bays.Clear(); build(); };
        }
    }

    /// <summary>Presses the shown button, holds it for the given seconds of frames and releases it.</summary>
    public static bool Press(string name, float seconds = 0.1f)
    {
        // Buttons inside inactive dialogs or panels are skipped, so only what is on screen can be
        // pressed.
        Button b = buttons.LastOrDefault(x => x.name == name && x.gameObject.activeInHierarchy);
        if (b == null) return false;
        // Safe logs an exception instead of letting it end the host's input loop.
        Engine.Safe(() => b.press(b.gameObject));
        // Run always does at least one frame. The default 0.1 seconds at 0.02 per frame is five
        // frames.
        Engine.Run(seconds);
        // A scene change requested by the press is applied at the end of a frame, and Load clears
        // Engine.objects. Release is therefore skipped when the button's scene has been replaced.
        if (b.release != null && Engine.objects.Contains(b.gameObject)) Engine.Safe(() => b.release(b.gameObject));
        return true;
    }

    public static string Screen()
    {
        StringBuilder s = new StringBuilder($"scene {Application.loadedLevel}\n");
        s.Append("shown: " + string.Join(" ", shown.Where(o => o.activeInHierarchy).Select(o => o.name)) + "\n");
        // Distinct is needed because each level button and its lock overlay are both registered as
        // "Level"+n.
        s.Append("buttons: " + string.Join(" ", buttons.Where(b => b.gameObject.activeInHierarchy).Select(b => b.name).Distinct()) + "\n");
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // A disabled Text is left out, the same way a hidden label would be.
            if (o.GetComponent<Text>() is Text t && t.enabled) s.Append($"{o.name}: \"{t.text}\"\n");
            // Only Images named "...Bar" are printed, which here means LoadingBar and ParkingBar.
            // The backdrop's Image is not reported.
            if (o.GetComponent<Image>() is Image i && o.name.EndsWith("Bar")) s.Append($"{o.name}: {i.fillAmount:F2}\n");
            // No builder here gives any object the Player tag, so this line shows only an object a
            // script has tagged.
            if (o.tag == "Player") s.Append($"vehicle {o.name} at {o.transform.position} heading {o.transform.eulerAngles.y:F0}\n");
            if (bays.Contains(o)) s.Append($"bay {o.name} at {o.transform.position}\n");
            // Waiting men sit under Bay/passenger and riders under Bus/Passenger, so the
            // grandparent name tells where each one is, for example "Bay2/Man0".
            if (o.GetComponent<characterMovement>() != null || o.GetComponent<PassengerDropMovement>() != null)
                s.Append($"passenger {o.transform.parent.parent.name}/{o.name} at {o.transform.position}\n");
        }
        return s.ToString();
    }

    /// <summary>
    /// The parent is set before localPosition, so the position is relative to that parent. The
    /// object is deactivated last, after the transform is in place.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = position;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Adds the object to the "shown" line and returns it unchanged, so calls can be chained.
    /// </summary>
    static GameObject Show(GameObject o)
    {
        shown.Add(o);
        return o;
    }

    /// <summary>
    /// Creating a button with active false keeps it out of reach until a script activates its
    /// object.
    /// </summary>
    static GameObject Btn(string name, Transform parent, Action<GameObject> press, Action<GameObject> release = null, bool active = true)
    {
        GameObject o = Make(name, parent, default, active);
        buttons.Add(new Button { name = name, gameObject = o, press = press, release = release });
        return o;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The fill starts at 0, so the bar reads 0.00 until a script fills it.
    /// </summary>
    static Image Bar(string name, Transform parent)
    {
        Image bar = Make(name, parent).AddComponent<Image>();
        bar.fillAmount = 0;
        return bar;
    }

    /// <summary>
    /// Trigger boxes raise OnTriggerEnter and OnTriggerExit in Engine.Frame. Solid boxes raise
    /// OnCollisionEnter and are the only ones Physics.Raycast can hit.
    /// </summary>
    static BoxCollider Box(GameObject o, Vector3 size, bool trigger = false)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Every scene builds its own sound object, because loading a scene drops all earlier objects.
    /// </summary>
    static SoundManager Sound()
    {
        GameObject o = Make("Sound");
        SoundManager sound = o.AddComponent<SoundManager>();
        sound.source1 = o.AddComponent<AudioSource>();
        sound.source2 = o.AddComponent<AudioSource>();
        sound.buttonclick = new AudioClip { name = "button click" };
        sound.HornSoundclip = new AudioClip { name = "horn" };
        return sound;
    }

    static void MainMenu()
    {
        SoundManager sound = Sound();
        MainMenuScipt menu = Make("MainMenu").AddComponent<MainMenuScipt>();
        menu.sound = sound;
        Transform canvas = Make("Canvas").transform;
        // The splash starts hidden until the menu script shows it.
        menu.splash_screen = Make("Splash", canvas, default, false);
        Btn("Play", canvas, menu.PlayClicked, menu.buttonUnPress);
        Btn("MoreApps", canvas, menu.MoreApps, menu.buttonUnPress);
        Btn("Feedback", canvas, menu.feedBack, menu.buttonUnPress);
    }

    static void LevelSelect()
    {
        LevelSelectionScript select = Make("LevelSelection").AddComponent<LevelSelectionScript>();
        select.sound = Sound();
        Transform canvas = Make("Canvas").transform;
        for (int level = 1; level <= 15; level++)
        {
            // This local is copied for the same capture reason as in Register, so level 7's button
            // passes 7.
            int n = level;
            Btn("Level" + n, canvas, o => select.LevelSelect(n), select.ButtonReleased);
        }
        select.levelsLock = Make("LevelsLock", canvas);
        select.lockDialog = Show(Make("LockDialog", canvas, default, false));
        TextTyping typing = select.lockDialog.AddComponent<TextTyping>();
        typing.text = Label("LockText", select.lockDialog.transform);
        typing.textSpeed = 0.05f;
        Btn("OK", select.lockDialog.transform, select.LockDialogeOkBtn, select.ButtonReleased);
        // A lock overlay lies over its level button and takes its press.
        for (int level = 1; level <= 15; level++)
        {
            // Each overlay is registered under "Level"+level but its object is renamed
            // "Lock"+level. It starts inactive. While it is active it wins Press over the real
            // level button, because it was registered later.
            Show(Btn("Level" + level, select.levelsLock.transform, o =>
            {
                select.LockClicked();
                select.lockDialog.SetActive(true);
                typing.StartTyping("Complete the levels before it to unlock this level.");
            }, null, false)).name = "Lock" + level;
        }
        select.loading = Show(Make("Loading", canvas, default, false));
        select.loadingbar = Bar("LoadingBar", select.loading.transform);
        Btn("Back", canvas, select.BackClicked, select.ButtonReleased);
    }

    static void Garage()
    {
        vehicleSelection garage = Make("Garage").AddComponent<vehicleSelection>();
        garage.sound = Sound();
        garage.vehicle = Make("Vehicles");
        for (int i = 0; i < 3; i++)
        {
            // Only Bus0 is visible at first.
            GameObject bus = Make("Bus" + i, garage.vehicle.transform, default, i == 0);
            Make("Wheel", bus.transform).AddComponent<rotateTyres>();
            Show(bus);
        }
        // Prices line up with the bus indices: Bus0 is free, Bus1 costs 1000 and Bus2 costs 3000.
        garage.vehicleprices = new[] { 0, 1000, 3000 };
        Transform canvas = Make("Canvas").transform;
        garage.cashtext = Label("Cash", canvas);
        garage.vehiclelock = Show(Btn("Lock", canvas, garage.Locked, garage.ButtonReleased));
        garage.Buybtn = Btn("Buy", canvas, garage.BuyBtn, garage.ButtonReleased);
        // The price label is a child of Buy, so it is hidden along with the button.
        garage.vehicleprice = Label("Price", garage.Buybtn.transform);
        garage.lockedDialoge = Make("LockedBackdrop", canvas);
        garage.lockedDialoge.AddComponent<Image>();
        // The backdrop stays active while the dialog inside it starts hidden.
        GameObject dialog = Show(Make("LockedDialog", garage.lockedDialoge.transform, default, false));
        Btn("OK", dialog.transform, garage.lockedOKBtn, garage.ButtonReleased);
        Btn("Next", canvas, garage.NextVehicle, garage.ButtonReleased);
        Btn("Prev", canvas, garage.PrevVehicle, garage.ButtonReleased);
        Btn("Play", canvas, garage.Play, garage.ButtonReleased);
        Btn("Back", canvas, garage.Back, garage.ButtonReleased);
    }

    /// <summary>
    /// One road along +z: the spawn points face the bays at z 25, 45 and 65; a rain trigger, a
    /// traffic car, a signal and a Finish obstacle stand on the way.
    /// </summary>
    static void Gameplay()
    {
        SoundManager sound = Sound();
        Transform canvas = Make("Canvas").transform;
        GameObject controlsPanel = Make("Controls", canvas);
        Text cash = Label("Cash", canvas);
        GameObject dollar = Make("Dollar", canvas);
        dollar.AddComponent<Animation>();
        dollar.AddComponent<RotateCoin>().rotationvalue = 5;

        LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
        level.cashtext = cash;
        level.objectivedialoge = Show(Make("ObjectiveDialog", canvas, default, false));
        Label("Objective", level.objectivedialoge.transform, "Pick up the passengers, then drop them off at the red bay.");
        level.parkingpos = Make("ParkingPos");
        for (int i = 0; i < 3; i++)
        {
            // The bays lie at z 25, 45 and 65 for i of 0, 1 and 2, are named Bay1 to Bay3, and all
            // start inactive.
            GameObject bay = Make("Bay" + (i + 1), level.parkingpos.transform, new Vector3(0, 0, 25 + 20 * i), false);
            bays.Add(bay);
            Transform corners = Make("Corners", bay.transform).transform;
            for (int c = 0; c < 4; c++)
                Box(Make("Corner", corners, new Vector3(c % 2 == 0 ? -0.5f : 0.5f, 0, c < 2 ? -1 : 1), true, "park" + (c + 1)), new Vector3(1, 1, 2), true);
            GameObject marker = Make("Marker", bay.transform);
            marker.AddComponent<SpriteRenderer>();
            for (int a = 0; a < 3; a++) Make("Arrow" + a, marker.transform);
            marker.AddComponent<ParkingAnimScript>();
            Make("DropPoint", bay.transform, new Vector3(5, 0, 0));
            Transform waiting = Make("passenger", bay.transform).transform;
            for (int p = 0; p < 3; p++)
            {
                // The three men wait at x 3.5 and z -1, 0 and 1 from the bay. A yaw of -90 turns
                // their forward direction to -x, toward the road at x 0.
                GameObject man = Make("Man" + p, waiting, new Vector3(3.5f, 0, p - 1));
                man.transform.rotation = Quaternion.Euler(0, -90, 0);
                man.AddComponent<Animation>();
                characterMovement walk = man.AddComponent<characterMovement>();
                // While disabled, the walk script gets no Start or Update from Engine.Frame.
                walk.enabled = false;
                walk.dollar = dollar;
                walk.cashtext = cash;
            }
        }

        GameObject buspos = Make("BusPos");
        Make("Spawn1", buspos.transform);
        // Spawn2 lies 10 units behind Spawn1.
        Make("Spawn2", buspos.transform, new Vector3(0, 0, -10));

        GameObject rain = Make("Rain", null, default, false);
        Light sun = Make("Sun").AddComponent<Light>();
        sun.intensity = 0.8f;
        // This is a trigger box at z 12 on the road, before the first bay.
        Box(Make("RainCloud", null, new Vector3(0, 0, 12), true, "rain"), new Vector3(8, 4, 2), true);
        // The traffic car stands at x -3, z 35, between bays one and two. Its box is a trigger, so
        // a bus touching it gets OnTriggerEnter rather than a collision.
        GameObject traffic = Make("TrafficCar", null, new Vector3(-3, 0, 35), true, "trafic");
        Box(traffic, new Vector3(6, 2, 4), true);
        traffic.AddComponent<NavMeshAgent>().speed = 5;
        traffic.AddComponent<checkSignals>();
        traffic.AddComponent<TraficCarManager>();
        GameObject signal = Make("Signal", null, new Vector3(0, 0, 75));
        Make("StopLight", signal.transform);
        Make("ReadyLight", signal.transform, default, false);
        // The post is solid, so it blocks rays, unlike the trigger boxes.
        Box(Make("SignalPost", signal.transform, default, true, "sigstop"), new Vector3(2, 4, 1));
        // The Finish barrier at z 90 lies past the signal at z 75 and is solid, so a bus driving
        // into it gets OnCollisionEnter.
        Box(Make("Barrier", null, new Vector3(0, 0, 90), true, "Finish"), new Vector3(8, 2, 1));

        GameObject camera = Make("Camera");
        SmoothFollow1 follow = camera.AddComponent<SmoothFollow1>();
        CameraController campos = camera.AddComponent<CameraController>();

        GameControl control = Make("GameControl").AddComponent<GameControl>();
        control.sound = sound;
        control.ObjectiveDialoge = level.objectivedialoge;
        control.pauseDialoge = Show(Make("PauseDialog", canvas, default, false));
        control.gearDrive = Show(Make("DriveIcon", controlsPanel.transform));
        control.gearReverse = Show(Make("ReverseIcon", controlsPanel.transform, default, false));

        GameCompleteScript gamecond = Make("GameComplete").AddComponent<GameCompleteScript>();
        gamecond.levelCompleteDialoge = Show(Make("LevelCompleteDialog", canvas, default, false));
        gamecond.levelFailDialoge = Show(Make("LevelFailedDialog", canvas, default, false));

        TimeerScript timer = Make("Timer").AddComponent<TimeerScript>();
        // The timer shows "09 : 59" from the start; TimeerScript counts down only while
        // Constants.starttime is set.
        timer.time = Label("Time", canvas, "09 : 59").gameObject;
        timer.gamecond = gamecond;
        timer.controls = controlsPanel;
        Image parkingbar = Bar("ParkingBar", canvas);

        VehicleManager vehicles = Make("Vehicles").AddComponent<VehicleManager>();
        vehicles.levelmanager = level.gameObject;
        vehicles.buspos = buspos;
        vehicles.campos = campos;
        vehicles.controls = control;
        for (int i = 0; i < 3; i++)
        {
            GameObject bus = Make("Bus" + i, vehicles.transform, default, false);
            // The bus box is solid (2×2×4), so it collides with the barrier and the post and
            // enters the trigger boxes.
            Box(bus, new Vector3(2, 2, 4));
            bus.AddComponent<CarUserControl>();
            checkparking parking = bus.AddComponent<checkparking>();
            parking.parkingbar = parkingbar.gameObject;
            parking.controls = controlsPanel;
            parking.gamecond = gamecond;
            parking.campos = campos;
            parking.controllers = control;
            parking.rain = rain;
            parking.directionalLight = sun;
            checkSignalForPlayer signals = bus.AddComponent<checkSignalForPlayer>();
            // The two values passed to the signal check are 15 and 5.
            signals.distance = 15;
            signals.distance1 = 5;
            Make("HeadLight", bus.transform, new Vector3(0, 0, 2), false);
            Make("Door", bus.transform, new Vector3(1.5f, 0, 0), true, "door");
            Make("Wheel", bus.transform, new Vector3(1, -0.5f, 1.5f)).AddComponent<rotateTyres>();
            GameObject view = Make("View", bus.transform, new Vector3(0, 3, 0));
            view.transform.rotation = Quaternion.Euler(0, 90, 0);
            // Only Bus0's body and view are handed to the follow camera's switch views.
            if (i == 0) follow.cameraSwitchView = new[] { bus.transform, view.transform };
            Transform aboard = Make("Passenger", bus.transform).transform;
            for (int p = 0; p < 3; p++)
            {
                // The riders start hidden inside each bus.
                GameObject man = Make("Man" + p, aboard, default, false);
                man.AddComponent<Animation>();
                man.AddComponent<PassengerDropMovement>();
            }
        }

        Btn("Race", controlsPanel.transform, o => control.RaceButtonPressed(), o => control.RaceButtonReleased());
        Btn("Reverse", controlsPanel.transform, o => control.ReverseButtonPressed(), o => control.ReverseButtonReleased());
        Btn("Brake", controlsPanel.transform, o => control.BreakButtonPressed(), o => control.BreakButtonReleased());
        Btn("Left", controlsPanel.transform, control.LeftButtonPressed, control.LeftButtonReleased);
        Btn("Right", controlsPanel.transform, control.RightButtonPressed, control.RightButtonReleased);
        Btn("Gear", controlsPanel.transform, o => control.GearPress(), control.ButtonReleased);
        control.HeadLightOnBtn = Btn("LightOn", controlsPanel.transform, control.HeadLight, control.ButtonReleased);
        // Both light buttons call HeadLight. LightOff starts hidden, and the script stores both
        // buttons.
        control.HeadLightOffBtn = Btn("LightOff", controlsPanel.transform, control.HeadLight, control.ButtonReleased, false);
        Btn("Horn", controlsPanel.transform, o => sound.HornSound(), o => sound.HornSoundoff());
        // The Cam press updates GameControl and the follow script in that order.
        Btn("Cam", controlsPanel.transform, o => { control.CameraSwitchPressed(o); follow.CamBtn(); }, control.CameraSwitchReleased);
        Btn("NextVehicle", controlsPanel.transform, o => vehicles.NextVehicle(), control.ButtonReleased);
        Btn("Pause", controlsPanel.transform, control.PauseButtonClicked, control.ButtonReleased);
        Btn("OK", level.objectivedialoge.transform, o => control.objectiveok(), control.ButtonReleased);
        Btn("Resume", control.pauseDialoge.transform, control.ResumeButtonClicked, control.ButtonReleased);
        foreach (GameObject dialog in new[] { control.pauseDialoge, gamecond.levelCompleteDialoge, gamecond.levelFailDialoge })
        {
            // NextLevel is added only to the level complete dialog. All three dialogs get Restart
            // and MainMenu, and Press reaches the one whose dialog is active.
            if (dialog == gamecond.levelCompleteDialoge) Btn("NextLevel", dialog.transform, control.NextLevelButtonClicked, control.ButtonReleased);
            Btn("Restart", dialog.transform, control.RestartButtonClicked, control.ButtonReleased);
            Btn("MainMenu", dialog.transform, control.MainMenuClicked, control.ButtonReleased);
        }
    }
}
