// Stand-in for NGUI: widgets, sprites, labels, buttons, toggles, tweens, event delegates,
// localization (read from the game's Resources/Localization file), anchors and the grid. Nothing is
// drawn; the state is real, and the host reads it to print the screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    public int width = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText;

    public string text { get { return mText; } set { mText = value; } }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback callback) { this.callback = callback; }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Exists(d => d.callback == callback)) list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mEnabled = true;
    bool mPressed;

    /// <summary>
    /// A plain flag here; in NGUI this property follows whether the button's collider is enabled.
    /// </summary>
    public bool isEnabled { get { return mEnabled; } set { mEnabled = value; } }

    void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    /// <summary>
    /// This only records the press; NGUI also changes the tween target's color.
    /// </summary>
    protected virtual void OnPress(bool isPressed) { mPressed = isPressed; }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mValue = true;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick() { value = !value; }
}

// Plays on enable, runs in real time from where it stands, and disables itself at the end.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    [SerializeField] float factor;
    int direction = 1;
    bool directed;

    public void PlayForward() { Play(1); }

    public void PlayReverse() { Play(-1); }

    void Play(int way)
    {
        direction = way;
        directed = true;
        enabled = true;
        directed = false;
    }

    void OnEnable()
    {
        if (!directed) direction = 1;
    }

    /// <summary>
    /// This plays one pass and stops; NGUI's loop and ping-pong styles and its onFinished callbacks
    /// have no counterpart here.
    /// </summary>
    void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.unscaledDelta / duration);
        Apply(factor);
        if ((direction > 0 && factor >= 1) || (direction < 0 && factor <= 0)) enabled = false;
    }

    protected abstract void Apply(float factor);
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1;

    protected override void Apply(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public static class NGUITools
{
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return go;
    }
}

// Languages and keys come from Resources/Localization: CSV, with KEY and then one column per
// language. The chosen language is kept in PlayerPrefs.
public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> entries;
    static string current;

    public static event Action LocalizationUpdate;

    internal static void Reset()
    {
        languages = null;
        entries = null;
        current = null;
        LocalizationUpdate = null;
    }

    static void Load()
    {
        if (languages != null) return;
        languages = new string[0];
        entries = new Dictionary<string, string[]>();
        TextAsset data = Resources.Load<TextAsset>("Localization");
        if (data == null) return;
        string[] lines = data.text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split(',');
        languages = new string[header.Length - 1];
        Array.Copy(header, 1, languages, 0, languages.Length);
        for (int i = 1; i < lines.Length; i++)
        {
            // Cells are split at every comma with no quote handling, unlike NGUI's CSV reader, so
            // a quoted value that holds a comma shifts the later columns.
            string[] cells = lines[i].Split(',');
            if (cells[0].Length > 0) entries[cells[0]] = cells;
        }
        current = PlayerPrefs.GetString("Language", languages.Length > 0 ? languages[0] : "");
    }

    public static string language
    {
        get { Load(); return current; }
        set
        {
            Load();
            current = value;
            PlayerPrefs.SetString("Language", value);
            if (LocalizationUpdate != null) LocalizationUpdate();
        }
    }

    public static int MLanguageIndex { get { Load(); return Array.IndexOf(languages, current); } }

    public static string Get(string key)
    {
        int index = MLanguageIndex;
        string[] cells;
        if (index < 0 || !entries.TryGetValue(key, out cells) || index + 1 >= cells.Length) return key;
        return cells[index + 1];
    }
}

// Applies its key's value to its widget when enabled, and again on every language change.
public class UILocalize : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        Localization.LocalizationUpdate += OnLocalize;
        OnLocalize();
    }

    void OnDisable() { Localization.LocalizationUpdate -= OnLocalize; }

    void OnLocalize()
    {
        string value = Localization.Get(key);
        UIWidget w = GetComponent<UIWidget>();
        if (w is UILabel label) label.text = value;
        else if (w is UISprite sprite) SpriteChange(sprite, value);
    }

    protected virtual void SpriteChange(UISprite sp, string spriteName) { sp.spriteName = spriteName; }
}

// Keeps its object at a side of a container widget, plus an offset in pixels.
public class UIAnchor : MonoBehaviour
{
    public enum Side { Center, Left, Right }

    public UIWidget container;
    public Side side;
    public Vector2 pixelOffset;

    public void Update()
    {
        if (container == null) return;
        float x = side == Side.Left ? -container.width / 2f : side == Side.Right ? container.width / 2f : 0;
        Transform c = container.transform;
        transform.position = c.WorldPoint(new Vector3(x + pixelOffset.x, pixelOffset.y, 0));
    }
}

// Lays the active children out in cells, maxPerLine to a row (0: one row).
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public float cellHeight = 200;
    public int maxPerLine;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int column = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0);
            i++;
        }
    }
}

public class UIScrollView : MonoBehaviour { }
