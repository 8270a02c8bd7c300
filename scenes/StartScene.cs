using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The title screen: pick a mode with the arrows, Play, Setting, the leaderboard. GlobalParameter
    // and CtrlAudio are made here and kept across scenes; on a later visit the new copies destroy
    // themselves in their Awake.
    static void BuildStart()
    {
        MainCamera();
        // First, so its Awake sets GlobalParameter.Instance before NewUIManagerOnStart's Awake.
        Obj("GlobalParameter").AddComponent<GlobalParameter>();
        GameObject music = Obj("CtrlAudio");
        Sound(music, "Audio/bgm");
        music.AddComponent<CtrlAudio>();
        Obj("ChartboostSetup").AddComponent<ChartboostSetup>();
        GameObject btnManager = BtnManager();

        NewUIManagerOnStart ui = Obj("UIManager").AddComponent<NewUIManagerOnStart>();
        GameObject canvas = Obj("Canvas");
        ui.btnManager = btnManager;

        // Language labels: the code shows the pair member of the machine's language.
        ui.GameTitleCH = Txt("GameTitleCH", canvas, "数字谜题", false).gameObject;
        ui.GameTitleEN = Txt("GameTitleEN", canvas, "Number Puzzle", false).gameObject;
        ui.GameModeCH = Txt("GameModeCH", canvas, "模式", false).gameObject;
        ui.GameModeEN = Txt("GameModeEN", canvas, "Mode", false).gameObject;

        // One Text is both the shown mode name and what Play switches on.
        Text modeName = Txt("GameModeName", canvas, "Plus One");
        ui.GameModeName = modeName;
        ui.ModelTxt = modeName;
        ui.ChooseModelTxt = new string[] { "Plus One", "Match Two", "Add Three" };
        // Image 0 starts highlighted: its colour becomes SaveColor[0], the others' SaveColor[1].
        ui.ChooseModelImg = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            ui.ChooseModelImg[i] = Img("ChooseModelImg" + i, canvas);
            ui.ChooseModelImg[i].color = i == 0 ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        ui.leftBtn = Btn("leftBtn", canvas, ui.PressLeftBtn);
        ui.rightBtn = Btn("rightBtn", canvas, ui.PressRightBtn);

        ui.BestCH = Txt("BestCH", canvas, "最佳", false).gameObject;
        ui.BestEN = Txt("BestEN", canvas, "Best", false).gameObject;
        ui.BestScoreTxt = Txt("BestScoreTxt", canvas, "0");
        ui.MaxNumCH = Txt("MaxNumCH", canvas, "最大数字", false).gameObject;
        ui.MaxNumEN = Txt("MaxNumEN", canvas, "Max Number", false).gameObject;
        ui.MaxNumbertxt = Txt("MaxNumbertxt", canvas, "0");
        ui.PlayCountCH = Txt("PlayCountCH", canvas, "游戏次数", false).gameObject;
        ui.PlayCountEN = Txt("PlayCountEN", canvas, "Games Played", false).gameObject;
        ui.PlayCountTxt = Txt("PlayCountTxt", canvas, "0");

        Button play = Btn("Play", canvas, ui.PressPlay);
        ui.PlayLanguage = Txt("PlayLanguage", play.gameObject, "Play");
        Btn("Setting", canvas, ui.PressSetting);
        // The leaderboard button's handler lives on CommonUI, which this button carries.
        GameObject rank = Img("rankBtn", canvas).gameObject;
        CommonUI common = rank.AddComponent<CommonUI>();
        ui.rankBtn = rank.AddComponent<Button>();
        ui.rankBtn.onClick.AddListener(common.OnShowLeaderboard);

        GameObject buildDate = Obj("BuildDate", canvas);
        buildDate.AddComponent<Text>();
        buildDate.AddComponent<BuildDate>();
    }
}
