// Der Start: spielt die Rolle des Unity-Players für die Skripte aus src/Assets. Er lädt die Build-Liste,
// lässt Frames laufen, gibt den Skripten die Tasten und die Maus von der Standardeingabe und schreibt,
// was sich auf dem Bildschirm geändert hat.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Keeps its state in static fields, so every call to Run rebuilds the shown view before reporting.
/// </summary>
public static class Program
{
    /// <summary>
    /// These are the only key names press accepts; any other key word rejects the whole command,
    /// and no frame runs.
    /// </summary>
    static readonly string[] Keys = { "w", "a", "s", "d", "e", "i", "u", "tab", "esc", "space" };
    /// <summary>
    /// Holds the view printed at the last full Report; the next report prints only what differs
    /// from it.
    /// </summary>
    static Dictionary<string, string> shown;

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        // With the invariant culture, a dot is used for parsing values like 0.5 and for printed
        // numbers such as alpha 0.6, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Start(Scenes.BuildList);
        // Because of this frame, the start report already shows the first scene after one frame.
        Host.Frame();
        // Emptied before the first report, so every entry of that report counts as new.
        shown = new Dictionary<string, string>();
        Report();
        string line;
        // The loop stops at the end of the input or once the game quits; later lines are not read.
        while (!Host.quit && (line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo or a report; words
            // are split on spaces only.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            Command(words);
            // eine neue Szene zeigt sich nach ihrem ersten Frame
            if (Host.scene != shown["scene"])
                Frames(1);
            Report();
        }
        if (Host.quit)
            Console.WriteLine("the game quit");
    }

    /// <summary>
    /// A known command with the wrong arguments, such as wait with no seconds, fails its guard and
    /// falls to default.
    /// </summary>
    static void Command(string[] words)
    {
        var args = words.Skip(1).ToList();
        switch (words[0])
        {
            case "press" when args.Count > 0:
                int frames = 1;
                // A trailing integer counts frames only when a key comes before it: press d 40
                // holds d for 40 frames, press w d holds both keys for one frame, and press 40 is
                // rejected as an unknown key.
                if (args.Count > 1 && int.TryParse(args[^1], out int count))
                {
                    frames = count;
                    args.RemoveAt(args.Count - 1);
                }
                var unknown = args.Where(k => !Keys.Contains(k)).ToList();
                if (unknown.Count > 0)
                    Console.WriteLine("unknown key: " + string.Join(" ", unknown));
                else
                    Frames(frames, args.ToArray());
                // Keys are released after every press, even a rejected one, so no key stays held
                // into the next command.
                Host.Release();
                break;
            case "wait" when args.Count == 1 && float.TryParse(args[0], out float seconds):
                int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                // At 60 frames a second, wait 5 gives the ceiling of 299.999, which is 300 frames;
                // the small subtraction stops float rounding just above a whole number from adding
                // a frame, and wait 0 runs no frame.
                Frames((int)Math.Ceiling(seconds * rate - 0.001f));
                break;
            case "mouse" when args.Count == 2 && float.TryParse(args[0], out float x) && float.TryParse(args[1], out float y):
                Host.MoveMouse(new Vector2(x, y));
                Frames(1);
                break;
            case "click" when args.Count == 1:
                if (Shown(args[0]) is GameObject clicked)
                {
                    Click(clicked);
                    Frames(1);
                }
                break;
            case "drag" when args.Count == 2:
                if (Shown(args[0]) is GameObject item && Shown(args[1]) is GameObject target)
                {
                    Drag(item, target);
                    Frames(1);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
    }

    static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count && !Host.quit; i++)
            Host.Frame(keys);
    }

    /// <summary>
    /// If several active objects share one name, the first one in Host.objects wins; when none is
    /// active, it prints a message and returns null.
    /// </summary>
    static GameObject Shown(string name)
    {
        var go = Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (go == null)
            Console.WriteLine(name + " is not on screen");
        return go;
    }

    static PointerEventData Pointer() => new PointerEventData { position = Mouse.current.position.ReadValue() };

    /// <summary>
    /// A Button gets only the event-system selection, when there is an event system, and its
    /// onClick; any other object gets its pointer click handlers at the current mouse position,
    /// then an OnMouseDown message.
    /// </summary>
    static void Click(GameObject go)
    {
        if (go.GetComponent<Button>() is Button button)
        {
            EventSystem.current?.SetSelectedGameObject(go);
            button.onClick.Invoke();
            return;
        }
        var data = Pointer();
        data.pointerEnter = go;
        foreach (var handler in go.GetComponents<IPointerClickHandler>())
            handler.OnPointerClick(data);
        go.SendMessage("OnMouseDown");
    }

