// The start: plays the Unity player's part. It registers the scenes, loads "Init" and passes the
// player's input lines to the game.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameHost {
    /// <summary>
    /// Registration runs first so that "Init" and every prefab path are known by the time LoadScene
    /// asks for them.
    /// </summary>
    public static void Start() {
        Scenes.Register();
        Engine.LoadScene("Init");
    }

    // Runs one input line; answers false for quit. Every input but wait and screen takes one frame.
    public static bool Execute(string line) {
        // Empty entries are dropped, so runs of spaces act as one separator, and a blank line
        // yields no words and returns at once without a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0]) {
            case "quit":
                return false;
            case "wait":
                // Parsed with the invariant culture so "0.5" means half a second whatever the
                // machine's locale.
                Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "screen":
                Console.Write(Screen());
                return true;
            case "click":
                // Words after the method name are rejoined with single spaces into one argument:
                // "click Shop Buy red  lantern" sends Buy("red lantern") to Shop; with no further
                // words the argument is null.
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "key":
                if (words[1] != "escape") throw new ArgumentException("Only the back key (escape) is known");
                Engine.PressKey(KeyCode.Escape);
                break;
            case "hit":
                // Both hit and enter go to the player object; the named object only supplies the
                // Collider2D the player is said to touch.
                Player().SendMessage("OnCollisionEnter2D", new Collision2D(Find(words[1]).GetComponent<Collider2D>()));
                break;
            case "enter":
                Player().SendMessage("OnTriggerEnter2D", Find(words[1]).GetComponent<Collider2D>());
                break;
            case "drag":
                GameObject scroll = Find(words[1]);
                // Shifts the content sideways, then calls its end-drag handler as a release would;
                // on the role scroll that sets ScrollMoveCenter.IsMove, so the frame below snaps
                // to the nearest role.
                scroll.transform.localPosition += new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), 0, 0);
                scroll.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData());
                break;
            case "gui":
                Engine.PressGui(string.Join(" ", words.Skip(1)));
                break;
            case "load":
                Engine.LoadScene(words[1]);
                break;
            default:
                throw new ArgumentException("Unknown input: " + line);
        }
        Engine.Frame();
        return true;
    }

    static GameObject Find(string name) {
        // GameObject.Find sees only active objects; a miss becomes an ArgumentException, which
        // Main prints before reading the next line.
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("No active object named " + name);
        return go;
    }

    static GameObject Player() {
        // Found by its PlayerManager component, not by name, so it works for any Role_n prefab;
        // the loaded scene must hold one.
        return ((Component)UnityEngine.Object.FindObjectOfType(typeof(PlayerManager))).gameObject;
    }

    // Each active Text (but one under a CanvasGroup faded out), Animator state, Button state and
    // AudioSource state, and each button drawn by the last frame's OnGUI.
    public static string Screen() {
        StringBuilder s = new StringBuilder("[" + Engine.ActiveScene + "]\n");
        // activeInHierarchy leaves out children of a hidden panel even when they are active
        // themselves.
        foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy)) {
            Text text = go.GetComponent<Text>();
            if (text != null && !FadedOut(go.transform)) s.Append("text ").Append(go.name).Append(": ").Append(text.text).Append('\n');
            Animator anim = go.GetComponent<Animator>();
            if (anim != null && anim.state != "") s.Append("animator ").Append(go.name).Append(": ").Append(anim.state).Append('\n');
            Button button = go.GetComponent<Button>();
            if (button != null) s.Append("button ").Append(go.name).Append(button.interactable ? ": on" : ": off").Append('\n');
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null) s.Append("audio ").Append(go.name).Append(audio.isPlaying ? ": playing" : ": stopped").Append(audio.mute ? ", muted" : "").Append('\n');
        }
        foreach (string label in Engine.GuiLabels) s.Append("gui ").Append(label).Append('\n');
        return s.ToString();
    }

    static bool FadedOut(Transform t) {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        // A Text counts as hidden if it or any ancestor has a CanvasGroup at exactly alpha 0 (&&
        // binds tighter than ||), so a Tip's label stays out of Screen until its group's alpha
        // rises.
        return group != null && group.alpha == 0 || t.parent != null && FadedOut(t.parent);
    }
}
