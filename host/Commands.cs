// The host's commands: time, mouse input, messages (UI buttons and animation events), trigger
// contacts and a look at the screen's texts, sliders and buttons.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public const float FrameTime = 1 / 30f;

    public static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "wait":
                Frames(Num(w[1]));
                break;
            case "tap":
                Vector3 p = new Vector3(Num(w[1]), Num(w[2]));
                Press(p, true, false);
                Press(p, false, false);
                break;
            case "drag":
                Vector3 from = new Vector3(Num(w[1]), Num(w[2]));
                Vector3 to = new Vector3(Num(w[3]), Num(w[4]));
                int n = Math.Max(1, (int)Math.Round(Num(w[5]) / FrameTime));
                Press(from, true, false);
                for (int i = 1; i <= n; i++) Press(Vector3.Lerp(from, to, (float)i / n), true, false);
                if (w.Length < 7 || w[6] != "hold") Press(to, false, false);
                break;
            case "release":
                Press(Input.mousePosition, false, false);
                break;
            case "rclick":
                Press(Input.mousePosition, false, true);
                Press(Input.mousePosition, false, false);
                break;
            case "send":
                Send(w);
                break;
            case "hit":
                Hit(w[1], w[2]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(float seconds)
    {
        int n = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < n; i++) EngineLoop.Frame(FrameTime);
    }

    static void Press(Vector3 position, bool left, bool right)
    {
        EngineLoop.SetMouse(position, left, right);
        EngineLoop.Frame(FrameTime);
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no active object " + name);
        return go;
    }

    static void Send(string[] w)
    {
        GameObject target = Find(w[1]);
        if (target == null) return;
        object arg = null;
        if (w.Length > 3)
        {
            float f;
            if (float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) arg = f;
            else if ((arg = Find(w[3])) == null) return;
        }
        target.SendMessage(w[2], arg);
    }

    static void Hit(string objectName, string otherName)
    {
        GameObject target = Find(objectName);
        GameObject other = Find(otherName);
        if (target == null || other == null) return;
        Collider col = other.GetComponent<Collider>();
        if (col == null || !EngineLoop.Trigger(target, col)) Console.WriteLine("no contact: " + objectName + " " + otherName);
    }

    static void Show()
    {
        foreach (Text t in EngineLoop.Active<Text>()) Console.WriteLine(t.name + ": " + t.text);
        foreach (Slider s in EngineLoop.Active<Slider>()) Console.WriteLine(s.name + ": " + s.value + " / " + s.maxValue);
        foreach (Button b in EngineLoop.Active<Button>()) Console.WriteLine(b.name + ": " + (b.interactable ? "enabled" : "disabled"));
    }
}
