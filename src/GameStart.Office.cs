/*
 * Completes the office prefabs after BuildCoreLoop has set uiM.bossUIPre. It wires the boss room's
 * item slots and TV, the portrait editor, the item picker, the loot box, and the info and setting
 * panels, each with Btn and Clip like the core panels. Some prefabs are stored on the boss
 * controller instead of on uiM, and the item picker is stored on both. The top bar works
 * differently: it lives in the scene under gen, and its buttons call UIManager methods directly
 * through TopBtn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The office extras: boss look, items, loot box, records, ranking, TV, settings, info panels.</summary>
    static void BuildOffice(UIManager uiM, GameObject gen)
    {
        BossUIControl boss = uiM.bossUIPre.GetComponent<BossUIControl>();
        // Sixteen slots share one running index: 0 to 13 are bookshelf/item0 to item13, and 14 and
        // 15 are desk/item14 and desk/item15. Each slot passes its own object to
        // ShowItemImageSettingUI.
        for (int i = 0; i < 16; i++)
        {
            string slot = (i < 14 ? "bookshelf/item" : "desk/item") + i;
            Btn(boss, slot, "ShowItemImageSettingUI", boss.transform.Find(slot).gameObject);
        }
        GameObject tv = boss.transform.Find("tv").gameObject;
        tv.transform.Find("Text").gameObject.AddComponent<TvTxtControl>();
        tv.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Music/tv");
        SoundEffectCtrl tvSound = tv.AddComponent<SoundEffectCtrl>();
        tvSound.minDuraTime = 20f;
        tvSound.maxDuraTime = 40f;

        BossImageEditUIControl edit = Pre<BossImageEditUIControl>("BossImageEditUI");
        edit.transform.Find("role").gameObject.AddComponent<RoleUIControl>();
        // Parts are walked by number and named by RoleModel.RoleImage, so i = 1 gives Inc/Hair and
        // Dec/Hair. ImageNum must equal the enum's seven values, or a bare number is used as the
        // child name.
        for (int i = 0; i < RoleModel.ImageNum; i++)
        {
            string part = ((RoleModel.RoleImage)i).ToString();
            Btn(edit, "Inc/" + part, "Inc", edit.transform.Find("Inc/" + part).gameObject);
            Btn(edit, "Dec/" + part, "Dec", edit.transform.Find("Dec/" + part).gameObject);
        }
        Btn(edit, "RandomButton", "RandomImage");
        Btn(edit, "RestoreButton", "OnRstoreButton");
        Btn(edit, "OKButton", "OnOKButton");
        Btn(edit, "BoxButton", "ShowBoxUIRole");
        Clip(edit, "bossEditOutAnim", "DestroyThis");
        // The editor prefab is stored on the boss controller, not on uiM.
        boss.BossEditUIPre = edit.gameObject;

        ItemImageControl items = Pre<ItemImageControl>("ItemImageSettingPanel");
        // Item slots run from Item0 to Item(ItemBankCount - 1), and each passes its own object to
        // ChangeItem.
        for (int i = 0; i < ItemImageControl.ItemBankCount; i++)
        {
            string item = "back/mask/Panel/Item" + i;
            Btn(items, item, "ChangeItem", items.transform.Find(item).gameObject);
        }
        Btn(items, "back/discharge", "discharge");
        Btn(items, "back/BoxButton", "ShowBoxUIItem");
        Btn(items, "back/CloseButton", "OutAnim");
        Clip(items, "UIOutAnim", "DestroyThis");
        boss.ItemImageSettingUIPre = items.gameObject;
        // The same item picker prefab is set on both the boss controller and uiM.
        uiM.ItemImageSettingUIPre = items.gameObject;

        BoxUIcontrol box = Pre<BoxUIcontrol>("BoxPanel");
        // The reward button is hidden until ShowAdsButton scales it up.
        box.transform.Find("back/Reward").localScale = Vector3.zero;
        // The buy click is taken by the Image child of BuyButton, not by BuyButton itself.
        Btn(box, "back/BuyButton/Image", "OnBuyButton");
        Btn(box, "back/CloseButton", "OutAnim");
        Clip(box, "UIOutAnim", "DestroyThis");
        uiM.BoxUIPre = box.gameObject;

        RecordUIControl record = Pre<RecordUIControl>("RecordPanel");
        record.SpecialPre = Engine.Prefab("Special");
        Btn(record, "back/CloseButton", "OutAnim");
        Clip(record, "UIOutAnim", "DestroyThis");
        uiM.RecordUIPre = record.gameObject;

        CompanyRankUIControl rank = Pre<CompanyRankUIControl>("CompanyRankPanel");
        Btn(rank, "back/CloseButton", "OutAnim");
        Clip(rank, "UIOutAnim", "DestroyThis");
        uiM.CompanyRankUIPre = rank.gameObject;

        SettingUIControl setting = Pre<SettingUIControl>("SettingPanel");
        Btn(setting, "Gen/SoundButton", "OnSoundButton");
        Btn(setting, "Gen/QuitButton", "OnQuitButton");
        Btn(setting, "Gen/CloseButton", "outAnim");
        Clip(setting, "commonUIOutAnim", "Destorythis");
        uiM.SettingUIPre = setting.gameObject;

        companydataUIControl company = Pre<companydataUIControl>("companydata");
        Btn(company, "CloseButton", "outAnim");
        Clip(company, "companydataOutAnim", "Destorythis");
        uiM.companydataUIPre = company.gameObject;

        gamedataUIControl game = Pre<gamedataUIControl>("gamedata");
        Btn(game, "CloseButton", "outAnim");
        Clip(game, "gamedataOutAnim", "Destorythis");
        uiM.gamedataUIPre = game.gameObject;

        projectUIControl project = Pre<projectUIControl>("projectInfoUI");
        Btn(project, "back/CloseButton", "OutAnim");
        Clip(project, "UIOutAnim", "DestroyThis");
        uiM.ProjectInfoUIPre = project.gameObject;

        Transform top = gen.transform.Find("topPanel");
        TopHelpControl help = top.Find("TopHelp").gameObject.AddComponent<TopHelpControl>();
        // topPanel is the scene object Build created under gen, not a prefab. The help button
        // passes the TopHelp object to ShowTopHelp.
        TopBtn(top, "HelpButton", uiM, "ShowTopHelp", help.gameObject);
        TopBtn(top, "SettingButton", uiM, "ShowSettingUI");
        TopBtn(top, "RecordButton", uiM, "ShowRecordUI");
        TopBtn(top, "BoxButton", uiM, "ShowBoxUIAll");
        TopBtn(top, "moralePanel", uiM, "ShowCompanyDataUI");
        TopBtn(top, "dauPanel", uiM, "ShowGameDataUI");
        TopBtn(top, "SchedulePanel", uiM, "ShowProjectInfoUI");
    }

    /// <summary>A button on the static top bar that calls a UIManager method.</summary>
    static void TopBtn(Transform top, string path, UIManager uiM, string method, params object[] args)
    {
        // Unlike Btn, the click target here is uiM rather than a component on the button's own
        // object.
        Editor.OnClick(top.Find(path).GetComponent<Button>(), uiM, method, args);
    }
}
