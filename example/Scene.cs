// Stand-in for the Unity editor's scene and assets: builds the objects the scripts look up, by the
// names they look them up with, and puts blank placeholder assets under their Resources paths.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    private static readonly string[] Materials = { "Ceramics", "Glass", "Metal", "Plastic", "Wood" };

    /// <summary>How many paths DataManager.StageData gives each stage index that moves.</summary>
    private static readonly Dictionary<int, int> Paths = new()
    {
        [28] = 1, [30] = 1, [31] = 2, [33] = 1, [34] = 1, [35] = 1, [36] = 2, [37] = 1, [42] = 1, [44] = 2, [45] = 2, [47] = 2, [49] = 4
    };

    /// <summary>Builds the scene on a screen of that size, starts it from Root and runs the first frame.</summary>
    public static void Build(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        Assets();
        GameObject root = new("Root");
        root.SetActive(false);
        Sound(root, "Audio/Title").volume = 0;
        GameObject camera = Add("Main Camera", root);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Sound(camera, "Audio/Start");
        GameObject player = Add("Player", root);
        player.AddComponent<Player>();
        player.AddComponent<AudioSource>();
        Add("EventSystem", root).AddComponent<EventSystem>();
        for (int i = 0; i < 3; i++)
        {
            if (i < 2)
                Add("Light" + i, root).AddComponent<Light>();
            Add("Reflection" + i, root);
            Add("Table" + i, root).AddComponent<MeshRenderer>().material = new Material { name = "Table" + i };
        }
        GameObject catapult = Add("Catapult0", root);
        catapult.tag = "Launcher";
        catapult.AddComponent<SpriteRenderer>();
        Add("Catapult1", catapult).AddComponent<SpriteRenderer>();
        Add("Magazine", catapult).AddComponent<SpriteRenderer>();
        Add("BG", root).AddComponent<SpriteRenderer>();
        GameObject plane = Add("PlaneMain", root);
        plane.tag = "Plane";
        plane.AddComponent<SpriteRenderer>();
        GameObject lazer = Add("Lazer", root, 0, -20, 40);
        lazer.tag = "Lazer";
        lazer.AddComponent<BoxCollider>();
        // The play area: taps on it aim the shot, in front of the lowered camera and the pots.
        Add("Shoot", root, 0, 3.3f, -5).AddComponent<BoxCollider>().size = new Vector3(5, 8, .1f);
        Canvas(root, width, height);
        root.AddComponent<Root>();
        root.SetActive(true);
        Engine.Frame();
    }

    /// <summary>Buttons and moves in the hierarchy order UIManager indexes them by.</summary>
    private static void Canvas(GameObject root, int width, int height)
    {
        GameObject canvas = Add("Canvas", root);
        canvas.AddComponent<GraphicRaycaster>();
        Sound(canvas, "Audio/Click");
        Button(canvas, 0, 0, 0, width, height);
        Button(canvas, 1, 0, -975);
        Picture(Add("Title", canvas, 0, 1280), 0, 0).gameObject.AddComponent<UIMove>();
        Picture(Add("Sound", Button(canvas, 2, 590, 800)), 0, 0);
        for (int i = 3; i < 15; i++)
            Button(canvas, i, i < 7 ? -650 : 650, -600);
        Button(canvas, 15, 700, 800);
        Button(canvas, 16, -590, 800);
        GameObject stage = Add("Stage", canvas, -750, 800);
        stage.AddComponent<UIMove>();
        Label("StageCount", stage);
        GameObject bullet = Add("Bullet", canvas, -620, -330);
        bullet.AddComponent<UIMove>();
        Label("PotCount", bullet);
        Label("BulletCount", bullet);
        Label("ScoreCount", canvas, 0, 1010).gameObject.AddComponent<UIMove>();
        // A small guide button on the title, and the guide panels it and the run open.
        Button(canvas, 17, 440, 650);
        Button(canvas, 18, 0, 0, 800, 800);
        Button(canvas, 19, 0, 0, 800, 800);
        Label("FPSCount", canvas, 0, -900).color = Color.clear;
        Sound(Label("Clear", canvas, text: "Clear").gameObject, "Audio/Clear");
        Sound(Label("Fail", canvas, text: "Fail").gameObject, "Audio/Fail");
        Picture(Add("Select", canvas), 0, 0);
        GameObject text = Add("Text", canvas);
        // Enough score labels for one a frame through their 30-frame flight.
        for (int i = 0; i < 32; i++)
            Label("Score" + i, text, text: "").gameObject.AddComponent<UIScore>();
        GameObject bulletAdd = Add("BulletAdd", canvas, -700, 50);
        bulletAdd.AddComponent<UIBulletAdd>();
        Label("Count", bulletAdd);
    }

    /// <summary>The backdrop and guide panels act at once; the others press with a scale and slide with a UIMove.</summary>
    private static GameObject Button(GameObject canvas, int index, float x, float y, float width = 120, float height = 120)
    {
        GameObject button = Add("Button" + index, canvas, x, y);
        if (0 == index || 16 < index)
            button.AddComponent<ButtonEnhanced>();
        else
        {
            button.AddComponent<ButtonScale>();
            button.AddComponent<UIMove>();
        }
        Picture(button, width, height);
        return button;
    }

    private static void Assets()
    {
        GameObject assets = new("Assets");
        assets.SetActive(false);
        foreach (string path in new[] { "BG", "Plane", "Catapult0", "Catapult1", "Magazine" })
            for (int i = 0; i < 3; i++)
                Resources.Add(path, new Sprite { name = path + i });
        for (int i = 0; i < 3; i++)
            Resources.Add("Materials", new Material { name = "Materials" + i });
        Resources.Add("Audio/Shoot", new AudioClip { name = "Audio/Shoot0" });
        foreach (string source in new[] { "Plane", "Bullet" })
            foreach (string material in Materials)
                Resources.Add($"Audio/{source}/{material}", new AudioClip { name = $"Audio/{source}/{material}0" });
        for (int i = 0; i < 7; i++)
        {
            GameObject bullet = Add("Bullet" + i, assets);
            bullet.tag = "Bullet";
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<BoxCollider>().size = new Vector3(.3f, .3f, .3f);
            bullet.AddComponent<Bullet>();
            Resources.Add("Bullet", bullet);
        }
        for (int i = 0; i < 50; i++)
            Resources.Add("Stage", Stage(i, assets));
    }

    /// <summary>A PotCount root, holders under it (a PotMove each where the stage has path data), pots of both kinds under them, and a Cube.</summary>
    private static GameObject Stage(int index, GameObject assets)
    {
        GameObject stage = Add("Stage" + index, assets);
        stage.AddComponent<PotCount>();
        bool moves = Paths.TryGetValue(index, out int paths);
        GameObject[] holders = new GameObject[moves ? paths : 1];
        for (int i = 0; i < holders.Length; i++)
        {
            holders[i] = Add("Holder" + i, stage);
            if (moves)
                holders[i].AddComponent<PotMove>();
        }
        int pots = Math.Max(2, holders.Length);
        for (int i = 0; i < pots; i++)
            Pot(Materials[(index + i) % 5] + i, 0 == i % 2, holders[i % holders.Length], 2 * i - pots + 1);
        GameObject cube = Add("Cube", stage, 0, 1, 4);
        cube.AddComponent<MeshRenderer>().material = new Material { name = "Cube" };
        cube.AddComponent<Cube>();
        return stage;
    }

    /// <summary>A split-model pot (PotParent, intact "00", hidden pieces "01") or a single pot (PotCollider1).</summary>
    private static void Pot(string name, bool split, GameObject holder, float x)
    {
        GameObject pot = Add(name, holder, x, 3);
        if (split)
        {
            pot.AddComponent<PotParent>();
            pot.AddComponent<AudioSource>();
            GameObject whole = Add("00", pot);
            whole.AddComponent<Rigidbody>();
            whole.AddComponent<BoxCollider>();
            whole.AddComponent<PotCollider0>();
            GameObject pieces = Add("01", pot);
            pieces.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = Add("Piece" + i, pieces);
                piece.AddComponent<Rigidbody>().isKinematic = true;
                piece.AddComponent<MeshRenderer>().material = new Material { name = name };
            }
            pieces.AddComponent<PotSplit>();
        }
        else
        {
            pot.AddComponent<Rigidbody>();
            pot.AddComponent<AudioSource>();
            pot.AddComponent<MeshRenderer>().material = new Material { name = name };
            pot.AddComponent<BoxCollider>();
            pot.AddComponent<PotCollider1>();
        }
    }

    private static GameObject Add(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject added = new(name);
        added.transform.SetParent(parent.transform);
        added.transform.localPosition = new Vector3(x, y, z);
        return added;
    }

    private static AudioSource Sound(GameObject holder, string clip)
    {
        AudioSource source = holder.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    private static Image Picture(GameObject holder, float width, float height)
    {
        Image image = holder.AddComponent<Image>();
        image.sprite = new Sprite { name = holder.name };
        image.size = new Vector2 { x = width, y = height };
        return image;
    }

    private static Text Label(string name, GameObject parent, float x = 0, float y = 0, string text = "0")
    {
        Text label = Add(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
