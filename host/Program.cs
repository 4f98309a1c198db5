// The start: a console program that plays the engine's part (Unity is not rebuilt here).
// It builds the first scene ("Lobby") from the scene table in Scenes.cs, runs frames of a fixed step,
// and feeds the input read from standard input (or from a file named on the command line), one command a line:
//   wait S | show [PATH] | tap PATH[#N] | mouse X Y S | key NAME | quit
// Every Debug.Log line the game writes is printed. Nothing here holds game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scenes.Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (!Run(line))
            {
                break;
            }
        }
        return 0;
    }

    // Runs one command; false ends the program.
    public static bool Run(string line)
    {
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                Engine.Run(Number(arg));
                break;
            case "show":
                Console.Write(Show(arg));
                break;
            case "tap":
                Tap(arg);
                break;
            case "mouse":
                string[] m = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Input.SetMousePosition(new Vector3(Number(m[0]), Number(m[1]), 0));
                Input.SetMouseButton(true);
                Engine.Run(Number(m[2]));
                Input.SetMouseButton(false);
                Engine.Frame();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.Frame();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                break;
        }
        return true;
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Invokes the Button on the active object found at PATH, then runs a frame.
    public static void Tap(string path)
    {
        // PATH#N picks the Nth (from 1) of several active objects at PATH, such as the clones of a list
        int hash = path.LastIndexOf('#');
        List<GameObject> found = Find(hash < 0 ? path : path.Substring(0, hash));
        if (hash >= 0)
        {
            int n = int.Parse(path.Substring(hash + 1));
            found = found.Count >= n && n > 0 ? found.GetRange(n - 1, 1) : new List<GameObject>();
        }
        if (found.Count != 1)
        {
            Console.WriteLine(found.Count == 0 ? "no active object at " + path : "ambiguous: " + string.Join(", ", found.Select(PathOf)));
            return;
        }
        UnityEngine.UI.Button button = found[0].GetComponent<UnityEngine.UI.Button>();
        if (button == null || !button.interactable || !button.enabled)
        {
            Console.WriteLine("no interactable button at " + PathOf(found[0]));
            return;
        }
        button.onClick.Invoke();
        Engine.Frame();
    }

    // Active objects whose hierarchy path ends with PATH.
    public static List<GameObject> Find(string path)
    {
        string[] want = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        return Active().Where(g => EndsWith(g.transform, want)).ToList();
    }

    static bool EndsWith(Transform t, string[] want)
    {
        for (int i = want.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name != want[i])
            {
                return false;
            }
        }
        return true;
    }

    static IEnumerable<GameObject> Active()
    {
        foreach (GameObject root in Engine.Roots())
        {
            foreach (GameObject g in Walk(root.transform))
            {
                yield return g;
            }
        }
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            yield break;
        }
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (GameObject g in Walk(t.GetChild(i)))
            {
                yield return g;
            }
        }
    }

    public static string PathOf(GameObject g)
    {
        string path = g.name;
        for (Transform t = g.transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    // The active objects under PATH (all by default), with their texts and which hold buttons.
    public static string Show(string path)
    {
        StringBuilder sb = new StringBuilder();
        IEnumerable<GameObject> tops = path.Length == 0 ? Engine.Roots() : Find(path);
        foreach (GameObject top in tops)
        {
            int depth0 = Depth(top.transform);
            foreach (GameObject g in Walk(top.transform))
            {
                sb.Append(new string(' ', 2 * (Depth(g.transform) - depth0))).Append(g.name);
                UnityEngine.UI.Button b = g.GetComponent<UnityEngine.UI.Button>();
                if (b != null)
                {
                    sb.Append(b.interactable ? " [button]" : " [button, off]");
                }
                string text = TextOf(g);
                if (!string.IsNullOrEmpty(text))
                {
                    sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                }
                sb.Append('\n');
            }
        }
        return sb.ToString();
    }

    static string TextOf(GameObject g)
    {
        TMPro.TMP_Text tmp = g.GetComponent<TMPro.TMP_Text>();
        if (tmp != null)
        {
            return tmp.text;
        }
        UnityEngine.UI.Text text = g.GetComponent<UnityEngine.UI.Text>();
        return text != null ? text.text : null;
    }

    static int Depth(Transform t)
    {
        int d = 0;
        for (; t.parent != null; t = t.parent)
        {
            d++;
        }
        return d;
    }
}
