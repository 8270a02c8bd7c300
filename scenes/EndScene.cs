/*
 * Builds the game-over scene: a camera, the click-sound manager, and a NewUIManagerOnEnd whose
 * fields receive the canvas texts and images made here, while its handlers are wired to the Again,
 * Home, rating and later buttons. The Chinese and English labels start inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The game-over screen: the round's score and records, Again, Home, and the rating panel.
    static void BuildEnd()
    {
        MainCamera();
        GameObject btnManager = BtnManager();
        NewUIManagerOnEnd ui = Obj("UIManager").AddComponent<NewUIManagerOnEnd>();
        GameObject canvas = Obj("Canvas");
        ui.btnManager = btnManager;

        ui.OverLanguage = Txt("OverLanguage", canvas);
        ui.GetScoreTxt = Txt("GetScoreTxt", canvas, "0");
        ui.NewScoreImg = Img("NewScoreImg", canvas);
        ui.BestLanguage = Txt("BestLanguage", canvas);
        ui.HisBestScoreTxt = Txt("HisBestScoreTxt", canvas, "0");
        // Only the label objects are stored, so the controller can switch each language member on.
        ui.MaxNumCH = Txt("MaxNumCH", canvas, "最大数字", false).gameObject;
        ui.MaxNUMEN = Txt("MaxNUMEN", canvas, "Max Number", false).gameObject;
        ui.HisMaxNumTxt = Txt("HisMaxNumTxt", canvas, "0");
        ui.PlayCountCH = Txt("PlayCountCH", canvas, "游戏次数", false).gameObject;
        ui.PlayCountEN = Txt("PlayCountEN", canvas, "Games Played", false).gameObject;
        ui.PlayCountTxt = Txt("PlayCountTxt", canvas, "0");
        ui.PutoffProp = Img("PutoffProp", canvas);
        ui.RefreshProp = Img("RefreshProp", canvas);

        ui.NewModelBtn = Btn("NewModelBtn", canvas, ui.PressNewModel);
        ui.AgainLanguage = Txt("AgainLanguage", ui.NewModelBtn.gameObject);
        // Home is wired but kept in no field.
        Btn("HomeBtn", canvas, ui.PressReturnHome);

        // The rating panel starts hidden, and its texts and buttons are built inside it.
        ui.CommentPanel = Obj("CommentPanel", canvas, false);
        ui.CommentCH = Txt("CommentCH", ui.CommentPanel, "喜欢这个游戏吗？给它评分，送你每种道具各两个！", false);
        ui.CommentEN = Txt("CommentEN", ui.CommentPanel, "Enjoying the game? Rate it and get two of each item!", false);
        Btn("RateBtn", ui.CommentPanel, ui.PressComment);
        Btn("LaterBtn", ui.CommentPanel, ui.PressNotComment);
    }
}
