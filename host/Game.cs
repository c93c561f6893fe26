using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the scripts: loads a scene, feeds each frame's input and reports
/// what changed on screen.
/// </summary>
public class Game
{
    readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    /// <summary>
    /// Register must run first because it fills the build list searched here. A null scene picks
    /// entry 0, and an unknown name makes FindIndex give -1, which throws.
    /// </summary>
    public Game(string scene)
    {
        Scenes.Register();
        int index = scene == null ? 0 : Engine.buildList.FindIndex(s => s.name == scene);
        if (index < 0)
        {
            throw new ArgumentException("No scene " + scene + " in the build list");
        }
        Engine.Start(index);
    }

    public bool HasQuit
    {
        get { return Application.quit; }
    }

    /// <summary>
    /// Runs one input line: "N [KEY ...] [mouse=X,Y] [touch=X,Y,DX,DY ...]", "type TEXT" or
    /// "click NAME".
    /// </summary>
    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        if (words[0] == "type")
        {
            // Adding 5 skips "type" and one space, so "type go north" gives "go north". Three
            // frames follow: a press of the key parsed from the uppercased first character (G
            // here, or Space when it fails to parse), then a frame carrying the text, then Return.
            string text = line.Substring(line.IndexOf("type") + 5);
            var first = Enum.TryParse(text.Substring(0, 1).ToUpperInvariant(), out KeyCode key) ? key : KeyCode.Space;
            Step(new[] { first }, null, "");
            Step(new KeyCode[0], null, text);
            Step(new[] { KeyCode.Return }, null, "");
        }
        else if (words[0] == "click")
        {
            // The name is all the text after "click ", spaces included, searched only among
            // active, enabled buttons. The stored listener is consumed by Engine.Frame during the
            // one step that follows.
            var button = Engine.Active<Button>().FirstOrDefault(b => b.name == line.Substring(6));
            if (button == null)
            {
                return "no button " + line.Substring(6) + "\n";
            }
            Engine.clickAction = button.onClick.Invoke;
            Step(new KeyCode[0], null, "");
        }
        else
        {
            // A count that is not a number makes int.Parse throw. The same keys are fed on every
            // frame, and a mouse position stays set after the command.
            int frames = int.Parse(words[0]);
            var keys = new List<KeyCode>();
            var touches = new List<float[]>();
            foreach (var word in words.Skip(1))
            {
                if (word.StartsWith("mouse="))
                {
                    var p = Numbers(word);
                    Input.mousePosition = new Vector3(p[0], p[1], 0);
                }
                else if (word.StartsWith("touch="))
                {
                    touches.Add(Numbers(word));
                }
                else
                {
                    keys.Add(Enum.Parse<KeyCode>(word));
                }
            }
            for (int i = 0; i < frames && !HasQuit; i++)
            {
                // Each touch takes its finger id from its order and moves by its delta each frame.
                // For example, touch=100,200,5,0 over three frames gives (100,200) Began, then
                // (105,200) and (110,200) Moved.
                Step(keys, touches.Select((t, finger) => new Touch
                {
                    fingerId = finger,
                    position = new Vector2(t[0] + i * t[2], t[1] + i * t[3]),
                    deltaPosition = i == 0 ? Vector2.zero : new Vector2(t[2], t[3]),
                    phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved
                }).ToArray(), "");
            }
        }
        return Shown();
    }

    static float[] Numbers(string word)
    {
        // Parsing uses the invariant culture, so "1.5" reads as one and a half.
        return word.Substring(word.IndexOf('=') + 1).Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }

    static void Step(IEnumerable<KeyCode> keys, Touch[] touches, string text)
    {
        Input.Feed(keys, touches ?? new Touch[0], text);
        Engine.Frame();
    }

    /// <summary>
    /// The frame and scene, then a line for each active object whose shown state changed.
    /// </summary>
    public string Shown()
    {
        var output = new StringBuilder();
        output.AppendLine("frame " + Engine.frame + " " + SceneManager.GetActiveScene().name);
        var active = Engine.objects.Where(go => go.activeInHierarchy).ToList();
        // Forgetting objects that left the active set makes them print in full if they return.
        foreach (var gone in shown.Keys.Except(active).ToList())
        {
            shown.Remove(gone);
        }
        foreach (var go in active)
        {
            string state = Describe(go);
            if (!shown.TryGetValue(go, out var last) || last != state)
            {
                shown[go] = state;
                output.AppendLine("  " + state);
            }
        }
        return output.ToString();
    }

    static string Describe(GameObject go)
    {
        // Rotation is added only when it is not zero, and scale only when it is not one. Each
        // component's part appears only when that component is present.
        var s = new StringBuilder(go.name + " " + go.transform.position);
        if (go.transform.rotation.eulerAngles != Vector3.zero)
        {
            s.Append(" turned " + go.transform.rotation.eulerAngles);
        }
        if (go.transform.localScale != Vector3.one)
        {
            s.Append(" scale " + go.transform.localScale);
        }
        var text = go.GetComponent<TextMeshProUGUI>();
        if (text != null)
        {
            s.Append(" \"" + text.text + "\" alpha " + text.alpha);
        }
        var field = go.GetComponent<TMP_InputField>();
        if (field != null)
        {
            s.Append(" field \"" + field.text + "\"");
        }
        var slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            s.Append(" slider " + slider.value.ToString("0.###"));
        }
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            s.Append(" sprite " + (sprite.sprite ? sprite.sprite.name : "none") + (sprite.flipX ? " flipped" : ""));
        }
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite)
        {
            s.Append(" image " + image.sprite.name);
        }
        // The plays of all sources on the object are added up, so two sources with one play each
        // give "sounds 2".
        int plays = go.GetComponents<AudioSource>().Sum(a => a.plays);
        if (plays > 0)
        {
            s.Append(" sounds " + plays);
        }
        return s.ToString();
    }
}
