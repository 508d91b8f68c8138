// The start: plays the engine's part, building the three scenes in code and running frames on typed input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of one simulated frame in unscaled seconds. 1/32 is exact in binary, so "wait 1" adds
    /// it 32 times without drift and runs exactly 32 frames.
    /// </summary>
    const float Step = 1 / 32f;

    public static void Main()
    {
        Boot();
        // The loop ends when Application.Quit clears isPlaying or when standard input runs out.
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null) Do(line);
    }

    // A fresh run: nothing saved, time running, scene 0 loaded.
    public static void Boot()
    {
        // The array index is the build index passed to LoadScene and LoadLevel: 0 is the menu, 1
        // is level select and 2 is gameplay.
        SceneManager.scenes = new Action[] { MainMenu, LevelSelect, Gameplay };
        // Clears saved ints, so each Boot starts with no progress, including the one the tests
        // make for every test.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Missing words throw IndexOutOfRangeException and bad numbers throw FormatException. Both
        // end in the single "can't read" line, as an unknown command does.
        try
        {
            switch (w[0])
            {
                // An optional third word becomes the int argument, so "tap LevelPlay 3" sends 3.
                // Without it, the method is called with no arguments.
                case "tap": Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : null); break;
                case "key": Hold(Enum.Parse<KeyCode>(w[1])); break;
                case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
                // Runs frames until the summed steps reach the time. For example, "wait 0.1" runs
                // four frames, since 0.09375 is still below 0.1, which is 0.125 s of game time at
                // scale 1.
                case "wait": for (float t = 0, s = float.Parse(w[1]); t < s; t += Step) SceneManager.Frame(Step); break;
                case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
                case "show": Show(); break;
                default: throw new FormatException();
            }
        }
        catch (Exception) { Console.WriteLine("can't read: " + line); }
    }

    // As a UI button: the first active object whose script has the public method receives it.
    static void Tap(string name, int? arg)
    {
        // DeclaredOnly matches only methods declared on the script's own class, not inherited
        // ones. First throws when no active object matches, and Do reports that as unreadable.
        // Every script on the matched object then receives the message.
        SceneManager.objects.First(o => o.activeSelf && o.GetComponents<MonoBehaviour>()
            .Any(b => b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null))
            .SendMessage(name, arg);
        // No frame runs here; only a scene change that the handler requested is applied at once.
        SceneManager.EndOfFrame();
    }

    static void Hold(KeyCode key)
    {
        // The key reads as held for exactly one frame and is then released.
        Input.keys.Add(key);
        SceneManager.Frame(Step);
        Input.keys.Remove(key);
    }

    static void Show()
    {
        Console.WriteLine($"scene {Application.loadedLevel}, time scale {Time.timeScale}, sound {(AudioListener.pause ? "paused" : "on")}");
        foreach (var o in SceneManager.objects.Where(o => o.activeSelf))
            Console.WriteLine($"  {o.name} at {o.transform.position} scale {o.transform.localScale} rotation {o.transform.rotation.eulerAngles}"
                + string.Concat(o.GetComponents<Component>().Select(Describe)));
    }

    /// <summary>
    /// Only these component kinds add text, and a sound is listed only while isPlaying is set.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        tk2dTextMesh t => $", text \"{t.text}\"",
        tk2dClippedSprite s => $", ClipRect {s.ClipRect}",
        Button b => b.enabled ? ", button enabled" : ", button disabled",
        AudioSource a when a.isPlaying => ", sound playing",
        _ => ""
    };

    static void MainMenu()
    {
        // These positions are set before LoadScene wakes the scripts, so Awake and Start read
        // them.
        var m = Script<MainManueController>("");
        m.logo.transform.position = new Vector3(0, 5, 0);
        m.Play.transform.position = new Vector3(0, -4, 0);
        m.rateus.transform.position = new Vector3(0, -4, 0);
        m.AfterExit.transform.position = new Vector3(0, 24, 0);
    }

    static void LevelSelect()
    {
        var l = Script<LevelManager>("rings Rrings loadingpanel Racemood StuntMood CSelection");
        // Every level starts with a disabled Button. The tests count a level as open when its lock
        // is inactive and this flag has been enabled.
        foreach (var level in l.Levels.Concat(l.RLevels)) level.AddComponent<Button>().enabled = false;
        l.fill.AddComponent<tk2dClippedSprite>();
    }

    static void Gameplay()
    {
        // Objects named in this list start inactive.
        var c = Script<Controller>("Levels RLevels PausPopUp TimeOver RaceMood StuntMood respawnbtn respawnbtn2 position timer");
        // The book script sits on the StuntMood object and gets its own named objects, all of them
        // active, through Wire.
        Wire(c.StuntMood.AddComponent<BookReadingScript>(), "");
        c.StuntMood.AddComponent<AudioSource>();
        Script<ArrowControl>("arrow1 arrow2 arrow3");
        Script<CheckRotate>("");
        Script<MouseOrbit>("");
    }

    /// <summary>
    /// The holder object is named after the type, which is how the tests find MouseOrbit and
    /// CheckRotate by name.
    /// </summary>
    static T Script<T>(string hidden) where T : MonoBehaviour, new() => Wire(new GameObject(typeof(T).Name).AddComponent<T>(), hidden);

    // Gives each public field an object named after it; those named in hidden start inactive.
    static T Wire<T>(T script, string hidden)
    {
        // An empty list splits to one empty word, which matches no field name, so nothing is
        // hidden.
        bool on(string name) => !hidden.Split(' ').Contains(name);
        foreach (var f in typeof(T).GetFields())
        {
            // Array fields get eight objects named like "Levels[0]", and the hidden list covers
            // the whole array. Transform and text fields always start active, and fields of any
            // other type are left unset.
            if (f.FieldType == typeof(GameObject[]))
                f.SetValue(script, Enumerable.Range(0, 8).Select(i => Make($"{f.Name}[{i}]", on(f.Name))).ToArray());
            else if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name, on(f.Name)));
            else if (f.FieldType == typeof(Transform)) f.SetValue(script, Make(f.Name, true).transform);
            else if (f.FieldType == typeof(tk2dTextMesh)) f.SetValue(script, Make(f.Name, true).AddComponent<tk2dTextMesh>());
        }
        return script;
    }

    static GameObject Make(string name, bool active)
    {
        // The GameObject constructor also adds the object to SceneManager.objects, so it joins the
        // current scene.
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }
}
