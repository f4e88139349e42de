// The start program: plays the host's part for the game's scripts. It opens the saved prefs, builds
// the scenes (Scenes.cs), opens "Init" and turns each typed line into frames, axes, touches and
// button presses; it stops at the end of input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The prefs file is the first argument or, with none, prefs.txt under BallGame in the
        // user's local application data folder; PlayerPrefs writes each change back to it, so a
        // run alters the file it was given.
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BallGame", "prefs.txt"));
        // Lines are handled one at a time until ReadLine gives null at the end of input.
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Starts the game as the device does: the saved prefs, then the Init scene.</summary>
    public static void Start(string prefsFile)
    {
        // Prefs are opened before any scene is registered or loaded, so the saved values are in
        // place when the Init scene is built.
        PlayerPrefs.Open(prefsFile);
        Scenes.Register();
        // LoadScene finds "Init" among the builders that Register has just added.
        SceneManager.LoadScene("Init");
    }

    public static void Command(string line)
    {
        // Runs of spaces are dropped, so the first word is always the command and a blank line
        // gives an empty array.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers are read in the invariant culture, so "0.5" parses the same under any system
        // locale; a missing word throws IndexOutOfRangeException and a bad number FormatException,
        // both caught below.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            // An empty array gives null here, so a blank line does nothing.
            switch (w.FirstOrDefault())
            {
                case null: break;
                case "wait": Engine.Run(F(1)); break;
                case "tap": Tap(w[1], w.Length > 2 ? w[2] : null); break;
                // Both axes are set together and stay held until the next axis command; SetAxis
                // clamps them, so "axis 2 -0.5" holds Horizontal at 1 and Vertical at -0.5.
                case "axis": Input.SetAxis("Horizontal", F(1)); Input.SetAxis("Vertical", F(2)); break;
                // Touch, drag and release each run one frame right after setting the touch, so
                // that frame sees the new phase; a release with no finger down leaves the touches
                // as they are but still runs the frame.
                case "touch": Input.SetTouch(TouchPhase.Began, new Vector2(F(1), F(2))); Engine.Frame(); break;
                case "drag": Input.SetTouch(TouchPhase.Moved, new Vector2(F(1), F(2))); Engine.Frame(); break;
                case "release": Input.SetTouch(TouchPhase.Ended); Engine.Frame(); break;
                case "show": Show(); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            // Only these three read errors are caught; any other exception leaves Command and ends
            // the loop in Main.
            Console.WriteLine("Cannot read: " + line);
        }
    }

    /// <summary>Presses a button: in one frame, calls the public method of the scene's component of that type.</summary>
    static void Tap(string target, string arg)
    {
        // The target is "Type.Method"; without a dot parts[1] throws IndexOutOfRangeException,
        // which Command reports as "Cannot read".
        string[] parts = target.Split('.');
        // The type is looked up by full name, namespace included, in the assembly that holds Gui.
        Type type = typeof(Gui).Assembly.GetType(parts[0]);
        MethodInfo method = type?.GetMethod(parts[1]);
        // With several objects of the type, the first one FindObjectsOfType returns is used.
        var component = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        if (component == null || method == null)
        {
            Console.WriteLine("Nothing to tap: " + target);
            return;
        }
        // Every parameter gets the same single word converted to its type: for a method with one
        // int parameter, a second word "2" becomes 2; a method without parameters ignores the
        // word, and a value-type parameter with no word throws InvalidCastException, reported as
        // "Cannot read".
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Engine.Frame(() =>
        {
            // Reflection wraps what the script throws in TargetInvocationException; logging the
            // inner exception shows the script's own error and keeps the host running.
            try { method.Invoke(component, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        });
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + SceneManager.current);
        foreach (RectTransform ui in UnityEngine.Object.FindObjectsOfType(typeof(RectTransform)))
        {
            Text text = ui.GetComponent<Text>();
            Image image = ui.GetComponent<Image>();
            // Newlines in a text are escaped so each UI object prints on one line; fill is shown
            // only below 1, with two decimals, so a bar at half fill ends in " 0.50".
            Console.WriteLine("  " + ui.gameObject.name + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\" " + text.color : "")
                + (image?.sprite != null ? " [" + image.sprite.name + "]" : "") + (image != null ? " " + image.color : "")
                + (image != null && image.fillAmount < 1f ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
        }
        foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera))) Console.WriteLine("Camera: " + cam.gameObject.name + " " + cam.transform.position);
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        if (ball != null) Console.WriteLine("Ball: " + ball.transform.position + " " + ball.GetComponent<Renderer>().material.name);
        GameObject shadow = GameObject.FindGameObjectWithTag("Shadow");
        if (shadow != null) Console.WriteLine("Shadow: " + shadow.transform.position);
        foreach (GameObject tile in GameObject.FindGameObjectsWithTag("Road"))
            Console.WriteLine("Tile: " + tile.name + " " + tile.transform.position + " " + tile.GetComponent<Renderer>().material.GetColor("_Color"));
        foreach (GameObject crystal in GameObject.FindGameObjectsWithTag("Collect")) Console.WriteLine("Crystal: " + crystal.transform.position);
        // Sound reads "on" at 0, the only value at which Audio plays.
        Console.WriteLine($"Prefs: level {Prefs.GameLevel}, score {Prefs.GameScore}, ball {Prefs.GameSelectedBall}, sound {(Prefs.GameSound == 0 ? "on" : "off")}, camera {Prefs.GameCamera}, no-ads {Prefs.NoAds}");
    }
}
