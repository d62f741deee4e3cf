/*
 * Adds the platform-service panels and fits ad buttons into prefabs that earlier builders made.
 * BuildServices reads OriginUIPre, bossUIPre, CompanyNameUIPre, GrowUIPre and BoxUIPre, so it must
 * run after the builders that set them. RunLaunchChecks runs at the end of Build, after the title
 * screen is open, and does nothing unless GameConfig's HaoYou is set.
 */
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The platform services' panels: real name, underage notice, activation key, ads.</summary>
    static void BuildServices(UIManager uiM, GameObject gen)
    {
        RealNameUIControl realName = Pre<RealNameUIControl>("RealNamePanel");
        realName.transform.Find("back/Name/InputField/Text").GetComponent<Text>();
        realName.transform.Find("back/Name/InputField").GetComponent<InputField>();
        realName.transform.Find("back/ID/InputField/Text").GetComponent<Text>();
        realName.transform.Find("back/ID/InputField").GetComponent<InputField>();
        Btn(realName, "back/OKButton", "OnOKButton");
        Btn(realName, "back/CloseButton", "OutAnim");
        Clip(realName, "UIOutAnim", "DestroyThis");
        uiM.RealNameUIPre = realName.gameObject;
        // The title's real-name button calls UIManager.ShowRealNameUI, which needs OriginUIPre
        // from BuildTitle.
        Editor.OnClick(uiM.OriginUIPre.transform.Find("Gen/RealNameButton").GetComponent<Button>(), uiM, "ShowRealNameUI");

        UnderageUIControl underage = Pre<UnderageUIControl>("UnderagePanel");
        Btn(underage, "back/OKButton", "OnOKButton");
        Clip(underage, "UIOutAnim", "DestroyThis");
        uiM.UnderageUIPre = underage.gameObject;

        KeyUIControl key = Pre<KeyUIControl>("HYKeyPanel");
        key.transform.Find("back/InputField/Text").GetComponent<Text>();
        key.transform.Find("back/InputField").GetComponent<InputField>();
        Btn(key, "back/OKButton/Button", "OnClickButton");
        Btn(key, "back/GetKeyButton", "OnGetKey");
        Btn(key, "back/CloseButton", "OutAnim");
        Clip(key, "UIOutAnim", "DestroyThis");
        uiM.KeyCheckUIPre = key.gameObject;

        AdsUIContrl ads = Pre<AdsUIContrl>("AdsUIPanel");
        AdsButtonAt(ads.gameObject, "back/AdsButton", AdsManager.VideoSceneName.BossDeskIncome);
        Btn(ads, "back/CloseButton", "OutAnim");
        Clip(ads, "UIOutAnim", "DestroyThis");
        uiM.BossAdsUIPre = ads.gameObject;

        Btn(uiM.bossUIPre.GetComponent<BossUIControl>(), "desk/Ads", "OnAdsButton");
        AdsButtonAt(uiM.CompanyNameUIPre, "back/txt2/Reward", AdsManager.VideoSceneName.CompanyName);
        AdsButtonAt(uiM.GrowUIPre, "Gen/GoldCoin/Reward", AdsManager.VideoSceneName.GrowGold);
        // This is the reward button that BuildOffice scaled to zero; it gets its ad control here.
        AdsButtonAt(uiM.BoxUIPre, "back/Reward", AdsManager.VideoSceneName.BoxGold);
    }

    /// <summary>An ad button at path in a prefab: AdsButtonCtrl.onButton with the slot's name.</summary>
    static void AdsButtonAt(GameObject panel, string path, AdsManager.VideoSceneName slot)
    {
        AdsButtonCtrl button = panel.transform.Find(path).gameObject.AddComponent<AdsButtonCtrl>();
        // The empty path makes Btn use the object itself. The slot is passed as its enum name, so
        // GrowGold becomes the string GrowGold.
        Btn(button, "", "onButton", slot.ToString());
    }

    /// <summary>
    /// The licence checks that run once the title is open: the channel package check, then the
    /// key panel when the key server asks for a key. A failed request is logged, not fatal.
    /// </summary>
    static void RunLaunchChecks()
    {
        if (!GameConfig.instance.HaoYou)
        {
            return;
        }
        new CheckApkInstall().checkIsInstall();
        try
        {
            // An activated game skips CheckNeedKeyUI entirely, because && stops at the first false
            // operand.
            if (!GameManage.instance.isActivation && UIManager.instance.CheckNeedKeyUI())
            {
                UIManager.instance.ShowKeyCheckUI();
            }
        }
        catch (WebException e)
        {
            // Only WebException is caught, so a failed key check is logged and the launch goes on.
            // Any other exception still leaves Build.
            Debug.Log("Key check failed: " + e.Message);
        }
    }
}