    // ziehen: anfangen, Zeiger zum Ziel, auf dem Ziel loslassen, beenden
    static void Drag(GameObject item, GameObject target)
    {
        var data = Pointer();
        data.pointerDrag = item;
        foreach (var handler in item.GetComponents<IBeginDragHandler>())
            handler.OnBeginDrag(data);
        data.position = new Vector2(target.transform.position.x, target.transform.position.y);
        data.pointerEnter = target;
        foreach (var handler in item.GetComponents<IDragHandler>())
            handler.OnDrag(data);
        // This view is printed against the view from before the command without replacing it, so
        // the report after the command again compares with the pre-drag view.
        Report(true);
        foreach (var handler in target.GetComponents<IDropHandler>())
            handler.OnDrop(data);
        foreach (var handler in item.GetComponents<IEndDragHandler>())
            handler.OnEndDrag(data);
    }

    /// <summary>
    /// Adding 0.0 turns a negative zero into zero: -0.04 rounded to one digit prints as 0, not -0.
    /// </summary>
    static string Round(Vector3 v, int digits) =>
        $"({Math.Round(v.x, digits) + 0.0}, {Math.Round(v.y, digits) + 0.0}, {Math.Round(v.z, digits) + 0.0})";

    /// <summary>
    /// Names run from the root down, joined by slashes, as in Cursor Canvas/Custom Cursor Image;
    /// objects with the same path share entries, and the later one wins.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

    static string OnOff(bool on) => on ? "on" : "off";

    // was der Bildschirm zeigt, als Zeilen
    static Dictionary<string, string> View()
    {
        var view = new Dictionary<string, string>
        {
            ["scene"] = Host.scene,
            ["system cursor"] = (Cursor.visible ? "visible, " : "hidden, ") + Cursor.lockState,
            ["time scale"] = Time.timeScale.ToString(),
            ["frame rate"] = Application.targetFrameRate.ToString(),
            ["selected"] = EventSystem.current?.currentSelectedGameObject?.name ?? "none",
            ["keyboard"] = OnOff(Keyboard.current.enabled),
            ["mouse"] = OnOff(Mouse.current.enabled),
        };
        // A hidden object keeps only its hidden entry and its other entries leave the view; since
        // Report walks only the new view, that removal prints nothing.
        foreach (var go in Host.objects)
        {
            string path = Path(go.transform);
            view[path] = go.activeInHierarchy ? "shown" : "hidden";
            if (!go.activeInHierarchy)
                continue;
            view[path + " position"] = Round(go.transform.position, 1);
            view[path + " turn"] = Round(go.transform.rotation.eulerAngles, 0);
            foreach (var component in go.GetComponents<Component>())
            {
                string name = path + " " + component.GetType().Name;
                // The first matching case wins, so the specific types must stay above Behaviour; a
                // component that matches no case gets no entry.
                switch (component)
                {
                    case TMP_Text text:
                        view[path + " text"] = text.text;
                        break;
                    case Renderer renderer:
                        view[name] = string.Join(", ", renderer.materials.Select(m => m.name)) + (renderer.enabled ? "" : ", hidden");
                        break;
                    case AudioSource audio:
                        view[name] = audio.isPlaying ? $"{audio.clip.name} playing, loop {audio.loop}, volume {audio.volume}" : "stopped";
                        if (audio.oneShot != null)
                            view[name + " once"] = $"{audio.oneShot.name} played {audio.oneShots}x";
                        break;
                    case Animator animator:
                        view[name] = "IsWalking " + animator.GetBool("IsWalking");
                        break;
                    case CanvasGroup group:
                        view[name] = "alpha " + group.alpha;
                        break;
                    // An Image without a sprite falls through to the Behaviour case and shows only
                    // on or off.
                    case Image image when image.sprite != null:
                        Vector2 size = image.rectTransform.sizeDelta;
                        view[name] = $"{OnOff(image.enabled)} ({image.sprite.name}, {size.x} x {size.y})";
                        break;
                    case Behaviour behaviour:
                        view[name] = OnOff(behaviour.enabled);
                        break;
                }
            }
        }
        return view;
    }

    // schreibt, was sich geändert hat; von Neuem nicht Lage, Drehung und Grundzustände
    static void Report(bool dragging = false)
    {
        var now = View();
        foreach (var (key, value) in now)
        {
            bool known = shown.TryGetValue(key, out string before);
            // A new key prints unless it is a position or turn or its value is on, stopped,
            // hidden, empty or none, so an object that appears shown is printed but an empty text
            // is not.
            if (known ? before != value : !(key.EndsWith(" position") || key.EndsWith(" turn") || value is "on" or "stopped" or "hidden" or "" or "none"))
                Console.WriteLine((dragging ? "while dragged: " : "") + key + ": " + value);
        }
        if (!dragging)
            shown = now;
    }
}
