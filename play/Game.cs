// Does the engine's part for the game: makes the objects that live through scene loads, loads the
// scenes that Scenes.cs builds, runs frames at 60 per second of simulated time and turns commands
// into touches, keys and clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Game
{
    const float FrameTime = 1f / 60;
    bool quit;

    public Game(string prefsPath, int seed, Action<string> output)
    {
        Host.Reset(prefsPath, seed);
        Host.Output = output;
        Host.RegisterScene("LoadingScene", Scenes.Loading);
        Host.RegisterScene("GameStart", Scenes.GameStart);
        Host.BeginBuild();
        Scenes.Persistent();
        Host.EndBuild();
        Application.LoadLevel("LoadingScene");
    }

    void Frame() { Host.Frame(FrameTime); }

    // Runs one command; false once the app has quit.
    public bool Run(string line)
    {
        if (quit) return false;
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                float seconds;
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) seconds = 1;
                for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Host.QuitRequested; i--) Frame();
                break;
            case "tap":
                Host.SetMouseDown();
                Press(true);
                Frame();
                Press(false);
                break;
            case "hold":
                Host.SetMouseDown();
                Press(true);
                Frame();
                break;
            case "release":
                Press(false);
                Frame();
                break;
            case "click":
                Click(rest);
                break;
            case "back":
                Host.SetKeyDown(KeyCode.Escape);
                Frame();
                break;
            case "pause":
                Host.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Host.Broadcast("OnApplicationPause", false);
                break;
            case "quit":
                Quit();
                return false;
            case "show":
                Show();
                break;
            default:
                Host.Output("commands: wait S, tap, hold, release, click NAME, back, pause, resume, quit, show");
                break;
        }
        if (Host.QuitRequested) Quit();
        return !quit;
    }

    void Quit()
    {
        Host.Broadcast("OnApplicationQuit");
        quit = true;
    }

    void Press(bool down)
    {
        foreach (GameObject go in Host.Objects)
        {
            InputController area = go.GetComponent<InputController>();
            if (area != null && go.activeInHierarchy) Host.Call(area, "OnPress", down);
        }
    }

    void Click(string name)
    {
        MonoBehaviour target = null;
        foreach (KeyValuePair<string, MonoBehaviour> pair in Clickable())
        {
            if (name.Contains("/") ? pair.Key == name : pair.Value.name == name)
            {
                if (target != null && pair.Value != target)
                {
                    Host.Output("'" + name + "' names several buttons: write it as Parent/" + name);
                    return;
                }
                target = pair.Value;
            }
        }
        if (target == null)
        {
            Host.Output("no button '" + name + "' to click here");
            return;
        }
        Host.Call(target, "OnPress", true);
        Host.Call(target, "OnPress", false);
        Host.Call(target, "OnClick");
        Frame();
    }

    // The buttons and toggles that a finger could hit now, by parent/name.
    static List<KeyValuePair<string, MonoBehaviour>> Clickable()
    {
        List<KeyValuePair<string, MonoBehaviour>> found = new List<KeyValuePair<string, MonoBehaviour>>();
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy || !Seen(go)) continue;
            UIButton button = go.GetComponent<UIButton>();
            UIToggle toggle = go.GetComponent<UIToggle>();
            MonoBehaviour part = button != null && !(button is InputController) && button.isEnabled ? button : (MonoBehaviour)toggle;
            if (part == null) continue;
            Transform parent = go.transform.parent;
            found.Add(new KeyValuePair<string, MonoBehaviour>((parent == null ? "" : parent.name + "/") + go.name, part));
        }
        return found;
    }

    // On the 720 x 1280 screen, and not transparent.
    static bool Seen(GameObject go)
    {
        Vector3 p = go.transform.position;
        if (Math.Abs(p.x) > 0.57f || Math.Abs(p.y) > 1.01f) return false;
        float alpha = 1;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            if (w != null) alpha *= w.alpha;
        }
        return alpha > 0.01f;
    }

    // What a screenshot would show: the status, the labels on screen, and what can be clicked.
    void Show()
    {
        Host.Output("status: " + BackButtonController.CurrentGameStatus);
        List<GameObject> roots = new List<GameObject>();
        foreach (GameObject go in Host.Objects) if (go.transform.parent == null) roots.Add(go);
        foreach (GameObject root in roots) ShowLabels(root.transform);
        List<string> names = new List<string>();
        List<KeyValuePair<string, MonoBehaviour>> clickable = Clickable();
        foreach (KeyValuePair<string, MonoBehaviour> pair in clickable)
        {
            bool shared = clickable.FindAll(p => p.Value.name == pair.Value.name).Count > 1;
            string name = shared ? pair.Key : pair.Value.name;
            if (pair.Value is UIToggle toggle) name += toggle.value ? " (on)" : " (off)";
            names.Add(name);
        }
        names.Sort(StringComparer.Ordinal);
        Host.Output("buttons: " + string.Join(", ", names));
    }

    static void ShowLabels(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) return;
        UILabel label = t.GetComponent<UILabel>();
        UnityEngine.UI.Text text = t.GetComponent<UnityEngine.UI.Text>();
        string shown = label != null ? label.text : text != null ? text.text : null;
        if (!string.IsNullOrEmpty(shown) && Seen(t.gameObject)) Host.Output(t.name + ": " + shown);
        foreach (Transform child in t) ShowLabels(child);
    }
}
