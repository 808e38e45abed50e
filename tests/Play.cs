using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the example's scene and plays typed commands through it, as the example does.</summary>
static class Play
{
    public const string Centre = "tap 540 960";
    public const string Shot = "DataManager/Bullet5(Clone)";
    public const string Pot0 = "GM/Stage0(Clone)/Holder0/Ceramics0/00";
    public const string Pot1 = "GM/Stage0(Clone)/Holder0/Glass1";

    /// <summary>A fresh launch, with these saved settings ("key value" lines) and nothing else.</summary>
    public static string Launch(int width = 1080, int height = 1920, string saved = "")
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, saved);
        Environment.SetEnvironmentVariable("PLAYERPREFS", file);
        return Relaunch(width, height);
    }

    /// <summary>A launch that keeps what was saved.</summary>
    public static string Relaunch(int width = 1080, int height = 1920)
    {
        Engine.Reset();
        return Capture(() => Scene.Build(width, height));
    }

    public static string Run(params string[] lines) => Capture(() => Array.ForEach(lines, Program.Run));

    /// <summary>Start, the camera's descent and the ammunition's label, then the in-game guide closed.</summary>
    public static string StartRun() => Run("click Button1", "wait 160", "click Button19");

    public static string Hud(string output) => output.Split('\n').Last(l => l.StartsWith("stage ")).Trim();
    public static string Saved => File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS"));
    public static GameObject Find(string path) => GameObject.Find(path);
    public static Vector3 At(string path) => Find(path).transform.position;
    public static T Get<T>(string path) => Find(path).GetComponent<T>();

    private static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
