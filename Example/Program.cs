/*
 * Drives the game without a player. Start registers the scene builders with Host, loads "Map" and
 * runs two frames, then Main feeds each standard-input line to Run until input ends. Run splits
 * the line into words, dispatches on the first word, and runs one frame afterwards even when the
 * line was empty or the command failed. Pick turns names into active objects for the commands that
 * need one. Send and Convert use reflection to call any instance method, private ones included,
 * with words converted to its parameters. Errors are printed rather than thrown, so one bad line
 * does not end the session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UI;

/// <summary>
/// Does Unity's part for the game's scripts: sets the project settings, loads the "Map" scene, then
/// reads one command a line from standard input and runs a frame after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start("playerprefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string prefsFile)
    {
        Application.productName = "Wall Defense";
        Application.bundleIdentifier = "com.example.walldefense";
        Application.version = "1.0";
        PlayerPrefs.UseFile(prefsFile);
        Host.scenes["Map"] = Scenes.Map;
        Host.scenes["Game"] = Scenes.Game;
        SceneManager.LoadScene("Map");
        Host.Frame();
        Host.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank line yields no words and falls to case
        // null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "press":
                    // N counts from 1 among the matches, so "press btnShop 2" presses the second
                    // active btnShop; an object without a Button ends in an error that the catch
                    // below prints.
                    Pick(words[1], words.Length > 2 ? int.Parse(words[2]) : 1).GetComponent<Button>().onClick.Invoke();
                    break;
                case "touch":
                    EasyTouch.Touch(Pick(words[1]));
                    break;
                case "send":
                    Send(Pick(words[1]), words[2], words.Skip(3).ToArray());
                    break;
                case "popup":
                    // Words that parse as int become ints and the rest stay strings: "popup
                    // NotifyPopup hello" calls ShowPopup<NotifyPopup>(null, "hello"). The type
                    // name must be one that Assembly.GetType accepts, namespace included.
                    object[] param = words.Skip(2).Select(w => int.TryParse(w, out int i) ? i : (object)w).ToArray();
                    typeof(UIController).GetMethod("ShowPopup").MakeGenericMethod(typeof(UIController).Assembly.GetType(words[1]))
                        .Invoke(UIController.Instance, new object[] { null, param });
                    break;
                case "wait":
                    Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    Screen();
                    break;
                default:
                    Console.WriteLine("Commands: press NAME [N], touch NAME, send NAME METHOD [ARG...], popup TYPE [ARG...], wait SECONDS, screen");
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by the called method in
            // TargetInvocationException, so the inner exception carries the useful message.
            Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        Host.Frame();
    }

    /// <summary>
    /// The n-th active object at that path: its first name found as GameObject.Find finds, the rest as Transform.Find.
    /// </summary>
    public static GameObject Pick(string path, int n = 1)
    {
        // The path is split at the first slash only: "UI/ShopPopup/btnClose" matches objects named
        // UI and looks up "ShopPopup/btnClose" under each, which Transform.Find takes as a path.
        string[] parts = path.Split('/', 2);
        var found = Host.Objects(true).Where(g => g.name == parts[0])
            .Select(g => parts.Length > 1 ? g.transform.Find(parts[1])?.gameObject : g)
            .Where(g => g != null && g.activeInHierarchy).ToList();
        if (found.Count < n)
        {
            throw new ArgumentException("no active object " + path + (n > 1 ? " " + n : ""));
        }
        return found[n - 1];
    }

    /// <summary>
    /// Calls the method of that name on a component of the object, each word turned into its parameter's type.
    /// </summary>
    static void Send(GameObject target, string methodName, string[] args)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Walks from the script's own class up to MonoBehaviour, excluding it, so a method
            // declared lower wins over a same-named one above it, and private methods such as
            // Ground.over are reachable.
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    // A single float[] parameter takes every word as one float, so "1 2.5" becomes
                    // {1f, 2.5f}; this check comes before the count test because one array accepts
                    // any number of words.
                    if (ps.Length == 1 && ps[0].ParameterType == typeof(float[]))
                    {
                        m.Invoke(script, new object[] { args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray() });
                        return;
                    }
                    // Otherwise words fill parameters from the left and any missing trailing ones
                    // must be optional: for (int a, string b = "x"), "3" calls with (3, "x"); a
                    // mismatch moves on to the next overload.
                    if (args.Length <= ps.Length && ps.Skip(args.Length).All(p => p.IsOptional))
                    {
                        m.Invoke(script, ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray());
                        return;
                    }
                }
            }
        }
        throw new ArgumentException(target.name + " has no method " + methodName + " taking " + args.Length + " arguments");
    }

    static object Convert(string word, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Pick(word);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // A component parameter reads the word as a path and takes that object's first
            // component of the type, or null if it has none.
            return Pick(word).GetComponent(type);
        }
        // Words go to object parameters as plain strings; other types use ChangeType with the
        // invariant culture, so "1.5" becomes a float on any machine, and a bad word throws.
        return type == typeof(object) ? word : System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints each active object that shows something, then the open popups.
    /// </summary>
    static void Screen()
    {
        var popups = new List<string>();
        foreach (GameObject g in Host.Objects(true))
        {
            string path = g.name;
            // Prepends each parent's name, giving full paths such as "UI/CoinInfo/txtCoin".
            for (Transform t = g.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            if (text != null)
            {
                // Newlines are escaped so each text stays on one output line.
                Console.WriteLine(path + ": \"" + text.text.Replace("\n", "\\n") + "\"");
            }
            if (image != null)
            {
                Console.WriteLine(path + ": image " + Name(image.color) + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.sprite == null ? "" : " sprite " + image.sprite.name));
            }
            if (sprite != null && sprite.sprite != null)
            {
                Console.WriteLine(path + ": sprite " + sprite.sprite.name);
            }
            if (g.GetComponent<Popup>() != null)
            {
                popups.Add(g.name);
            }
        }
        Console.WriteLine("popups open: " + (popups.Count == 0 ? "none" : string.Join(", ", popups)));
    }

    static string Name(Color c)
    {
        var names = new Dictionary<string, Color> { { "white", Color.white }, { "gray", Color.gray }, { "yellow", Color.yellow }, { "green", Color.green } };
        // A color not in the table prints as Color.ToString().
        return names.Where(p => p.Value == c).Select(p => p.Key).DefaultIfEmpty(c.ToString()).First();
    }
}
