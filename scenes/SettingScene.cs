/*
 * Builds the settings scene: a camera, the click-sound manager and NewUISetting, with its home,
 * sound, remove-ads and restore buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The settings screen: home, sound, remove ads and restore that purchase.
    static void BuildSetting()
    {
        MainCamera();
        GameObject btnManager = BtnManager();
        NewUISetting ui = Obj("UIManager").AddComponent<NewUISetting>();
        IAP iap = Obj("iap").AddComponent<IAP>();
        BuyCallback buy = Obj("BuyCallback").AddComponent<BuyCallback>();
        GameObject canvas = Obj("Canvas");
        ui.btnmanager = btnManager;

        ui.Setting_CH = Txt("Setting_CH", canvas, "设置", false).gameObject;
        ui.Setting_EN = Txt("Setting_EN", canvas, "Settings", false).gameObject;
        ui.ReturnHome = Btn("ReturnHome", canvas, ui.PressReturnHome);
        ui.Sound = Btn("Sound", canvas, ui.PressSoundBtn, "Sprites/icon/soundon");
        // These two buttons call the IAP component made above directly, not NewUISetting.
        ui.ADmove = Btn("ADmove", canvas, iap.Buy_RemoveAds);
        ui.Restore = Btn("Restore", canvas, iap.RestorePurchases);
        buy.popUp = PopUp(canvas);
    }
}
