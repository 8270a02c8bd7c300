// Stand-in for the iTween tweening plugin: a plain stand-in written from the game's calls
// (iTween.ScaleTo, ScaleFrom, ColorTo and Hash, with the keys "time", "scale", "color",
// "onComplete", "onCompleteparams" and "onCompleteTarget"), not from the plugin's code.
// Each tween is an iTween component on the tweened object that changes it in a straight line
// over game time (Time.deltaTime). When it ends, the message named by "onComplete" is sent by
// name, with "onCompleteparams" as its argument, to "onCompleteTarget" (by default the tweened
// object). A destroyed object takes its tweens with it, so their messages are never sent.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    private enum Kind { Scale, Color }

    // The tweens iTween itself started. A copy made by Instantiate of a tweened object is not
    // among them and removes itself: a tween belongs to the object it was started on.
    private static readonly HashSet<iTween> started = new HashSet<iTween>();

    private Kind kind;
    private float time;
    private float elapsed;
    private Vector3 scaleFrom;
    private Vector3 scaleTo;
    private Color colorTo;
    private List<ColorPart> colorParts;
    private string onComplete;
    private object onCompleteParams;
    private GameObject onCompleteTarget;

    /// <summary>
    /// One coloured part of the faded object (the object itself or one of its children).
    /// </summary>
    private class ColorPart
    {
        public SpriteRenderer sprite;
        public GUIText guiText;
        public Text text;
        public Image image;
        public Color from;
    }

    /// <summary>
    /// Pairs of key, value into a Hashtable for the Hashtable overloads.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Scales target (local scale) to scale over time seconds.
    /// </summary>
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    /// <summary>
    /// Scales target to args["scale"] over args["time"] seconds, then sends args["onComplete"].
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Begin(target, Kind.Scale, args);
        tween.scaleFrom = target.transform.localScale;
        tween.scaleTo = (Vector3)Arg(args, "scale", target.transform.localScale);
    }

    /// <summary>
    /// Sets target's local scale to scale at once, then scales it back to where it was over
    /// time seconds.
    /// </summary>
    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        iTween tween = Begin(target, Kind.Scale, Hash("time", time));
        tween.scaleTo = target.transform.localScale;
        tween.scaleFrom = scale;
        target.transform.localScale = scale;
    }

    /// <summary>
    /// Fades the colour of target and of its children (SpriteRenderer, GUIText, UI Text or
    /// Image, whichever each has) to args["color"] over args["time"] seconds, then sends
    /// args["onComplete"].
    /// </summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        iTween tween = Begin(target, Kind.Color, args);
        tween.colorTo = (Color)Arg(args, "color", new Color(1f, 1f, 1f, 1f));
        tween.colorParts = new List<ColorPart>();
        CollectColorParts(target.transform, tween.colorParts);
    }

    private static iTween Begin(GameObject target, Kind kind, Hashtable args)
    {
        started.RemoveWhere(t => t == null);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = System.Convert.ToSingle(Arg(args, "time", 1f));
        tween.onComplete = Arg(args, "onComplete", null) as string;
        tween.onCompleteParams = Arg(args, "onCompleteparams", null);
        tween.onCompleteTarget = Arg(args, "onCompleteTarget", null) as GameObject;
        started.Add(tween);
        return tween;
    }

    /// <summary>
    /// The value under key, the key matched without regard to case; fallback when absent.
    /// </summary>
    private static object Arg(Hashtable args, string key, object fallback)
    {
        foreach (DictionaryEntry entry in args)
        {
            string name = entry.Key as string;
            if (name != null && string.Equals(name, key, System.StringComparison.OrdinalIgnoreCase))
            {
                return entry.Value;
            }
        }
        return fallback;
    }

    private static void CollectColorParts(Transform node, List<ColorPart> parts)
    {
        ColorPart part = new ColorPart();
        part.sprite = node.GetComponent<SpriteRenderer>();
        part.guiText = node.GetComponent<GUIText>();
        part.text = node.GetComponent<Text>();
        part.image = node.GetComponent<Image>();
        if (part.sprite != null)
        {
            part.from = part.sprite.color;
            parts.Add(part);
        }
        else if (part.guiText != null)
        {
            part.from = part.guiText.color;
            parts.Add(part);
        }
        else if (part.text != null)
        {
            part.from = part.text.color;
            parts.Add(part);
        }
        else if (part.image != null)
        {
            part.from = part.image.color;
            parts.Add(part);
        }
        for (int i = 0; i < node.childCount; i++)
        {
            CollectColorParts(node.GetChild(i), parts);
        }
    }

    private void Update()
    {
        if (!started.Contains(this))
        {
            Destroy(this);
            return;
        }

        elapsed += Time.deltaTime;
        // A small allowance so that 0.2 s is twelve frames of 1/60 s despite float rounding.
        bool done = time <= 0f || elapsed >= time - 0.0001f;
        float t = done ? 1f : elapsed / time;
        if (kind == Kind.Scale)
        {
            transform.localScale = new Vector3(
                scaleFrom.x + (scaleTo.x - scaleFrom.x) * t,
                scaleFrom.y + (scaleTo.y - scaleFrom.y) * t,
                scaleFrom.z + (scaleTo.z - scaleFrom.z) * t);
        }
        else
        {
            foreach (ColorPart part in colorParts)
            {
                Color c = new Color(
                    part.from.r + (colorTo.r - part.from.r) * t,
                    part.from.g + (colorTo.g - part.from.g) * t,
                    part.from.b + (colorTo.b - part.from.b) * t,
                    part.from.a + (colorTo.a - part.from.a) * t);
                if (part.sprite != null)
                {
                    part.sprite.color = c;
                }
                else if (part.guiText != null)
                {
                    part.guiText.color = c;
                }
                else if (part.text != null)
                {
                    part.text.color = c;
                }
                else if (part.image != null)
                {
                    part.image.color = c;
                }
            }
        }

        if (done)
        {
            started.Remove(this);
            Destroy(this);
            if (!string.IsNullOrEmpty(onComplete))
            {
                GameObject target = onCompleteTarget != null ? onCompleteTarget : gameObject;
                target.SendMessage(onComplete, onCompleteParams);
            }
        }
    }
}
