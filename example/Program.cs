// The example start: it does the host's part that Unity does for the game. It stores the level that
// the main menu would leave, loads GamePlay, then reads a command a line: a button's handler to
// click, "press" or "release" on the drive pedal, or "wait N" seconds of frames. After each command
// it prints what changed on screen since the last one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The last printed value of each key, such as "Male animator", compared with the next snapshot
    /// so that only changes print.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// Object names present at the last print; a name gone from the scene since then prints as
    /// destroyed.
    /// </summary>
    static HashSet<string> objects = new HashSet<string>();
    /// <summary>
    /// The PlayUI of the scene last printed; a different one means a new scene was loaded.
    /// </summary>
    static PlayUI playUI;

    public static void Main(string[] args)
    {
        // Both arguments are optional, and without them GetInt later gives 0. A non-number throws
        // FormatException and ends the program.
        if (args.Length > 0) PlayerPrefs.SetInt("Level", int.Parse(args[0]));
        if (args.Length > 1) PlayerPrefs.SetInt("Environment", int.Parse(args[1]));
        GamePlayScene.Register();
        Application.LoadLevel("GamePlay");
        // Awake already ran inside LoadLevel; this first frame gives Start and the first Update
        // before anything prints.
        Engine.Frame();
        PrintChanges();
        string line;
        // Stops at the end of input or once a command has loaded another scene.
        while (Application.loadedLevelName == "GamePlay" && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + string.Join(" ", words));
            // A failing command is reported and the loop goes on. Since Do invokes with
            // DoNotWrapExceptions, the handler's own exception type is shown, not
            // TargetInvocationException.
            try
            {
                Do(words);
                // A scene that the command loaded gets its first frame, as Main gives GamePlay.
                if (Find<PlayUI>() != playUI) Engine.Frame();
            }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + " in " + e.TargetSite + ": " + e.Message); }
            PrintChanges();
        }
        if (Application.loadedLevelName != "GamePlay")
            Console.WriteLine(Application.loadedLevelName + " is not part of this project: the scene is empty.");
    }

    /// <summary>
    /// Returns the first match in Engine.Objects order, with hidden objects and disabled components
    /// included, or null if there is none.
    /// </summary>
    static T Find<T>() where T : class
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static void Do(string[] words)
    {
        if (words[0] == "wait")
        {
            // N seconds become round(N / 0.02) frames, so "wait 1.5" runs 75. N is read with a
            // decimal point in any locale, and a missing N throws inside Main's try.
            for (int n = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime); n > 0; n--)
                Engine.Frame();
            return;
        }
        if (words[0] == "press" || words[0] == "release")
        {
            // Unity's event system sends pointer events only to what is on screen.
            var race = Find<Race>();
            if (race == null || !race.gameObject.activeInHierarchy) Console.WriteLine("the pedal is not on screen");
            else if (words[0] == "press") race.OnPointerDown(new PointerEventData());
            else race.OnPointerUp(new PointerEventData());
            return;
        }
        // Looks for a public instance method declared by PlayUI itself, then by AdsScript, with
        // exactly the command's name, case included. Inherited methods do not match, and the
        // method is called with no arguments.
        foreach (var handler in new object[] { Find<PlayUI>(), Find<AdsScript>() })
        {
            var method = handler == null ? null : handler.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null) continue;
            method.Invoke(handler, BindingFlags.DoNotWrapExceptions, null, null, null);
            return;
        }
        Console.WriteLine("unknown command " + words[0] + ": a button's handler of PlayUI or AdsScript, press, release or wait N");
    }

    static void PrintChanges()
    {
        var ui = Find<PlayUI>();
        // A new PlayUI means a new scene, so the old snapshot is dropped and everything visible
        // prints again.
        if (ui != playUI)
        {
            playUI = ui;
            shown.Clear();
            objects.Clear();
            Console.WriteLine("scene " + Application.loadedLevelName + " loaded");
        }
        var now = new Dictionary<string, string>();
        now["scene"] = Application.loadedLevelName;
        now["stored Level"] = PlayerPrefs.GetInt("Level").ToString();
        now["NextPress"] = PlayUI.NextPress.ToString();
        now["IsNextLevelButtonClick"] = PlayUI.IsNextLevelButtonClick.ToString();
        now["time scale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture);
        now["skybox"] = RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name;
        var cameras = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Camera>() != null && o.GetComponent<Camera>().enabled).Select(o => o.name).ToList();
        now["cameras on"] = cameras.Count == 0 ? "none" : string.Join(", ", cameras);
        foreach (var o in Engine.Objects)
        {
            // Objects with the same name share one key, and the later one in Engine.Objects wins.
            now[o.name] = o.activeInHierarchy ? "shown" : "hidden";
            // A hidden object's details are left out of the snapshot, so they print again when it
            // reappears.
            if (!o.activeInHierarchy) continue;
            var text = o.GetComponent<Text>();
            if (text != null) now[o.name + " text"] = text.enabled ? "\"" + text.text + "\"" : "off";
            var slider = o.GetComponent<Slider>();
            if (slider != null) now[o.name + " gauge"] = slider.value.ToString(CultureInfo.InvariantCulture);
            var animator = o.GetComponent<Animator>();
            if (animator != null)
                now[o.name + " animator"] = (animator.enabled ? "on" : "off") + string.Concat(new[] { "Walk", "Sit", "DoorClose" }.Where(animator.GetBool).Select(flag => ", " + flag));
            var audio = o.GetComponent<AudioSource>();
            // Play sets isPlaying only when a clip is set, so clip is not null here.
            if (audio != null) now[o.name + " plays"] = audio.isPlaying ? audio.clip.name : "off";
            foreach (var walker in new MonoBehaviour[] { o.GetComponent<WayPointMove>(), o.GetComponent<WalkAndSit>() }.Where(b => b != null))
            {
                now[o.name + " " + walker.GetType().Name] = walker.enabled ? "on" : "off";
                now[o.name + " at"] = o.transform.position.ToString();
            }
        }
        // A name counts as destroyed only if no object of that name is left.
        foreach (var name in objects.Where(name => !Engine.Objects.Any(o => o.name == name)))
            Console.WriteLine("  " + name + ": destroyed");
        foreach (var item in now)
        {
            string before;
            shown.TryGetValue(item.Key, out before);
            // A new key prints unless its value is "hidden" or "off", so the first load lists only
            // what is shown. A key that disappears prints nothing.
            if (item.Value != before && (before != null || (item.Value != "hidden" && item.Value != "off")))
                Console.WriteLine("  " + item.Key + ": " + item.Value);
        }
        shown = now;
        objects = new HashSet<string>(Engine.Objects.Select(o => o.name));
    }
}
