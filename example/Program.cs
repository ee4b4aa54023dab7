// The host's part, played by a console program: it loads the first scene, runs the frames and takes
// the player's touches as typed commands, one a line (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CnControls;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Each command line from standard input becomes one or more engine frames, so the console stands
/// in for the player's touches and buttons.
/// </summary>
public static class Program
{
    /// <summary>
    /// Keeps going after a failing command: the error is printed and the next line is read.
    /// </summary>
    public static void Main()
    {
        Load();
        string line;
        // Stops at the end of input, when ReadLine gives null, or once Application.Quit has set
        // Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // GetBaseException unwraps the TargetInvocationException from a reflected call, so the
            // game script's own message is printed.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine($"cannot run \"{line}\": {e.GetBaseException().Message}"); }
        }
    }

    public static void Load()
    {
        // Builders must be registered first, because Start looks the scene up by name.
        Scenes.Register();
        Engine.Start("splash");
    }

    /// <summary>Runs one command; a name with spaces is written in double quotes.</summary>
    public static void Execute(string line)
    {
        // A quoted word keeps its inner text without the quotes, so `print "level 1"` gives
        // ["print", "level 1"]; runs of spaces outside quotes only separate words.
        string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (w.Length == 0) return;
        // Everything after the command, rejoined with single spaces, so `gui Play` and `print
        // "level 1"` both pass one name on.
        string rest = string.Join(" ", w.Skip(1));
        // Looked up only when a second word exists; call and send require it to be found.
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        switch (w[0])
        {
            case "wait" when w.Length == 2:
                // Runs Math.Round(seconds / 0.02) frames, so "wait 1" runs 50 frames and "wait
                // 0.01" none.
                Engine.Run(double.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "axis" when w.Length == 3:
                // The value stays until set again or until Engine.Start clears all axes.
                CnInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
                return;
            case "gui" when w.Length > 1:
                // One frame in which GUI.Button returns true only for a button whose text equals
                // the rest of the line.
                Engine.Frame(guiButton: rest);
                return;
            case "print" when w.Length > 1:
                // Engine.Any takes the first object with that name, active or not.
                Print(Engine.Any(rest));
                return;
            case "call" when w.Length >= 3 && target != null:
                // Components are tried in order, and the first one with a public instance method
                // of that name is used.
                foreach (Component c in target.GetComponents<Component>())
                {
                    MethodInfo m = c.GetType().GetMethod(w[2], BindingFlags.Public | BindingFlags.Instance);
                    if (m == null) continue;
                    // The words after the method name are converted to its parameter types in
                    // order. Too few words throw, and Main catches that. Extra words are ignored.
                    object[] args = m.GetParameters().Select((p, i) => Convert.ChangeType(w[3 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    // Invoked as the frame's touch, after FixedUpdate and before Update.
                    Engine.Frame(() => m.Invoke(c, args));
                    return;
                }
                Console.WriteLine($"no method {w[2]} on {w[1]}");
                return;
            case "send" when w.Length == 4 && target != null && GameObject.Find(w[3]) != null:
                Collider other = GameObject.Find(w[3]).GetComponent<Collider>();
                // OnControllerColliderHit receives a hit wrapping the other object's collider. Any
                // other message receives the collider itself, which is null if the other object
                // has none.
                object arg = w[2] == "OnControllerColliderHit" ? new ControllerColliderHit { collider = other } : other;
                Engine.Frame(() => target.SendMessage(w[2], arg));
                return;
            // Reached when a call or send guard above fails, whether on the word count or on a
            // missing object.
            case "call":
            case "send":
                Console.WriteLine("no such object: " + line);
                return;
        }
        // Also reached by a known command with the wrong number of words, such as "wait" alone.
        Console.WriteLine("unknown command: " + line);
    }

    /// <summary>
    /// Prints the object's line, then each component except Transform, with the public fields and
    /// properties its own classes declare.
    /// </summary>
    static void Print(GameObject g)
    {
        if (g == null)
        {
            Console.WriteLine("no such object");
            return;
        }
        Console.WriteLine($"{g.name} ({(g.activeSelf ? "active" : "inactive")}) at {g.transform.position}, children: {Show(Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject))}");
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine($"  {c.GetType().Name}{(c is Behaviour b && !b.enabled ? " (disabled)" : "")}");
            // Walks up the base types and stops at the engine's component classes, so only
            // game-declared members are listed. DeclaredOnly keeps each member from being printed
            // again at every level.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
                foreach (FieldInfo f in t.GetFields(all)) Console.WriteLine($"    {f.Name} = {Show(f.GetValue(c))}");
                foreach (PropertyInfo p in t.GetProperties(all)) Console.WriteLine($"    {p.Name} = {Show(p.GetValue(c))}");
            }
        }
    }

    /// <summary>
    /// Order matters: destroyed objects test false and show as null. GameObject and Material come
    /// before the general Object case, and string comes before IEnumerable so text is not printed
    /// character by character.
    /// </summary>
    static string Show(object v) => v switch
    {
        null => "null",
        Object o when !o => "null",
        GameObject g => g.name + (g.activeSelf ? "" : " (inactive)"),
        Material m => $"{m.name} ({Show(m.mainTexture)})",
        Object o => o.name,
        string s => s,
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]",
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };
}
