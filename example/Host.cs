/*
 * The console start: builds the scenes (Scenes.Register), starts the boot scene "DirectorScene" and
 * then reads one command a line from standard input, running it between frames and then a few frames
 * more so its effects settle; end of input quits. Execute runs one command line and prints what it
 * shows to Console.Out, so a test can drive the game the same way.
 *
 * Commands (PATH joins object names with '/', "name#n" picks the n-th sibling of that name from 0;
 * quote a PATH or LABEL that has spaces):
 *   show                      every active text as "path: text", then "tap:" and the tappable paths
 *   tap PATH [METHOD [ARG]]   a pointer click on the object, or its component's public METHOD(ARG)
 *                             (static too; a method of more parameters takes one word each, and
 *                             the default of each optional one left out)
 *   drag PATH DX DY           press on the object, move the pointer by DX, DY, release
 *   type PATH TEXT            TEXT typed into the text field at PATH
 *   wait SECONDS              run the game that long
 *   back                      the Escape (back) key
 *   pause | resume            the app goes to the background / comes back
 *   closevideo                the player closes the next rewarded video before its reward
 *   link URL                  a dynamic link arrives (OnLink)
 *   gui LABEL                 click the immediate-mode button with that label
 *   load SCENE                load a scene (Single)
 *   quit                      quit the game
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using EngineStandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    private const double SettleSeconds = 0.1;
    private const double StartSeconds = 0.5;

    /// <summary>Where a dynamic link given by "link URL" goes; the scenes set it.</summary>
    public static Action<string> OnLink;

    public static void Main()
    {
        Start();
        Run(Console.In);
    }

    /// <summary>Builds the scenes, starts the boot scene and runs frames until the game scene is up (10 s at most).</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Start("DirectorScene");
        Engine.Run(StartSeconds);
        for (int i = 0; i < 100 && Engine.Find("UI") == null; i++)
        {
            Engine.Run(SettleSeconds);
        }
        Engine.Run(SettleSeconds);
    }

    /// <summary>Runs the command lines of the reader until it ends (then quits) or the game quits.</summary>
    public static void Run(TextReader input)
    {
        while (!Engine.QuitRequested)
        {
            string line = input.ReadLine();
            if (line == null)
            {
                Engine.Quit();
                return;
            }
            Execute(line);
        }
    }

    /// <summary>Runs one command line, then a few frames.</summary>
    public static void Execute(string commandLine)
    {
        List<string> words = Split(commandLine);
        if (words.Count == 0 || words[0].StartsWith("#", StringComparison.Ordinal))
        {
            return;
        }
        string command = words[0];
        switch (command)
        {
            case "show":
                Show();
                break;
            case "tap":
                Tap(words);
                break;
            case "drag":
                Drag(words);
                break;
            case "type":
                TypeText(words);
                break;
            case "wait":
                if (words.Count > 1 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                {
                    Engine.Run(seconds);
                }
                else
                {
                    Console.Out.WriteLine("usage: wait SECONDS");
                }
                break;
            case "back":
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "closevideo":
                IronSource.CloseNextVideoEarly = true;
                break;
            case "link":
                if (words.Count < 2)
                {
                    Console.Out.WriteLine("usage: link URL");
                }
                else if (OnLink == null)
                {
                    Console.Out.WriteLine("no link handler");
                }
                else
                {
                    OnLink(words[1]);
                }
                break;
            case "gui":
                if (words.Count < 2)
                {
                    Console.Out.WriteLine("usage: gui LABEL");
                }
                else
                {
                    Engine.ClickGui(string.Join(" ", words.GetRange(1, words.Count - 1)));
                }
                break;
            case "load":
                if (words.Count < 2)
                {
                    Console.Out.WriteLine("usage: load SCENE");
                }
                else
                {
                    SceneManager.LoadScene(words[1]);
                }
                break;
            case "quit":
                Engine.Quit();
                return;
            default:
                Console.Out.WriteLine("unknown command: " + command);
                return;
        }
        Engine.Run(SettleSeconds);
    }

    private static void Show()
    {
        List<string> tappable = new List<string>();
        foreach (GameObject root in Engine.Roots)
        {
            Show(root, tappable);
        }
        Console.Out.WriteLine("tap:");
        foreach (string path in tappable)
        {
            Console.Out.WriteLine("  " + path);
        }
        if (Engine.GuiButtons.Count > 0)
        {
            Console.Out.WriteLine("gui:");
            foreach (string label in Engine.GuiButtons)
            {
                Console.Out.WriteLine("  " + label);
            }
        }
    }

    private static void Show(GameObject go, List<string> tappable)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        string text = null;
        Text uiText = Own<Text>(go);
        TextMeshProUGUI tmpText = Own<TextMeshProUGUI>(go);
        if (uiText != null && uiText.enabled)
        {
            text = uiText.text;
        }
        else if (tmpText != null && tmpText.enabled)
        {
            text = tmpText.text;
        }
        if (!string.IsNullOrWhiteSpace(text))
        {
            Console.Out.WriteLine(Engine.PathOf(go) + ": " + text.Replace("\r", "").Replace("\n", "\\n"));
        }
        Button button = Own<Button>(go);
        if (button != null && button.enabled)
        {
            tappable.Add(Engine.PathOf(go) + (button.IsInteractable() ? "" : " (not interactable)"));
        }
        else
        {
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            {
                if (!(handler is Behaviour behaviour) || behaviour.enabled)
                {
                    tappable.Add(Engine.PathOf(go));
                    break;
                }
            }
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, tappable);
        }
    }

    private static void Tap(List<string> words)
    {
        if (words.Count < 2)
        {
            Console.Out.WriteLine("usage: tap PATH [METHOD [ARG]]");
            return;
        }
        GameObject target = Find(words[1]);
        if (target == null)
        {
            return;
        }
        if (words.Count == 2)
        {
            Engine.Click(target);
            return;
        }
        string methodName = words[2];
        List<string> given = words.GetRange(3, words.Count - 3);
        string argument = given.Count > 0 ? string.Join(" ", given) : null;
        foreach (Component component in target.GetComponents<Component>())
        {
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name != methodName || !Fits(parameters, given))
                {
                    continue;
                }
                try
                {
                    object[] args = new object[parameters.Length];
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        // one parameter takes the rest of the line; more take a word each, defaults for the missing ones
                        args[i] = parameters.Length == 1 ? Convert(argument, parameters[0].ParameterType)
                            : i < given.Count ? Convert(given[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
                    }
                    method.Invoke(method.IsStatic ? null : component, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
                {
                    Console.Out.WriteLine("cannot pass \"" + argument + "\" to " + methodName + ": " + e.Message);
                }
                return;
            }
        }
        Console.Out.WriteLine("no public method " + methodName + (argument == null ? "()" : "(ARG)") + " on " + words[1]);
    }

    private static bool Fits(ParameterInfo[] parameters, List<string> given)
    {
        if (parameters.Length <= 1)
        {
            return (given.Count > 0) == (parameters.Length == 1);
        }
        int required = 0;
        foreach (ParameterInfo parameter in parameters)
        {
            required += parameter.IsOptional ? 0 : 1;
        }
        return given.Count >= required && given.Count <= parameters.Length;
    }

    private static void Drag(List<string> words)
    {
        if (words.Count < 4
            || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
            || !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
        {
            Console.Out.WriteLine("usage: drag PATH DX DY");
            return;
        }
        GameObject target = Find(words[1]);
        if (target != null)
        {
            Engine.Drag(target, dx, dy);
        }
    }

    private static void TypeText(List<string> words)
    {
        if (words.Count < 2)
        {
            Console.Out.WriteLine("usage: type PATH TEXT");
            return;
        }
        GameObject target = Find(words[1]);
        if (target == null)
        {
            return;
        }
        string text = string.Join(" ", words.GetRange(2, words.Count - 2));
        Text uiText = Own<Text>(target) ?? First(target.GetComponentsInChildren<Text>(true));
        if (uiText != null)
        {
            uiText.text = text;
            return;
        }
        TextMeshProUGUI tmpText = Own<TextMeshProUGUI>(target) ?? First(target.GetComponentsInChildren<TextMeshProUGUI>(true));
        if (tmpText != null)
        {
            tmpText.text = text;
            return;
        }
        Console.Out.WriteLine("no text field at " + words[1]);
    }

    // The object's own component of that type, if it has one (GetComponent would add one to a placeholder).
    private static T Own<T>(GameObject go) where T : class
    {
        return First(go.GetComponents<T>());
    }

    private static T First<T>(T[] items) where T : class
    {
        return items.Length > 0 ? items[0] : null;
    }

    private static GameObject Find(string path)
    {
        GameObject found = Engine.Find(path);
        if (found == null)
        {
            Console.Out.WriteLine("no object at " + path);
        }
        return found;
    }

    private static object Convert(string argument, Type type)
    {
        if (type == typeof(string))
        {
            return argument;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, argument, true);
        }
        if (type == typeof(bool))
        {
            return bool.Parse(argument);
        }
        return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    // Words split at spaces; a double-quoted part is one word without its quotes.
    private static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                word = word ?? new StringBuilder();
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (word != null)
                {
                    words.Add(word.ToString());
                    word = null;
                }
            }
            else
            {
                (word = word ?? new StringBuilder()).Append(c);
            }
        }
        if (word != null)
        {
            words.Add(word.ToString());
        }
        return words;
    }
}
