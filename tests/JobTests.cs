/*
 * Checks the GamePlay levels end to end on the engine stub. Each test runs Load, which clears
 * PlayerPrefs, registers the scene, loads it and runs one frame. The test then calls PlayUI, Race
 * or AdsScript handlers directly, lets scaled time pass with Wait, and asserts on objects,
 * cameras, texts and the lines the ad SDKs print. Console output goes into a StringWriter that
 * Load empties, so Printed counts only lines from after the load. Timed checks come in pairs just
 * before and after a moment, such as 4.9 and 5.1 s, to pin when something happens.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test stores the level, loads GamePlay from the scene the start gives the engine, clicks the
/// handlers and lets frames pass, then checks what the player would see.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test redirects Console to its own writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    PlayUI ui;

    public JobTests() { Console.SetOut(output); }

    void Load(int level, int environment = 0)
    {
        PlayerPrefs.DeleteAll();
        // Level 0 stores no key, so GetInt("Level") gives 0.
        if (level > 0) PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Environment", environment);
        GamePlayScene.Register();
        Application.LoadLevel("GamePlay");
        Engine.Frame();
        ui = Find<PlayUI>();
        // A banner left by an earlier test is removed by this load: count only what comes after.
        output.GetStringBuilder().Clear();
    }

    static T Find<T>() where T : class
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static void Wait(float seconds)
    {
        // Frames are 0.02 s, rounded, so Wait(4.9f) runs 245 frames. While Time.timeScale is 0,
        // each frame adds no time, so waits on scaled time never end.
        for (int n = (int)Math.Round(seconds / Engine.FrameTime); n > 0; n--) Engine.Frame();
    }

    static string CamerasOn()
    {
        // Names of enabled cameras on active objects, joined by commas without spaces in
        // Engine.Objects order; "" means none.
        return string.Join(",", Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Camera>() != null && o.GetComponent<Camera>().enabled).Select(o => o.name));
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so this throws NullReferenceException for a hidden
    /// or destroyed one.
    /// </summary>
    static Animator AnimatorOf(string name) { return GameObject.Find(name).GetComponent<Animator>(); }

    int Printed(string pattern) { return Regex.Matches(output.ToString(), pattern).Count; }

    [Fact]
    public void StartALevelBuildsItsEnvironment()
    {
        Load(4);
        Assert.True(ui.DesertEnvironment.activeSelf && ui.TrainStationThree.activeSelf && ui.PassingTrain.activeSelf);
        Assert.True(ui.TrackTwo.activeSelf && ui.TrackThree.activeSelf && !ui.TrackOne.activeSelf && ui.SignBoards[3].activeSelf);
        Assert.All(ui.Storm, o => Assert.True(o.activeSelf));
        Assert.Same(ui.DesertSky, RenderSettings.skybox);
        Assert.NotNull(GameObject.Find("LevelFourThings"));
        Assert.True(ui.StationThreeAnnouncement.isPlaying && ui.BackGroundMusic.isPlaying);
        Assert.Equal("", CamerasOn());
    }

    [Fact]
    public void LevelTableSharesLayoutsAndPlaysOnlyMusicWithoutALevel()
    {
        Load(9);
        Assert.True(ui.CityEnvironment.activeSelf && ui.TrainStationTwo.activeSelf && ui.SignBoards[2].activeSelf);
        Assert.NotNull(GameObject.Find("LevelThreeThings"));
        ui.LoadPassenger();
        // Level 2 reads 119 at this same moment after LoadPassenger, so level 9 counts from 30 s
        // more.
        Wait(6.1f);
        Assert.Equal("149", ui.TimeText.text);

        // Load(0) stores no level, so only the music plays and no environment is shown.
        Load(0);
        Assert.True(ui.BackGroundMusic.isPlaying);
        Assert.False(ui.CityEnvironment.activeSelf || ui.DesertEnvironment.activeSelf || ui.ForestEnvironment.activeSelf);
        Assert.False(ui.StationOneAnnouncement.isPlaying || ui.StationTwoAnnouncement.isPlaying);
    }

    [Fact]
    public void CheckpointShowsOnLevelSevenOnlyInEnvironmentTwo()
    {
        Load(7, 2);
        Assert.True(ui.CheckPost.activeSelf);
        Load(7);
        Assert.False(ui.CheckPost.activeSelf);
    }

    [Fact]
    public void TutorialPanelsOpenAfterFiveSecondsAndPlayClosesThem()
    {
        Load(2);
        // 245 frames, then 10 more to 255, bracket the five-second mark.
        Wait(4.9f);
        Assert.False(ui.InstructionPanel.activeSelf);
        Wait(0.2f);
        Assert.True(ui.PlayPanel.activeSelf && ui.InstructionPanel.activeSelf);
        ui.OnPlayClick();
        Assert.False(ui.InstructionPanel.activeSelf || ui.LoadPassengerText.activeSelf);
        Assert.True(ui.SliderHand.activeSelf && ui.LoadPassengerHand.activeSelf);

        Load(1);
        ui.OnPause();
        ui.OnTrainControlTutorialPlayClick();
        Assert.False(ui.InstructionPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        ui.OnPlayClick();
        Assert.True(ui.SliderHand.activeSelf);
        Assert.False(ui.LoadPassengerHand.activeSelf);
    }

    [Fact]
    public void MovingPassengerWalksHisWaypointsWithHisCamera()
    {
        Load(2);
        ui.LoadPassenger();
        var passenger = GameObject.Find("MovingPassenger");
        Assert.True(AnimatorOf("MovingPassenger").GetBool("Walk") && passenger.GetComponent<WayPointMove>().enabled);
        Assert.True(AnimatorOf("AnimatedDoor").enabled);
        Assert.Equal("PassengerCam", CamerasOn());
        Assert.Null(GameObject.Find("LoadPassenger"));
        // The walk of about 4.7 s fits within 8.
        Wait(8);
        Assert.True(passenger.transform.position == GameObject.Find("WayPoint2").transform.position);
        Assert.False(AnimatorOf("MovingPassenger").GetBool("Walk") || passenger.GetComponent<WayPointMove>().enabled);
    }

    [Fact]
    public void DoorSequenceRemovesPassengersThenGivesControlAfterThreeSeconds()
    {
        Load(3);
        ui.LoadPassenger();
        Assert.True(AnimatorOf("AnimatedDoor2").enabled && AnimatorOf("PassengersLevel3").enabled && AnimatorOf("Male").GetBool("Walk"));
        // 2.9 and 3.1 s bracket the three seconds after which the men are gone.
        Wait(2.9f);
        Assert.NotNull(GameObject.Find("Male"));
        Wait(0.2f);
        Assert.Null(GameObject.Find("Male"));
        Assert.Null(GameObject.Find("Male2"));
        Assert.True(GameObject.Find("Female").GetComponent<WalkAndSit>().enabled && AnimatorOf("AnimatedDoorBack").GetBool("DoorClose"));
        // Control comes between 5.9 and 6.1 s after the click, three seconds after the men go. By
        // then Female, 2 s from her seat, sits.
        Wait(2.8f);
        Assert.False(ui.RaceBrakeButtons.activeSelf);
        Wait(0.2f);
        Assert.True(ui.RaceBrakeButtons.activeSelf && ui.ChangeCamBtn.activeSelf);
        Assert.Equal("Defaultcam", CamerasOn());
        Assert.True(AnimatorOf("Female").GetBool("Sit"));
        Assert.False(AnimatorOf("Female").GetBool("Walk"));
    }

    [Fact]
    public void DoorSequenceTwoRemovesEveryoneAndGivesControlAfterTwoSeconds()
    {
        Load(4);
        ui.LoadPassenger();
        Assert.True(AnimatorOf("Male4").GetBool("Walk"));
        // Here the whole group is gone within 3.1 s, and control follows between 4.9 and 5.1 s,
        // two seconds later.
        Wait(3.1f);
        Assert.True(new[] { "Female", "Male", "Male2", "Male3", "Male4" }.All(n => GameObject.Find(n) == null));
        Wait(1.8f);
        Assert.False(ui.RaceBrakeButtons.activeSelf);
        Wait(0.2f);
        Assert.True(ui.RaceBrakeButtons.activeSelf);
    }

    [Fact]
    public void CountdownEndsInOneTimeOut()
    {
        Load(2);
        ui.LoadPassenger();
        // Nothing is shown before 6 s. From 6.1 s the count runs down to 0 at 125.1 s.
        Wait(5.9f);
        Assert.Equal("", ui.TimeText.text);
        Wait(0.2f);
        Assert.Equal("119", ui.TimeText.text);
        Wait(119);
        Assert.Equal("0", ui.TimeText.text);
        Assert.True(ui.LevelFailPanel.activeSelf && GameObject.Find("TimesUpText").GetComponent<Text>().enabled);
        Assert.Equal(0f, Time.timeScale);
        // With time scale 0 the extra 5 s add no time, and each ad is counted once because neither
        // is shown again.
        Wait(5);
        Assert.Equal("0", ui.TimeText.text);
        Assert.Equal(1, Printed(@"\[AdMob\] banner defaultBanner .* shown"));
        Assert.Equal(1, Printed(@"\[Unity Ads\] ad .* shown"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresIt()
    {
        Load(3);
        ui.LoadPassenger();
        ui.OnPause();
        Assert.True(ui.PausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Printed(@"banner defaultBanner .* shown"));
        // Ten seconds of frames while paused add no scaled time, so Male stays and the count never
        // starts.
        Wait(10);
        Assert.NotNull(GameObject.Find("Male"));
        Assert.Equal("", ui.TimeText.text);
        ui.OnResume();
        Assert.False(ui.PausePanel.activeSelf);
        Assert.True(ui.PlayPanel.activeSelf);
        Assert.Equal(1, Printed(@"banner defaultBanner removed"));
        // After resuming, 3.1 s of scaled time pass the three-second mark and Male goes.
        Wait(3.1f);
        Assert.Null(GameObject.Find("Male"));
    }

    [Fact]
    public void RestartReloadsTheSameLevel()
    {
        Load(5);
        var before = ui;
        ui.OnPause();
        ui.OnRestart();
        Engine.Frame();
        Assert.Equal(1, Printed(@"banner defaultBanner removed"));
        Assert.NotSame(before, Find<PlayUI>());
        Assert.NotNull(GameObject.Find("LevelFiveThings"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NextLevelLoadsTheMainMenu()
    {
        Load(3);
        // The static flag outlives earlier tests, so it is cleared first.
        PlayUI.IsNextLevelButtonClick = false;
        ui.OnNextLevelClick();
        Assert.Equal(1, PlayUI.NextPress);
        Assert.True(PlayUI.IsNextLevelButtonClick);
        // No MainMenu scene is registered, so the load leaves an empty scene with that name.
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void HomeRemovesTheBannerAndLoadsLoading()
    {
        Load(3);
        ui.OnPause();
        ui.OnHomeClick();
        Assert.Equal(1, Printed(@"banner defaultBanner removed"));
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void CameraButtonCyclesFourViewsAndWraps()
    {
        Load(1);
        // Each click moves to the next of four cameras: Default, PassengerView, Orbit, Cockpit,
        // then Default again.
        foreach (var camera in new[] { "Defaultcam", "PassengerViewCam", "OrbitCam", "CockpitCam", "Defaultcam" })
        {
            ui.OnChangeCamView();
            Assert.Equal(camera, CamerasOn());
        }
    }

    [Fact]
    public void ReplayStepsBackOneLevelUpToFifteen()
    {
        Load(5);
        // Replay from level 5 stores 4 and rebuilds with LevelFourThings; from 16 the stored level
        // stays 16.
        ui.OnLevelCompleteReplay();
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.NotNull(GameObject.Find("LevelFourThings"));

        Load(16);
        ui.OnLevelCompleteReplay();
        Assert.Equal(16, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void PedalAcceleratesUpToFortyAndBrakesToZero()
    {
        Load(1);
        var race = Find<Race>();
        race.OnPointerDown(null);
        Wait(1);
        // In these checks the speed text is four times the gauge: 11 shows 44 and 8 shows 32.
        Assert.Equal(11f, race.RaceBrakeSlider.value);
        Assert.Equal("44", race.SpeedText.text);
        race.OnPointerUp(null);
        Wait(1);
        Assert.Equal(8f, race.RaceBrakeSlider.value);
        Assert.Equal("32", race.SpeedText.text);

        race.OnPointerDown(null);
        // 166 more pressed frames take the gauge from 8 to 41, past 40. Pressing on for 0.6 s
        // brings it back to 40, and 0.9 s released lowers it to 38.
        Wait(3.32f);
        race.OnPointerUp(null);
        Assert.Equal(41f, race.RaceBrakeSlider.value);
        race.OnPointerDown(null);
        Wait(0.6f);
        Assert.Equal(40f, race.RaceBrakeSlider.value);
        race.OnPointerUp(null);
        Wait(0.9f);
        Assert.Equal(38f, race.RaceBrakeSlider.value);

        // 25 s released bring it to 0, where the Slider's minValue holds it.
        Wait(25);
        Assert.Equal(0f, race.RaceBrakeSlider.value);
        Assert.Equal("0", race.SpeedText.text);
    }

    [Fact]
    public void AdsShowWhatTheSdksHold()
    {
        Load(1);
        var ads = Find<AdsScript>();
        // Two AdmobInter calls show two interstitials, while Unity and Heyzap show one each.
        ads.AdmobInter();
        ads.AdmobInter();
        ads.Unity();
        ads.Heyzap();
        Assert.Equal(2, Printed(@"\[AdMob\] interstitial ADMOB_INTERSTITIAL_UNIT_ID_PLACEHOLDER shown"));
        Assert.Equal(1, Printed(@"\[Unity Ads\] ad of game UNITY_ADS_GAME_ID_PLACEHOLDER shown"));
        Assert.Equal(1, Printed(@"\[Heyzap\] interstitial of HEYZAP_PUBLISHER_ID_PLACEHOLDER shown"));
    }
}
