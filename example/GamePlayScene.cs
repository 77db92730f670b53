// The GamePlay scene and the Level*Things prefabs that Unity's editor would hold for these scripts,
// given to the stand-in engine: only the plainest objects that the code looks up, with the
// components it uses. Art (skies, sounds) is blank placeholders with a name.
using UnityEngine;
using UnityEngine.UI;

public static class GamePlayScene
{
    /// <summary>
    /// Fills the engine's tables and builds nothing yet. It must run before
    /// Application.LoadLevel("GamePlay") or a Resources.Load of a Level*Things name, which find
    /// nothing otherwise. Assigning by key replaces older entries, so calling it once per load, as
    /// the tests do, is harmless.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["GamePlay"] = Build;
        // Each entry is a function, so every Instantiate of the loaded resource builds a new tree
        // of objects.
        Engine.Prefabs["LevelTwoThings"] = () => MovingPassengerThings("LevelTwoThings");
        Engine.Prefabs["LevelFiveThings"] = () => MovingPassengerThings("LevelFiveThings");
        Engine.Prefabs["LevelEightThings"] = () => MovingPassengerThings("LevelEightThings");
        // Levels three and seven get the same layout: the group PassengersLevel3 with Male and
        // Male2. Only level four has four men.
        Engine.Prefabs["LevelThreeThings"] = () => DoorThings("LevelThreeThings", "PassengersLevel3", "Male", "Male2");
        Engine.Prefabs["LevelSevenThings"] = () => DoorThings("LevelSevenThings", "PassengersLevel3", "Male", "Male2");
        Engine.Prefabs["LevelFourThings"] = () => DoorThings("LevelFourThings", "PassengersLevel4", "Male", "Male2", "Male3", "Male4");
        Engine.Prefabs["LevelSixThings"] = () => DoorThings("LevelSixThings", "PassengersLevel6", "Male", "Male2");
    }

    /// <summary>
    /// The constructor already puts the object in the loaded scene. A parent set here makes the
    /// object hide with that parent, since activeInHierarchy checks every parent. GameObject.Find
    /// misses an inactive object.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Hidden(string name) { return Add(name, null, false); }

    /// <summary>
    /// Names are numbered from zero, so HiddenSet("Rain", 4) gives Rain0 to Rain3, each with its
    /// own line in the example's printout.
    /// </summary>
    static GameObject[] HiddenSet(string name, int count)
    {
        var set = new GameObject[count];
        for (int n = 0; n < count; n++) set[n] = Hidden(name + n);
        return set;
    }

    /// <summary>
    /// Only the name is set, and that name is what the example prints for the skybox and for a clip
    /// that plays.
    /// </summary>
    static T Placeholder<T>(string name) where T : Object, new() { return new T { name = name }; }

    /// <summary>
    /// The source starts with no clip, so Play leaves it silent until a clip is assigned.
    /// </summary>
    static AudioSource Sound(GameObject holder) { return holder.AddComponent<AudioSource>(); }

    /// <summary>
    /// Runs inside Application.LoadLevel before Engine.Wake, so every PlayUI field is set before
    /// its Awake. Most parts start hidden.
    /// </summary>
    static void Build()
    {
        var ui = Add("GamePlayUI").AddComponent<PlayUI>();
        ui.CityEnvironment = Hidden("CityEnvironment");
        ui.DesertEnvironment = Hidden("DesertEnvironment");
        ui.ForestEnvironment = Hidden("ForestEnvironment");
        ui.TrainStationOne = Hidden("TrainStationOne");
        ui.TrainStationTwo = Hidden("TrainStationTwo");
        ui.TrainStationThree = Hidden("TrainStationThree");
        ui.TrainStationFive = Hidden("TrainStationFive");
        ui.PassingTrain = Hidden("PassingTrain");
        ui.PassingTrain2 = Hidden("PassingTrain2");
        ui.LevelOne = Hidden("LevelOne");
        ui.TrackOne = Hidden("TrackOne");
        ui.TrackTwo = Hidden("TrackTwo");
        ui.TrackThree = Hidden("TrackThree");
        ui.TrackFour = Hidden("TrackFour");
        ui.CheckPost = Hidden("CheckPost");
        ui.Rain = HiddenSet("Rain", 4);
        ui.Snow = HiddenSet("Snow", 4);
        ui.Storm = HiddenSet("Storm", 4);
        ui.SignBoards = HiddenSet("SignBoard", 8);
        ui.CitySky = Placeholder<Material>("CitySky");
        ui.DesertSky = Placeholder<Material>("DesertSky");
        ui.MountainSky = Placeholder<Material>("MountainSky");

        ui.StationSound = new[] { Placeholder<AudioClip>("Announcement1"), Placeholder<AudioClip>("Announcement2"), Placeholder<AudioClip>("Announcement3") };
        // These sources sit on the station objects, so the example prints a station's sound only
        // while that station is shown.
        ui.StationOneAnnouncement = Sound(ui.TrainStationOne);
        ui.StationTwoAnnouncement = Sound(ui.TrainStationTwo);
        ui.StationThreeAnnouncement = Sound(ui.TrainStationThree);
        ui.StationFiveAnnouncement = Sound(ui.TrainStationFive);
        ui.BackGroundMusic = Sound(Add("BackGroundMusic"));
        ui.BackGroundMusics = new[] { Placeholder<AudioClip>("Music1"), Placeholder<AudioClip>("Music2") };

        foreach (var cam in new[] { "Defaultcam", "OrbitCam", "PassengerViewCam", "CockpitCam" })
            Add(cam).AddComponent<Camera>();
        Add("LoadPassenger");
        Add("StationOne");
        Add("Directional Light").AddComponent<Light>();

        ui.PlayPanel = Hidden("PlayPanel");
        ui.PausePanel = Hidden("PausePanel");
        ui.InstructionPanel = Hidden("InstructionPanel");
        ui.LevelFailPanel = Hidden("LevelFailPanel");
        // The text is a child of the fail panel and also starts disabled, so showing the panel
        // alone leaves it off.
        var timesUp = Add("TimesUpText", ui.LevelFailPanel).AddComponent<Text>();
        timesUp.text = "Time's up!";
        timesUp.enabled = false;
        ui.LoadPassengerText = Hidden("LoadPassengerText");
        ui.AttachEngineText = Hidden("AttachEngineText");
        ui.LoadPassengerHand = Hidden("LoadPassengerHand");
        ui.SliderHand = Hidden("SliderHand");
        ui.TutorialCollider = Hidden("TutorialCollider");
        ui.TimeText = Add("TimeText").AddComponent<Text>();
        ui.TimeText.text = "";

        ui.RaceBrakeButtons = Hidden("RaceBrakeButtons");
        // The pedal lies under RaceBrakeButtons, so its Race gets no Awake, Start or Update while
        // those buttons are hidden, and the example refuses press and release then.
        var pedal = Add("RaceBrakePedal", ui.RaceBrakeButtons);
        ui.SpeedSlider = pedal.AddComponent<Slider>();
        // With minValue left at 0, the Slider clamps the gauge to 0..50.
        ui.SpeedSlider.maxValue = 50;
        var race = pedal.AddComponent<Race>();
        race.RaceBrakeSlider = ui.SpeedSlider;
        race.SpeedText = Add("SpeedText", ui.RaceBrakeButtons).AddComponent<Text>();
        race.SpeedText.text = "0";
        ui.ChangeCamBtn = Hidden("ChangeCamBtn");

        Add("Ads").AddComponent<AdsScript>();
    }

    /// <summary>
    /// Sets a world position with y at 0. Positions are not relative to the parent, so
    /// Point("WayPoint1", root, 0, 4) stands at (0, 0, 4) wherever root is.
    /// </summary>
    static GameObject Point(string name, GameObject parent, float x, float z)
    {
        var point = Add(name, parent);
        point.transform.position = new Vector3(x, 0, z);
        return point;
    }

    /// <summary>Levels 2, 5, 10, 12, 15, 16, 17, 20: a passenger who walks two waypoints, seen by his own camera.</summary>
    static GameObject MovingPassengerThings(string name)
    {
        var root = Add(name);
        // The door's animator starts disabled, so the door stays still until the level's code
        // enables it.
        Add("AnimatedDoor", root).AddComponent<Animator>().enabled = false;
        var passenger = Add("MovingPassenger", root);
        passenger.AddComponent<Animator>();
        var walk = passenger.AddComponent<WayPointMove>();
        // From the origin the walk is 4 units to WayPoint1 and 3 more to WayPoint2, 7 in all,
        // which takes about 4.7 s of scaled time at 1.5 per second.
        walk.WayPoints = new[] { Point("WayPoint1", root, 0, 4).transform, Point("WayPoint2", root, 3, 4).transform };
        walk.Speed = 1.5f;
        // Disabled, so the engine skips its Update and the passenger stands still until it is
        // enabled.
        walk.enabled = false;
        Add("PassengerCam", passenger).AddComponent<Camera>().enabled = false;
        return root;
    }

    /// <summary>The other levels: three doors and a group of passengers; Female walks to her seat.</summary>
    static GameObject DoorThings(string name, string group, params string[] men)
    {
        var root = Add(name);
        foreach (var door in new[] { "AnimatedDoor", "AnimatedDoor2", "AnimatedDoorBack" })
            Add(door, root).AddComponent<Animator>().enabled = false;
        // Female and the men are children of this group, so destroying the group removes them all,
        // while FemaleSeat, a child of root, stays.
        var passengers = Add(group, root);
        passengers.AddComponent<Animator>().enabled = false;
        var female = Add("Female", passengers);
        female.AddComponent<Animator>();
        var sit = female.AddComponent<WalkAndSit>();
        // The seat is 2 units from the origin, so at Speed 1 Female reaches it in 2 s of scaled
        // time.
        sit.Seat = Point("FemaleSeat", root, 2, 0).transform;
        sit.Speed = 1f;
        sit.enabled = false;
        foreach (var man in men)
            Add(man, passengers).AddComponent<Animator>();
        return root;
    }
}
