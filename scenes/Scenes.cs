// Stands in for the game's Unity scene files: each scene's objects, the public fields the editor
// would have set, the buttons' handlers, and the prefabs those fields point at, built in plain C#.
// The stand-in SceneManager.LoadScene calls Build with the scene's name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Build(string sceneName)
    {
        switch (sceneName)
        {
            case "Start":
                BuildStart();
                break;
            case "Model1":
                BuildModel1();
                break;
            case "Model2":
                BuildModel2();
                break;
            case "Model3":
                BuildModel3();
                break;
            case "End":
                BuildEnd();
                break;
            case "Setting":
                BuildSetting();
                break;
            default:
                throw new ArgumentException("no scene named " + sceneName);
        }
    }

    // The board's geometry. The camera sits at (0, 0, -10), orthographic, half-height 5, so the
    // 720 x 1280 screen spans x -2.8125..2.8125 and y -5..5. Tiles of column c, row r are placed
    // at (c * 0.8, -r * 0.8) from ColManagerObject (GameManagerN.ColSpace and RowSpace).
    const float CameraSize = 5f;
    const float BoardLeft = -1.6f;

    // ---- small builders ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    static Text Txt(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite = null, bool active = true)
    {
        Image img = Obj(name, parent, active).AddComponent<Image>();
        if (sprite != null)
        {
            img.sprite = Resources.Load<Sprite>(sprite);
        }
        return img;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick, string sprite = null)
    {
        Image img = Img(name, parent, sprite);
        Button b = img.gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    static AudioSource Sound(GameObject go, string clip = null)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        if (clip != null)
        {
            source.clip = Resources.Load<AudioClip>(clip);
        }
        return source;
    }

    static Camera Cam(string name, string tag)
    {
        GameObject go = Obj(name);
        go.tag = tag;
        go.transform.position = new Vector3(0, 0, -10);
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = CameraSize;
        return cam;
    }

    static Camera MainCamera()
    {
        return Cam("Main Camera", "MainCamera");
    }

    // The click sound that every screen's buttons play through btnlistener.
    static GameObject BtnManager()
    {
        GameObject go = Obj("btnManager");
        Sound(go, "Audio/click");
        go.AddComponent<btnlistener>();
        return go;
    }

    // BuyCallback's pop-up: popUp is a Text whose parent is the panel it shows.
    static Text PopUp(GameObject canvas)
    {
        GameObject panel = Obj("PopUpPanel", canvas, false);
        Text text = Txt("popUp", panel);
        Btn("ClosePopUpBtn", panel, () => panel.SetActive(false));
        return text;
    }

    // ---- prefabs: made once, made again after Host.Reset destroyed them ----

    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    static GameObject Prefab(string name, Func<string, GameObject> make)
    {
        GameObject p;
        if (!prefabs.TryGetValue(name, out p) || p == null)
        {
            p = make(name);
            prefabs[name] = p;
        }
        return p;
    }

    // A board tile: tag "Chess", SpriteRenderer; child 0 the number (GUIText kept over the tile by
    // TextFollwChess); children 1 and 2 the touch effects, hidden until used, child 2 also with a
    // SpriteRenderer for mode 2's highlight.
    static GameObject Tile(string name, bool model3)
    {
        return Prefab(name, n =>
        {
            GameObject tile = Host.NewPrefab(n);
            tile.tag = "Chess";
            tile.AddComponent<SpriteRenderer>();
            if (model3)
            {
                tile.AddComponent<Model3Chess>();
            }
            GameObject text = Obj("Number", tile);
            text.AddComponent<GUIText>();
            text.AddComponent<TextFollwChess>();
            Obj("Effect1", tile, false).AddComponent<ParticleSystem>();
            GameObject effect2 = Obj("Effect2", tile, false);
            effect2.AddComponent<ParticleSystem>();
            effect2.AddComponent<SpriteRenderer>();
            return tile;
        });
    }

    // The floating score: a copy rises from the tile that scored and is destroyed.
    static GameObject ScorePrefab(string name)
    {
        return Prefab(name, n =>
        {
            GameObject score = Host.NewPrefab(n);
            GameObject text = Obj("Number", score);
            text.AddComponent<GUIText>();
            text.AddComponent<TextFollwChess>();
            return score;
        });
    }
}
