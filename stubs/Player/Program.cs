// Stand-in for the engine's player: starts the game in scene Menu and takes typed commands, one a
// line, from a script file or standard input, printing what each did.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text: Main reads options (--prefs, --rooms, --seed, otherwise a script
/// path), opens the prefs file and calls Start, which routes engine logging to the output,
/// registers the scenes and loads Menu. Each input line then goes to Run, which echoes it and
/// dispatches on its first word: load a scene, advance time, call a public method on the first live
/// instance of a type, press a GUI button, set a Text, read a field or property, or list live
/// objects. Format and index errors print as error lines instead of stopping the run.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-prefs.txt"), script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[++i];
            else if (args[i] == "--rooms") MasterServer.HostListFile = args[++i];
            else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
            else script = args[i];
        }
        PlayerPrefs.Open(prefs);
        Start(Console.Out);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        for (string line; (line = input.ReadLine()) != null;) Run(line, Console.Out);
        return 0;
    }

    /// <summary>Registers the scenes and opens Menu.</summary>
    public static void Start(TextWriter output)
    {
        Engine.Log = output.WriteLine;
        Scenes.Register();
        Run("scene Menu", output);
    }

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            output.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "scene":
                    SceneManager.LoadScene(rest);
                    Loaded();
                    output.WriteLine($"scene {SceneManager.GetActiveScene().name}");
                    break;
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    output.WriteLine($"waited {rest} s");
                    break;
                case "click":
                    Click(rest, output);
                    break;
                case "gui":
                    output.WriteLine(GUI.Press(rest) ? $"pressed {rest}" : $"error: no button {rest}");
                    break;
                case "text":
                    string[] t = rest.Split(' ', 2);
                    Text text = Engine.Live().FirstOrDefault(g => g.name == t[0])?.GetComponent<Text>();
                    if (text == null) output.WriteLine($"error: no text {t[0]}");
                    else output.WriteLine($"{t[0]} = {text.text = (t.Length > 1 ? t[1] : "")}");
                    break;
                case "get":
                    Get(rest, output);
                    break;
                case "show":
                    foreach (GameObject g in Engine.Live())
                        output.WriteLine($"{g.name} [{g.tag}] {g.transform.position}");
                    break;
                default:
                    output.WriteLine($"error: unknown command {words[0]}");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine($"error: {e.Message}");
        }
    }

    /// <summary>A scene that a command asked for is built and shows its first frame, as a user sees it.</summary>
    static void Loaded()
    {
        if (Engine.LoadPending()) Engine.Frame();
    }

    /// <summary>A type of the game, else of the engine (such as Network or Camera).</summary>
    static Type Find(string name) => Scenes.Script(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);

    /// <summary>The first active component of that type.</summary>
    static Component FirstOf(Type type) => Engine.Live().Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);

    static void Click(string rest, TextWriter output)
    {
        string[] w = rest.Split(' ');
        string[] tm = w[0].Split('.');
        Type type = tm.Length == 2 ? Find(tm[0]) : null;
        if (type == null) { output.WriteLine($"error: no type {tm[0]}"); return; }
        if (!(FirstOf(type) is MonoBehaviour target)) { output.WriteLine($"error: no active {tm[0]}"); return; }
        MethodInfo m = type.GetMethod(tm[1], BindingFlags.Public | BindingFlags.Instance);
        if (m == null) { output.WriteLine($"error: no method {w[0]}"); return; }
        object[] args = m.GetParameters().Length == 1 ? new object[] { int.Parse(w[1]) } : new object[0];
        Engine.Send(target, tm[1], args);
        Loaded();
        output.WriteLine($"clicked {rest}");
    }

    static void Get(string rest, TextWriter output)
    {
        string[] tf = rest.Split('.');
        Type type = tf.Length == 2 ? Find(tf[0]) : null;
        const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        MemberInfo m = type?.GetField(tf[1], all) ?? (MemberInfo)type?.GetProperty(tf[1], all);
        if (m == null) { output.WriteLine($"error: no field {rest}"); return; }
        bool isStatic = m is FieldInfo f ? f.IsStatic : ((PropertyInfo)m).GetMethod.IsStatic;
        object owner = isStatic ? null : FirstOf(type);
        if (!isStatic && owner == null) { output.WriteLine($"error: no active {tf[0]}"); return; }
        output.WriteLine($"{rest} = {Show(m is FieldInfo fi ? fi.GetValue(owner) : ((PropertyInfo)m).GetValue(owner))}");
    }

    static string Show(object v) => v switch
    {
        GameObject g when g => $"{g.name} ({(g.activeInHierarchy ? "active" : "inactive")})",
        UnityEngine.Object o when !o => "null",
        float x => x.ToString("0.###", CultureInfo.InvariantCulture),
        LayerMask m => m.value.ToString(),
        string s => s,
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]",
        null => "null",
        _ => v.ToString(),
    };
}
