// The host's part of Unity: project settings, the scenes (Scenes.cs), the frame loop, typed
// commands and a text view of the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        System.IO.Directory.CreateDirectory(Application.persistentDataPath);

        // Project settings, as Unity's TagManager, Physics2DSettings and EditorBuildSettings hold them.
        LayerMask.projectLayers = new[] { "Ground", "Player", "EnemyAI", "EnemyItem", "ItemKeys", "DontCollideWithGranny" };
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("DontCollideWithGranny"), LayerMask.NameToLayer("Player"));
        SceneManager.Register("Map", Scenes.Map);
        for (int level = 1; level <= 15; level++)
        {
            int id = level;
            SceneManager.Register("Level" + id, () => Scenes.Level(id));
        }

        SceneManager.LoadScene(0);
        Engine.Boot();
        string line;
        while (!Engine.Stopped && (line = Console.ReadLine()) != null)
        {
            string why = Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Engine.EndOfFrame();
            if (why != null) Console.WriteLine(why);
        }
        Application.Quit();
    }

    /// <summary>Runs one command; returns why it couldn't be done, or null.</summary>
    static string Run(string[] words)
    {
        if (words.Length == 0) return null;
        string path = words.Length > 1 ? words[1] : null;
        var target = path == null ? null : Find(path);
        switch (words[0])
        {
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int n) && n >= 0:
                for (int i = 0; i < n && !Engine.Stopped; i++) Engine.Frame();
                return null;
            case "key" when words.Length == 2:
                if (!Enum.TryParse(words[1], out KeyCode key)) return "no such key: " + words[1];
                Input.Press(key);
                return null;
            case "click" when words.Length == 2:
                return target == null ? "no active object at " + path : EventSystem.Click(target.transform.position);
            case "drag" when words.Length == 4 && float.TryParse(words[2], out float x) && float.TryParse(words[3], out float y):
                if (target == null) return "no active object at " + path;
                var to = Camera.main?.WorldToScreenPoint(new Vector3(x, y));
                if (to is not Vector3 screen || screen.x < 0 || screen.y < 0 || screen.x > Camera.pixelWidth || screen.y > Camera.pixelHeight)
                    return $"{x} {y} is not on the screen";
                return EventSystem.Drag(target.transform.position, screen);
            case "drop" when words.Length == 2:
                return target == null ? "no active object at " + path : EventSystem.Drop();
            case "show" when words.Length == 1:
                Show();
                return null;
            case "quit" when words.Length == 1:
                Application.Quit();
                return null;
        }
        return "unknown command: " + string.Join(' ', words) + " (frames N, key NAME, click PATH, drag PATH X Y, drop PATH, show, quit)";
    }

    static GameObject Find(string path)
    {
        var parts = path.Split('/', 2);
        var root = Engine.All().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
        var found = parts.Length == 1 ? root?.transform : root?.transform.Find(parts[1]);
        return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>The screen as text: what each active object shows, then the game's state.</summary>
    static void Show()
    {
        foreach (var go in Engine.All().Where(g => g.activeInHierarchy))
        {
            string text = "";
            if (go.GetComponent<Text>() is Text t) text += $" \"{t.text.Replace("\n", "\\n")}\"";
            if (go.GetComponent<Image>() is Image image)
                text += (image.sprite != null ? " " + image.sprite.name : "") + (image.fillAmount < 1 ? $" fill {image.fillAmount:0.00}" : "");
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                text += $" {sprite.sprite?.name} at {go.transform.position}" + (sprite.material.color.g < 1 ? " red" : "") + (go.transform.eulerAngles.z != 0 ? $" turned {go.transform.eulerAngles.z:0}" : "");
            else if (go.GetComponent<Camera>() != null) text += " at " + go.transform.position;
            if (go.GetComponent<Selectable>() is Selectable control && EventSystem.Target<Selectable>(go.transform.position, out _) != control) text += " (off)";
            if (go.GetComponent<Animator>() is Animator animator)
                text += string.Concat(animator.bools.Where(b => b.Value).Select(b => " " + b.Key));
            if (text != "") Console.WriteLine(Path(go.transform) + text);
        }
        var level = LevelData.levelData;
        Console.WriteLine($"time scale {Time.timeScale}" + (level != null ? $", timer {level.Timer:0.00}" : "") +
            $", quality {QualitySettings.GetQualityLevel()} ({QualitySettings.names[QualitySettings.GetQualityLevel()]}), volume {AudioListener.volume}");
    }
}
