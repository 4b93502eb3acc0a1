// The game's start: loads the scene, then runs frames and feeds it a player's input, one command a line, until the
// input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Console.WriteLine("Commands: click PANEL METHOD [ARG] | toggle PANEL [INDEX] | tap | key escape | touch NAME | wait SECONDS | show");
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>One command; all but wait and show are followed by a frame.</summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        Console.WriteLine("> " + line);
        int arg = 0;
        bool hasArg = w.Length > 2 && int.TryParse(w[w.Length - 1], out arg);
        if (w[0] == "click" && (w.Length == 3 || (w.Length == 4 && hasArg)))
            Panel(w[1])?.SendMessage(w[2], hasArg ? arg : (object)null, SendMessageOptions.RequireReceiver);
        else if (w[0] == "toggle" && w.Length == 2)
            TapToggle(w[1], null);
        else if (w[0] == "toggle" && w.Length == 3 && int.TryParse(w[2], out arg))
            TapToggle(w[1], arg);
        else if (w[0] == "tap" && w.Length == 1)
            Host.PressMouse();
        else if (w[0] == "key" && w.Length == 2 && w[1] == "escape")
            Host.PressKey(KeyCode.Escape);
        else if (w[0] == "touch" && w.Length == 2)
            Touch(w[1]);
        else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Host.Run(seconds);
            return;
        }
        else if (w[0] == "show" && w.Length == 1)
        {
            Show();
            return;
        }
        else
        {
            Console.WriteLine("Unknown command: " + line);
            return;
        }
        Host.Frame();
    }

    static GameObject Panel(string name)
    {
        if (Scene.Panels.Contains(name) && Scene.Objects[name].activeInHierarchy)
            return Scene.Objects[name];
        Console.WriteLine("No panel " + name + " is shown");
        return null;
    }

    /// <summary>Without an index the panel's sound toggle flips; with one the shop's craft toggle turns on.</summary>
    static void TapToggle(string panel, int? index)
    {
        var g = Panel(panel);
        if (!g)
            return;
        string child = index == null ? "SoundToggle" : "Craft " + index;
        if (!Scene.Objects.TryGetValue(panel + "/" + child, out var toggle))
        {
            Console.WriteLine(panel + " has no toggle " + child);
            return;
        }
        toggle.GetComponent<Toggle>().isOn = index != null || !toggle.GetComponent<Toggle>().isOn;
        g.SendMessage(index == null ? "OnSoundToggleClick" : "OnPlayerSymbolToggleClick", index, SendMessageOptions.RequireReceiver);
    }

    /// <summary>The player's nearer half touches the nearest active object of that name.</summary>
    static void Touch(string name)
    {
        if (!PlayerController.Instance)
        {
            Console.WriteLine("No player is in play");
            return;
        }
        Vector3 at = PlayerController.Instance.transform.position;
        var target = UnityEngine.Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (c.gameObject.name == name || c.gameObject.name == name + "(Clone)"))
            .OrderBy(c => Distance(c.transform.position, at)).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("No " + name + " to touch");
            return;
        }
        var half = PlayerController.Instance.gameObject.GetComponentsInChildren<Collider2D>().OrderBy(c => Distance(c.transform.position, target.transform.position)).First();
        Host.Contact(half, target);
    }

    static float Distance(Vector3 a, Vector3 b)
    {
        return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    static void Show()
    {
        foreach (var name in Scene.Panels.Where(n => Scene.Objects[n].activeInHierarchy))
        {
            Console.WriteLine(name);
            foreach (var text in Scene.Objects[name].GetComponentsInChildren<Text>())
                Console.WriteLine("  " + text.gameObject.name + ": " + text.text);
            foreach (var toggle in Scene.Objects[name].GetComponentsInChildren<Toggle>())
                Console.WriteLine("  " + toggle.gameObject.name + ": " + (toggle.isOn ? "on" : "off"));
        }
        Console.WriteLine("Player at " + (PlayerController.Instance ? PlayerController.Instance.transform.position.ToString() : "none") + ", camera at " + Camera.main.transform.position);
    }
}
