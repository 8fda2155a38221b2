using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: loads a scene, runs one frame, then runs one command a line from standard input, each
/// followed by one frame of 0.02 s.
/// </summary>
public static class Program
{
    public const float Frame = 0.02f;
    const string Help = "commands: scene NAME | click NAME | key NAME | drag DX DY | mouse X Y | wait SECONDS | enter NAME | set OBJECT FIELD VALUE | pref KEY VALUE | show [NAME]";

    public static void Main(string[] args)
    {
        SceneLoader.Load(args.Length > 0 ? args[0] : "PlayOne");
        Engine.Tick(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Runs one command, then one frame.</summary>
    public static void Run(string line)
    {
        // Empty words are dropped, so runs of spaces count once; the word count then picks the
        // case below.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        GameObject go = w.Length > 1 ? Engine.Objects.FirstOrDefault(o => o.name == w[1]) : null;
        // Only these four commands treat the second word as an object name. Scene, key and pref
        // use it as other text.
        if (go == null && w.Length > 1 && new[] { "click", "enter", "set", "show" }.Contains(w[0]))
        {
            Console.WriteLine("no object named " + w[1]);
            return;
        }
        // The key joins the command and its word count, so a wrong number of words ends in the
        // help text and runs no frame.
        switch (w[0] + "/" + w.Length)
        {
            case "scene/2": SceneLoader.Load(w[1]); break;
            case "click/2":
                if (go.GetComponent<Button>()) go.GetComponent<Button>().Click();
                else go.SendMessage("OnClick");
                break;
            // A key name that Enum cannot parse, ignoring case, fails the guard and also falls to
            // the help text.
            case "key/2" when Enum.TryParse(w[1], true, out KeyCode key): Engine.Hold(key); break;
            case "drag/3": Engine.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(w[1]), Number(w[2])) }); break;
            case "mouse/3":
                UICamera.lastEventPosition = new Vector2(Number(w[1]), Number(w[2]));
                UICamera.lastWorldPosition = UICamera.lastEventPosition;
                break;
            case "wait/2":
                // Counting starts at one frame because the tick after the switch ends the wait. So
                // wait 0.1 ticks about four times here and once after. At 0.02 or less, only that
                // closing tick runs.
                for (float t = Frame; t < Number(w[1]); t += Frame)
                    Engine.Tick(Frame);
                break;
            case "enter/2": PlayManager.instance.playerIns.SendMessage("OnTriggerEnter", go.GetComponent<Collider>()); break;
            case "set/4":
                FieldInfo f = null;
                // f is set inside the lambda, so once a component matches it holds that
                // component's public field named w[2]. The first component with such a field is
                // used.
                Component c = go.GetComponents<Component>().FirstOrDefault(x => (f = x.GetType().GetField(w[2])) != null);
                if (c == null) Console.WriteLine(w[1] + " has no field " + w[2]);
                else f.SetValue(c, Convert.ChangeType(w[3], f.FieldType, CultureInfo.InvariantCulture));
                break;
            case "pref/3": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
            case "show/1":
                Console.WriteLine("active: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
                Console.WriteLine("timeScale: " + Time.timeScale);
                Console.WriteLine("prefs: " + string.Join(", ", Engine.Prefs.Select(p => p.Key + "=" + p.Value)));
                break;
            case "show/2": Show(go); break;
            default: Console.WriteLine(Help); return;
        }
        // Held keys and touches are cleared after the frame, so key and drag last exactly one
        // frame.
        Engine.Tick(Frame);
        Engine.Hold();
        Engine.SetTouches();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeInHierarchy ? " (active)" : " (inactive)") + " position " + go.transform.position
            + " euler " + go.transform.eulerAngles + " parent " + (go.transform.parent ? go.transform.parent.name : "none"));
        foreach (Component c in go.GetComponents<Component>())
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + Describe(f.GetValue(c)));
    }

    static string Describe(object value)
    {
        if (value is UnityEngine.Object o)
            return o.name;
        // Strings are enumerable too, so they are excluded to print as text rather than as a list
        // of characters.
        if (value is IEnumerable list && !(value is string))
            return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
        return value == null ? "none" : value.ToString();
    }
}
