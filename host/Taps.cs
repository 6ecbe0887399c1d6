// Taps, one a line, as a player's touches reach the scene's buttons:
//   tap Path.Method [args]   call the public method a button is wired to
//   set Path value           a Toggle's isOn, an InputField's text, a Slider's value, or a field
//   show Path                print the Text, value or active state there
//   key KeyCode [x y]        hold a key (Mouse0: the button, at screen x y) down through the next
//                            frame, the one a following tap or wait runs
//   wait S                   run S seconds of frames
//   quit                     quit the game
// A path is a scene object's type name (Type[i] for the i-th of several), then .field and [i] steps.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Taps
{
    public const float FrameTime = 0.02f;
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    readonly TextWriter output;

    public Taps(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Runs one line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (words.Length == 0)
            return !Player.quit;
        try
        {
            switch (words[0])
            {
                case "tap":
                    int dot = words[1].LastIndexOf('.');
                    Invoke(Resolve(words[1].Substring(0, dot)), words[1].Substring(dot + 1), words.Skip(2).ToArray());
                    Wait(FrameTime);
                    break;
                case "set":
                    Set(words[1], string.Join(" ", words.Skip(2)));
                    Wait(FrameTime);
                    break;
                case "show":
                    output.WriteLine(Show(Resolve(words[1])));
                    break;
                case "key":
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                    if (words.Length > 3)
                        Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                    Input.Press(key);
                    break;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            var inner = e is TargetInvocationException t ? t.InnerException : e;
            output.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
        }
        return !Player.quit;
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f && !Player.quit; t += FrameTime)
            Player.Frame(FrameTime);
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>The object a path names, from the scene's objects by type name.</summary>
    public static object Resolve(string path)
    {
        var steps = path.Split('.');
        var root = Regex.Match(steps[0], @"^(\w+)(?:\[(\d+)\])?$");
        object current = Player.behaviours.Where(b => b.GetType().Name == root.Groups[1].Value && !b.destroyed)
            .ElementAt(root.Groups[2].Success ? int.Parse(root.Groups[2].Value) : 0);
        foreach (var step in steps.Skip(1))
        {
            var m = Regex.Match(step, @"^(\w+)((?:\[\d+\])*)$");
            current = Member(current, m.Groups[1].Value);
            foreach (Match index in Regex.Matches(m.Groups[2].Value, @"\d+"))
                current = ((IList)current)[int.Parse(index.Value)];
        }
        return current;
    }

    static object Member(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
            if (f != null)
                return f.GetValue(target);
            var p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
            if (p != null)
                return p.GetValue(target);
        }
        throw new MissingMemberException(target.GetType().Name, name);
    }

    static object Convert(string text, Type type)
    {
        if (text == null)
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsEnum)
            return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Invoke(object target, string name, string[] args)
    {
        var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(m => m.Name == name && m.GetParameters().Length >= args.Length)
            .OrderBy(m => m.GetParameters().Length).First();
        var parameters = method.GetParameters();
        method.Invoke(target, parameters.Select((p, i) => Convert(i < args.Length ? args[i] : null, p.ParameterType)).ToArray());
    }

    static void Set(string path, string value)
    {
        int dot = path.LastIndexOf('.');
        var target = Resolve(path);
        switch (target)
        {
            case Toggle toggle: toggle.isOn = bool.Parse(value); return;
            case InputField field: field.text = value; return;
            case Slider slider: slider.value = Number(value); return;
        }
        var owner = Resolve(path.Substring(0, dot));
        string name = path.Substring(dot + 1);
        var f = owner.GetType().GetField(name, Members);
        if (f != null)
            f.SetValue(owner, Convert(value, f.FieldType));
        else
        {
            var p = owner.GetType().GetProperty(name, Members);
            p.SetValue(owner, Convert(value, p.PropertyType));
        }
    }

    public static string Show(object value)
    {
        switch (value)
        {
            case Text text: return text.text;
            case InputField field: return field.text;
            case Toggle toggle: return toggle.isOn.ToString();
            case Slider slider: return slider.value.ToString(CultureInfo.InvariantCulture);
            case Button button: return "interactable " + button.interactable;
            case GameObject go: return go.activeSelf ? "active" : "inactive";
            case Component c: return c.gameObject.activeSelf ? "active" : "inactive";
            case null: return "null";
            case string s: return s;
            case IEnumerable list: return string.Join(" ", list.Cast<object>().Select(Show));
        }
        return System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
