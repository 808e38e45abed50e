// Stand-in for the Unity player: runs the scene one frame a command, from commands typed on
// standard input, and prints what the screen would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Optional arguments: the screen's width and height.</summary>
    public static void Main(string[] args)
    {
        Scene.Build(2 == args.Length ? int.Parse(args[0]) : 1080, 2 == args.Length ? int.Parse(args[1]) : 1920);
        for (string line; null != (line = Console.ReadLine());)
            Run(line);
    }

    /// <summary>Runs one command, then its frames, then prints the HUD.</summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (w.Length > 0 ? w[0] : "")
        {
            case "click" when 2 == w.Length:
                Click(w[1]);
                break;
            case "tap" when 3 == w.Length && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y):
                Input.Tap(x, y);
                break;
            case "key" when 2 == w.Length && Enum.TryParse(w[1], out KeyCode key):
                Input.PressKey(key);
                break;
            case "collide" or "trigger" when 3 == w.Length:
                Touch(w[0], Find(w[1]), Find(w[2]));
                break;
            case "wait" when 2 == w.Length && int.TryParse(w[1], out frames):
                break;
            case "show" when 2 <= w.Length:
                Show(line.Trim()[5..]);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        Console.WriteLine($"stage {Hud("Stage/StageCount")} ammo {Hud("Bullet/BulletCount")} pots {Hud("Bullet/PotCount")} score {Hud("ScoreCount")}");
    }

    private static string Hud(string path) => GameObject.Find("Root/Canvas/" + path).GetComponent<Text>().text;

    private static GameObject Find(string path)
    {
        GameObject found = GameObject.Find(path);
        if (null == found)
            Console.WriteLine("no object " + path);
        return found;
    }

    /// <summary>A tap on a shown UI object under Canvas runs its pointer-click handler.</summary>
    private static void Click(string name)
    {
        GameObject button = Find("Root/Canvas/" + name);
        if (null == button)
            return;
        if (!button.activeInHierarchy)
            Console.WriteLine(name + " is hidden");
        else
            button.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData(null));
    }

    /// <summary>Both sides of a collision, or the first entering the second's trigger.</summary>
    private static void Touch(string kind, GameObject first, GameObject second)
    {
        if (null == first || null == second)
            return;
        if ("trigger" == kind)
            first.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
        else
        {
            first.SendMessage("OnCollisionEnter", new Collision(second));
            second.SendMessage("OnCollisionEnter", new Collision(first));
        }
    }

    private static void Show(string path)
    {
        GameObject shown = Find(path);
        if (null == shown)
            return;
        Transform t = shown.transform;
        List<string> parts = new() { path, shown.activeInHierarchy ? "shown" : "hidden", $"position {t.position}", $"scale {t.localScale}", $"rotation {t.rotation}" };
        if (shown.GetComponent<Text>() is Text text)
            parts.Add($"text \"{text.text}\" {text.color}");
        if (shown.GetComponent<Image>() is Image image)
            parts.Add($"image {image.sprite?.name} {image.color}");
        if (shown.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            parts.Add($"sprite {sprite.sprite?.name}");
        if (shown.GetComponent<MeshRenderer>() is MeshRenderer mesh)
            parts.Add($"material {mesh.material.name} {mesh.material.color}");
        if (shown.GetComponent<Light>() is Light light)
            parts.Add($"light {light.color}");
        if (shown.GetComponent<Camera>() is Camera camera)
            parts.Add($"field of view {camera.fieldOfView}");
        if (shown.GetComponent<Rigidbody>() is Rigidbody body)
            parts.Add($"{(body.isKinematic ? "locked" : "free")} force {body.force}");
        List<string> children = new();
        for (int i = 0; i < t.childCount; i++)
            children.Add(t.GetChild(i).name);
        parts.Add("children " + string.Join(", ", children));
        Console.WriteLine(string.Join("; ", parts));
    }
}
