using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // What the three mode screens share, made by ModeScreen and handed to NewUIManagerN's fields.
    sealed class ModeParts
    {
        public GameObject Canvas, GameManager, UIManager, GameRoot, ColManagerObject, PlayingBg, btnManager, iap,
            TeachImgController, ReStartPanel, ToolPanel, FreePanel;
        public Text BestScoreTxt, scoreTxt, putoffNumTxt, RefreashNumTxt, WatchPropVideoCountTxt, ShowtoolTxt,
            ModeCH, ModeEN, BestLanguage, ScoreLanguage, ReStartTxt, ReturnStartTxt, ReStartPanelTxt, FreePanelBuyPropTxt;
        public Button ReturnStartBtn, NewGameBtn, PutoffBtn, RefreashBtn, Soundbtn, HelpBtn, CloseHelpBtn, UseReStartBtn,
            CancelUseReStartBtn, UseToolBtn, CancelUseToolBtn, BuyPropBtn, WatchToGetPropBtn, CancelUseFreeBtn;
        public Image ToolOnToolPanel, ToolOnFreePanel1, ToolOnFreePanel2, CoverUI, Teach1, Teach2;
        public Camera PlusCamera;
        public AudioSource sourceaudio;
    }

    // The mode screens' buttons and the NewUIManagerN handler each one calls.
    static readonly string[,] ModeButtons =
    {
        { "NewGameBtn", "PressNewGame" }, { "UseReStartBtn", "PressNewGameBtn" },
        { "CancelUseReStartBtn", "PressNotNewGameBtn" }, { "PutoffBtn", "PressPutoff" },
        { "RefreashBtn", "PressFreash" }, { "UseToolBtn", "PressToolBtn" },
        { "CancelUseToolBtn", "PressNotUseToolBtn" }, { "HelpBtn", "PressHelp" },
        { "CloseHelpBtn", "PressCloseHelp" }, { "ReturnStartBtn", "ReturnStart" },
        { "Soundbtn", "PressSoundBtn" }, { "BuyPropBtn", "PressFreeBtn" },
        { "WatchToGetPropBtn", "PressWatchToFreeBtn" }, { "CancelUseFreeBtn", "PressNotUseFreeBtn" },
    };

    // Hands the shared parts to the mode's screen controller as the scene file would: each of its
    // public fields takes the part of that name (sourceAudio and sourceaudio alike), and each
    // button is wired to its handler.
    static void HandParts(ModeParts p, MonoBehaviour ui)
    {
        foreach (FieldInfo part in typeof(ModeParts).GetFields())
        {
            FieldInfo field = ui.GetType().GetField(part.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (field != null)
            {
                field.SetValue(ui, part.GetValue(p));
            }
        }
        for (int i = 0; i < ModeButtons.GetLength(0); i++)
        {
            Button button = (Button)typeof(ModeParts).GetField(ModeButtons[i, 0]).GetValue(p);
            button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), ui, ModeButtons[i, 1]));
        }
    }

    // boardTop: y of row 0 (ColManagerObject's y). The board's BoxCollider2D on PlayingBg spans
    // x -2..2 and y boardBottom..boardTopEdge, so every tile (0.8 apart, caught within 0.53 of its
    // centre) lies inside it.
    static ModeParts ModeScreen(string modeCH, string modeEN, float boardTop, float colliderBottom, float colliderTop)
    {
        ModeParts p = new ModeParts();
        MainCamera();
        // Shows the board over the cover while a tile is being picked for removal.
        p.PlusCamera = Cam("PlusCamera", "Untagged");
        p.PlusCamera.enabled = false;
        p.GameManager = Obj("GameManager");
        p.UIManager = Obj("UIManager");
        // NewUIManagerN's own AudioSource: the power-up sounds, muted by the sound button.
        p.sourceaudio = Sound(p.UIManager);
        // GameRoot is hidden while a panel is open, and the tiles with it.
        p.GameRoot = Obj("GameRoot");
        p.ColManagerObject = Obj("ColManagerObject", p.GameRoot);
        p.ColManagerObject.transform.position = new Vector3(BoardLeft, boardTop, 0);
        p.PlayingBg = Obj("PlayingBg");
        p.PlayingBg.transform.position = new Vector3(0, (colliderBottom + colliderTop) / 2, 0);
        BoxCollider2D box = p.PlayingBg.AddComponent<BoxCollider2D>();
        box.size = new Vector2(-2 * BoardLeft + 0.8f, colliderTop - colliderBottom);
        p.btnManager = BtnManager();
        p.iap = Obj("iap");
        p.iap.AddComponent<IAP>();
        VideoAD video = Obj("VideoAD").AddComponent<VideoAD>();
        BuyCallback buy = Obj("BuyCallback").AddComponent<BuyCallback>();

        GameObject canvas = p.Canvas = Obj("Canvas");
        p.ModeCH = Txt("ModeCH", canvas, modeCH, false);
        p.ModeEN = Txt("ModeEN", canvas, modeEN, false);
        p.ScoreLanguage = Txt("ScoreLanguage", canvas);
        p.scoreTxt = Txt("scoreTxt", canvas, "0");
        p.BestLanguage = Txt("BestLanguage", canvas);
        p.BestScoreTxt = Txt("BestScoreTxt", canvas, "0");
        p.ReturnStartBtn = Btn("ReturnStartBtn", canvas, null);
        p.ReturnStartTxt = Txt("ReturnStartTxt", p.ReturnStartBtn.gameObject);
        p.NewGameBtn = Btn("NewGameBtn", canvas, null);
        p.ReStartTxt = Txt("ReStartTxt", p.NewGameBtn.gameObject);
        p.HelpBtn = Btn("HelpBtn", canvas, null);
        p.Soundbtn = Btn("Soundbtn", canvas, null, "Sprites/icon/soundon");
        Sound(p.Soundbtn.gameObject);
        p.PutoffBtn = Btn("PutoffBtn", canvas, null, "Sprites/icon/daoju");
        p.putoffNumTxt = Txt("putoffNumTxt", p.PutoffBtn.gameObject);
        p.RefreashBtn = Btn("RefreashBtn", canvas, null, "Sprites/icon/refresh");
        p.RefreashNumTxt = Txt("RefreashNumTxt", p.RefreashBtn.gameObject);
        p.CoverUI = Img("CoverUI", canvas, null, false);

        p.ReStartPanel = Obj("ReStartPanel", canvas, false);
        p.ReStartPanelTxt = Txt("ReStartPanelTxt", p.ReStartPanel);
        p.UseReStartBtn = Btn("UseReStartBtn", p.ReStartPanel, null);
        p.CancelUseReStartBtn = Btn("CancelUseReStartBtn", p.ReStartPanel, null);

        p.ToolPanel = Obj("ToolPanel", canvas, false);
        p.ToolOnToolPanel = Img("ToolOnToolPanel", p.ToolPanel);
        p.ShowtoolTxt = Txt("ShowtoolTxt", p.ToolPanel);
        p.UseToolBtn = Btn("UseToolBtn", p.ToolPanel, null);
        p.CancelUseToolBtn = Btn("CancelUseToolBtn", p.ToolPanel, null);

        // No uses left: buy or watch a video. Child 2 is the watch button; its child 2 is the
        // cooldown shown while the video may not be watched, its child 3 the "ready" mark.
        p.FreePanel = Obj("FreePanel", canvas, false);
        p.BuyPropBtn = Btn("BuyPropBtn", p.FreePanel, null);
        p.ToolOnFreePanel1 = Img("ToolOnFreePanel1", p.BuyPropBtn.gameObject);
        p.FreePanelBuyPropTxt = Txt("FreePanelBuyPropTxt", p.BuyPropBtn.gameObject);
        p.CancelUseFreeBtn = Btn("CancelUseFreeBtn", p.FreePanel, null);
        p.WatchToGetPropBtn = Btn("WatchToGetPropBtn", p.FreePanel, null);
        GameObject watch = p.WatchToGetPropBtn.gameObject;
        Img("VideoIcon", watch);
        p.ToolOnFreePanel2 = Img("ToolOnFreePanel2", watch);
        p.WatchPropVideoCountTxt = Txt("WatchPropVideoCountTxt", watch);
        Img("VideoReady", watch);

        p.TeachImgController = Obj("TeachImgController", canvas, false);
        p.Teach1 = Img("Teach1", p.TeachImgController);
        p.Teach2 = Img("Teach2", p.TeachImgController);
        p.CloseHelpBtn = Btn("CloseHelpBtn", p.TeachImgController, null);

        video.Loading = Obj("Loading", canvas, false);
        video.loadImage = Img("loadImage", video.Loading);
        buy.popUp = PopUp(canvas);
        return p;
    }

    // Mode 2 and 3's "next tile" preview and praise effect.
    static Image NextNumImg(GameObject canvas, out Text nextNumTxt)
    {
        Image img = Img("NextNumImg", canvas);
        nextNumTxt = Txt("NextNumTxt", img.gameObject);
        return img;
    }

    static GameObject PraiseEffect(string name, GameObject canvas, RuntimeAnimatorController controller)
    {
        GameObject effect = Obj(name, canvas, false);
        Sound(effect);
        GameObject child = Img("Praise", effect).gameObject;
        child.AddComponent<Animator>().runtimeAnimatorController = controller;
        return effect;
    }

    // Plus One: tap a tile to add one; five health points, a combo sound per chained merge, and a
    // revive panel when health runs out.
    static void BuildModel1()
    {
        // The fresh board drops to 1.2 below ColManagerObject (Column1.IniPanel), the restored one
        // sits at it: row 0 at y 1.6 fresh, 2.8 restored.
        ModeParts p = ModeScreen("加一", "Plus One", 2.8f, -2.0f, 3.2f);
        GameManager1 gm = p.GameManager.AddComponent<GameManager1>();
        gm.Prefab = Tile("Chess1", false);
        p.ColManagerObject.AddComponent<ColumnManager1>();
        p.PlayingBg.AddComponent<CtrlManager1>();
        NewUIManager1 ui = p.UIManager.AddComponent<NewUIManager1>();

        HandParts(p, ui);
        ui.showScoreTxt = ScorePrefab("showScoreTxt");

        // Health: five images, full (green) on a fresh board.
        GameObject health = Obj("Health", p.Canvas);
        ui.Health = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            ui.Health[i] = Img("Health" + i, health);
            ui.Health[i].color = new Color(0.55f, 0.78f, 0.29f, 1f);
        }
        // The merge sounds: comboclip[k] for the k-th merge of a chain, 8 from the ninth on.
        GameObject effect = Obj("EffectAudio", p.Canvas);
        ui.EffectAudio = Sound(effect);
        ui.comboclip = new AudioClip[9];
        for (int i = 0; i < 9; i++)
        {
            ui.comboclip[i] = Resources.Load<AudioClip>("Audio/combo" + (i + 1));
        }
        // Out of health: watch a video to revive before the count (its text) reaches 0.
        ui.WatchPanel = Obj("WatchPanel", p.Canvas, false);
        ui.WatchVideoCountTxt = Txt("WatchVideoCountTxt", ui.WatchPanel, "5");
        ui.WatchToReviveBtn = Btn("WatchToReviveBtn", ui.WatchPanel, ui.PressWatchToReviveBtn);
    }

    // Match Two: drag a tile onto an equal neighbour to double it; the next tile is previewed.
    static void BuildModel2()
    {
        // Same drop as mode 1 (Column2.IniPanel): row 0 at y 1.6 fresh, 2.8 restored.
        ModeParts p = ModeScreen("配二", "Match Two", 2.8f, -2.0f, 3.2f);
        GameManager2 gm = p.GameManager.AddComponent<GameManager2>();
        gm.Prefab = Tile("Chess2", false);
        p.ColManagerObject.AddComponent<ColumnManager2>();
        // The drag line from the held tile to the one under the pointer.
        Obj("Line", p.PlayingBg).AddComponent<LineRenderer>();
        p.PlayingBg.AddComponent<CtrlManager2>();
        NewUIManager2 ui = p.UIManager.AddComponent<NewUIManager2>();

        HandParts(p, ui);
        ui.ShowScoreTxt = ScorePrefab("ShowScoreTxt");

        ui.NextLanguage = Txt("NextLanguage", p.Canvas);
        ui.NextNumImg = NextNumImg(p.Canvas, out ui.NextNumTxt);
        ui.controller1 = new RuntimeAnimatorController();
        ui.ScoreEffect = PraiseEffect("ScoreEffect", p.Canvas, ui.controller1);
    }

    // Add Three: swipe the board; 1 and 2 make 3, equal tiles from 3 up merge.
    static void BuildModel3()
    {
        // Column3 places tiles straight at their rows: row 0 at y 1.6.
        ModeParts p = ModeScreen("合三", "Add Three", 1.6f, -2.0f, 2.0f);
        GameManager3 gm = p.GameManager.AddComponent<GameManager3>();
        gm.Prefab = Tile("Chess3", true);
        p.ColManagerObject.AddComponent<ColumnManager3>();
        // The merge sound on the board, the slide sound on the sound button.
        Sound(p.PlayingBg, "Audio/mode3mix");
        p.Soundbtn.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/mode3move");
        p.PlayingBg.AddComponent<CtrlManager3>();
        p.TeachImgController.name = "TeachController";
        NewUIManager3 ui = p.UIManager.AddComponent<NewUIManager3>();

        HandParts(p, ui);
        ui.TeachController = p.TeachImgController;
        ui.ShowScoreTxt = ScorePrefab("ShowScoreTxt");

        ui.NextLanguage = Txt("NextLanguage", p.Canvas);
        ui.NextNumImg = NextNumImg(p.Canvas, out ui.NextNumTxt);
        ui.NextNumTxt.gameObject.AddComponent<Outline>();
        ui.controller = new RuntimeAnimatorController();
        ui.AddEffect = PraiseEffect("AddEffect", p.Canvas, ui.controller);
    }
}
