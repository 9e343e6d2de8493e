/*
 * Runs the game without a screen, driven from standard input: options pick the first scene, the
 * build type and a preferences file, and then each input line goes to Run until quit is requested
 * or the input ends. Run turns a command into input for the game, such as a button click, a
 * pointer drag, a key press or a slider value, and calls EngineLoop.Step after it; other commands
 * read or write members through Loader. Active and Find look up components on active objects, and
 * Show prints the open screens of each ScreenManager plus a status line read from the game's
 * singletons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads the first one and plays the part of the screen and the
/// player's hands, one command a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Path given with --prefs; when it is set, PlayerPrefs are loaded from it before the first
    /// scene starts and written back once the command loop has ended.
    /// </summary>
    static string sPrefsFile;

    public static int Main(string[] args)
    {
        string scene = "Splash";
        // Options come in name-value pairs; a last word without a value is not read, and any
        // unknown name prints the usage and exits with code 2 before a scene loads.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--scene") scene = args[i + 1];
            else if (args[i] == "--build") ExternalInterfaceHandler.Instance.BuildType = (eEXTERNAL_Build_Type)Enum.Parse(typeof(eEXTERNAL_Build_Type), args[i + 1], true);
            else if (args[i] == "--prefs") sPrefsFile = args[i + 1];
            else { Console.Error.WriteLine("usage: host [--scene NAME] [--build TYPE] [--prefs FILE]"); return 2; }
        }
        // Loaded before Start, so the stored values are in place when the first scene is built.
        if (sPrefsFile != null) PlayerPrefs.LoadFrom(sPrefsFile);
        Start(scene);
        // The loop below ends when quit has been requested or when standard input runs out.
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
        // When the input ends first, Application.Quit is still called, so the run closes through
        // the same call as a quit command.
        if (!EngineLoop.QuitRequested) Application.Quit();
        // Saved after the quit call, so the file holds what PlayerPrefs contain at that point.
        if (sPrefsFile != null) PlayerPrefs.SaveTo(sPrefsFile);
        return 0;
    }

    /// <summary>
    /// Each scene is registered with its name, build index and the method that builds its objects;
    /// all three are registered before the load, so the other two are already known when the first
    /// one starts.
    /// </summary>
    public static void Start(string scene)
    {
        EngineLoop.RegisterScene("Splash", 0, SplashScene.Build);
        EngineLoop.RegisterScene("SideControl", 1, SideControlScene.Build);
        EngineLoop.RegisterScene("InputTest", 2, InputTestScene.Build);
        EngineLoop.LoadScene(scene);
    }

    /// <summary>Runs one command line; what it shows goes to the console.</summary>
    public static void Run(string line)
    {
        // A null separator list splits on any whitespace, and empty entries are dropped, so
        // repeated spaces do not shift the word positions.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing, so a command file can carry comments.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        CultureInfo inv = CultureInfo.InvariantCulture;
        try
        {
            switch (w[0])
            {
                // The number goes to EngineLoop.Run as given.
                case "wait": EngineLoop.Run(float.Parse(w[1], inv)); break;
                // The button name is every word after tap, rejoined with single spaces, so a name
                // such as Tap To Play works.
                case "tap": Tap(string.Join(" ", w, 1, w.Length - 1)); break;
                case "drag":
                    // Four numbers give the start and end points; z stays 0.
                    Drag(new Vector3(float.Parse(w[1], inv), float.Parse(w[2], inv)), new Vector3(float.Parse(w[3], inv), float.Parse(w[4], inv)));
                    break;
                // The KeyCode name is matched without regard to letter case, and one Step follows
                // so the game sees the press.
                case "key": EngineLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineLoop.Step(); break;
                // All words but the last form the name and the last is the value: slide Music 0.5
                // sets the control named Music to 0.5.
                case "slide": Slide(string.Join(" ", w, 1, w.Length - 2), float.Parse(w[w.Length - 1], inv)); break;
                case "set":
                    {
                        // The component is found by its short type name, e.g. set SoundHandler
                        // _MusicVolume 0.5.
                        Component c = Find(w[1]);
                        // The words after the field name are rejoined and parsed for the member's
                        // declared type, so "1, 2, 3" gives a Vector3 when the member is one.
                        object value = Loader.Parse(Loader.MemberType(c, w[2]), string.Join(" ", w, 3, w.Length - 3));
                        Loader.Set(c, w[2], value);
                        // The value is read back instead of echoed, so the output shows what a
                        // property setter actually stored.
                        Console.WriteLine(w[1] + "." + w[2] + " = " + Loader.Json(Loader.Get(c, w[2])));
                        break;
                    }
                case "get":
                    {
                        // A dotted path opens a referenced object, as the inspector does (e.g. _MaBasketBall.mainTexture).
                        object value = Find(w[1]);
                        // Each dotted part is read from the value the part before it returned.
                        foreach (string field in w[2].Split('.')) value = Loader.Get(value, field);
                        Console.WriteLine(w[1] + "." + w[2] + " = " + Loader.Json(value));
                        break;
                    }
                case "show": Console.Write(Show()); break;
                case "quit": Application.Quit(); break;
                // Any other word prints the list of commands.
                default: Console.WriteLine("commands: wait S | tap NAME | drag X1 Y1 X2 Y2 | key NAME | slide NAME V | set C F V | get C F | show | quit"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is MissingMemberException || e is OverflowException)
        {
            // These exception types come from bad command text: unparsable numbers, missing words,
            // unknown names, enum values or members, and values out of range; the line is reported
            // and skipped.
            Console.WriteLine("cannot run '" + line.Trim() + "': " + e.Message);
        }
        // As the engine does, an exception in a handler a command set off (a click, a slider, a setter) is printed and play goes on.
        catch (Exception e) { Debug.LogException(e is System.Reflection.TargetInvocationException ? e.InnerException : e); }
    }

    /// <summary>
    /// FindObjectsOfType returns only active GameObjects, but GetComponents on each also returns
    /// disabled components, so callers test enabled themselves where it matters.
    /// </summary>
    static List<T> Active<T>() where T : Component
    {
        List<T> found = new List<T>();
        foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            found.AddRange(go.GetComponents<T>());
        return found;
    }

    static Component Find(string type)
    {
        // When several objects carry the type, the one used depends on the order FindObjectsOfType
        // returns; only the short class name is compared.
        foreach (Component c in Active<Component>()) if (c.GetType().Name == type) return c;
        throw new ArgumentException("no active " + type);
    }

    /// <summary>
    /// Every button of that name on an active object is checked: the last usable match becomes the
    /// target, and when none is usable the message gives the reason found for the last match that
    /// failed.
    /// </summary>
    static void Tap(string name)
    {
        string why = "no button '" + name + "' is on screen";
        Button target = null;
        foreach (Button b in Active<Button>())
        {
            if (b.name != name) continue;
            if (!b.enabled) why = "'" + name + "' is disabled";
            else if (!b.interactable) why = "'" + name + "' is not interactable";
            else target = b;
        }
        if (target == null) { Console.WriteLine(why); return; }
        // Step runs in finally, so the loop advances even when a click handler throws; the
        // exception still reaches Run's handlers.
        try { target.onClick.Invoke(); }
        finally { EngineLoop.Step(); }
    }

    /// <summary>
    /// Presses at from, moves in eight equal steps with a Step after each, and releases at to: ten
    /// Steps in all. From (0,0) to (80,0) the held pointer passes x = 10, 20, ... 80 before the
    /// release.
    /// </summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        const int moves = 8;
        EngineLoop.SetMouse(from, true);
        EngineLoop.Step();
        for (int i = 1; i <= moves; i++) { EngineLoop.SetMouse(Vector3.Lerp(from, to, i / (float)moves), true); EngineLoop.Step(); }
        EngineLoop.SetMouse(to, false);
        EngineLoop.Step();
    }

    static void Slide(string name, float value)
    {
        // Sliders are searched before scrollbars, so a Slider wins when both have the name.
        // Setting value goes through the control's own setter, which clamps it to the control's
        // range and raises its change event.
        foreach (Slider s in Active<Slider>()) if (s.name == name) { s.value = value; EngineLoop.Step(); return; }
        foreach (Scrollbar s in Active<Scrollbar>()) if (s.name == name) { s.value = value; EngineLoop.Step(); return; }
        Console.WriteLine("no slider '" + name + "' is on screen");
    }

    /// <summary>The open screens of each ScreenManager with their texts and buttons, then the status.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (ScreenManager m in Active<ScreenManager>())
            foreach (GUIItemsManager screen in m.GetCurrentManagers)
            {
                // Screens that are destroyed or inactive are skipped even while the manager still
                // lists them.
                if (!screen || !screen.gameObject.activeInHierarchy) continue;
                sb.Append("[").Append(m.name).Append("] ").Append(screen.name).Append('\n');
                List<string> texts = new List<string>();
                // Without includeInactive, only texts on active objects are collected.
                foreach (Text t in screen.GetComponentsInChildren<Text>())
                    if (t.enabled && t.text.Trim() != "") texts.Add(t.text.Trim().Replace("\n", " "));
                if (texts.Count > 0) sb.Append("  texts: ").Append(string.Join(" | ", texts)).Append('\n');
                List<string> buttons = new List<string>();
                foreach (Button b in screen.GetComponentsInChildren<Button>())
                    buttons.Add(b.interactable && b.enabled ? b.name : "(" + b.name + ")");
                if (buttons.Count > 0) sb.Append("  buttons: ").Append(string.Join(" ", buttons)).Append('\n');
            }
        sb.Append(Status()).Append('\n');
        return sb.ToString();
    }

    /// <summary>
    /// Each part appears only when its singleton exists: coins and score need DataHandler, time or
    /// balls and the game state need both it and BBGameManager, and music needs SoundHandler with a
    /// music source; the static menu state is printed in every case.
    /// </summary>
    static string Status()
    {
        StringBuilder sb = new StringBuilder("status:");
        DataHandler data = DataHandler._instance;
        if (data) sb.Append(" coins ").Append(data._TotalCoins).Append(" score ").Append(data._CurrentScore);
        BBGameManager game = BBGameManager.sInstance;
        if (game && data)
        {
            // Time Attack shows the remaining time rounded up, so 4.2 prints as 5; other modes
            // show the balls left.
            if (game._eGameTypes == eGameTypes.TimeAttack) sb.Append(" time ").Append(Mathf.CeilToInt(data._Timeremains));
            else sb.Append(" balls ").Append(data._BallsRemaining);
            sb.Append(" state ").Append(game._eGameState).Append(" mode ").Append(game._eGameTypes);
        }
        sb.Append(" menu-state ").Append(BBGameManager._siGameState);
        SoundHandler sound = SoundHandler.instance;
        if (sound && sound._MusicSource)
        {
            AudioSource music = sound._MusicSource;
            sb.Append(" music ").Append(music.clip ? music.clip.name : "none").Append(music.isPlaying ? "" : " (stopped)");
            // Volumes print with at most two decimals in the invariant culture: 0.5 prints as 0.5
            // and 1 prints as 1.
            sb.Append(" music-volume ").Append(sound._MusicVolume.ToString("0.##", CultureInfo.InvariantCulture));
            sb.Append(" sound-volume ").Append(sound._SoundVolume.ToString("0.##", CultureInfo.InvariantCulture));
        }
        return sb.ToString();
    }
}
