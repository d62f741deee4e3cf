/*
 * Builds the staff room, the talk panels and the park, and wires the scene-switch buttons under
 * gen to GameManage. Portraits in these prefabs go through RoleAt, which adds RoleUIControl at a
 * path and returns that object. It reads uiM.bossUIPre, set in BuildCoreLoop, and the BossModel on
 * questionModel, created in Build, so both must exist first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The staff room, talks and the park.</summary>
    static void BuildStaff(UIManager uiM, GameObject gen)
    {
        GameManage gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        string[] scenes = { "ChangeUIToPark", "ChangeUIToEmployee", "ChangeUIToBoss" };
        for (int i = 0; i < scenes.Length; i++)
        {
            // Child names start at Button1, hence i + 1. Button1 goes to the park, Button2 to the
            // staff room and Button3 to the boss room.
            Transform button = gen.transform.Find("ScenceButton/Button" + (i + 1));
            button.GetComponent<Animator>();
            Editor.OnClick(button.GetComponent<Button>(), gameM, scenes[i]);
        }

        EmployeeUIControl employee = Pre<EmployeeUIControl>("EmployeeUI", "EmployeeUI");
        employee.SteatPre = Engine.Prefab("Steat");
        employee.SteatPre.GetComponent<Button>();
        RoleAt(employee.SteatPre, "Role/role");
        Btn(employee, "Mask/EmployeeUIPanel/AddSteat", "OnAddSteat");
        int firstSlot = GameObject.Find("questionModel").GetComponent<BossModel>().ItemPlaceInBossRoomCount;
        // The staff room shelf takes the item places the boss room does not, indices from
        // ItemPlaceInBossRoomCount up to ItemPlaceCount - 1. For example, a room count of 16 and a
        // total of 20 would give item16 to item19.
        for (int i = firstSlot; i < BossModel.ItemPlaceCount; i++)
        {
            string slot = "Mask/EmployeeUIPanel/Bookshelf/Item/item" + i;
            Btn(employee, slot, "ShowItemImageSettingUI", employee.transform.Find(slot).gameObject);
        }
        uiM.EmployeeUIPre = employee.gameObject;

        EmployeeRecordUIControl record = Pre<EmployeeRecordUIControl>("EmployeeRecord", "EmployeeRecord");
        RoleAt(record.gameObject, "back/RolePanel/Role/role");
        Btn(record, "back/Button1/Image", "OnChat");
        Btn(record, "back/Button2/Image", "OnRaise");
        Btn(record, "back/Button3/Image", "OnDisCharge");
        Btn(record, "back/CloseButton", "OutAnim");
        Clip(record, "UIOutAnim", "DestroyThis");
        uiM.EmployeeRecordUIPre = record.gameObject;

        PersonDialogueControl dialog = Pre<PersonDialogueControl>("PersonDialog", "PersonDialog");
        dialog.PersonDialogPre = Bubble("Dialogue");
        dialog.BossDialogPre = Bubble("DialogueBoss");
        dialog.NoNewDialogPre = Engine.Prefab("NoNewDialog");
        // The empty-talk prefab is tagged for lookup, and its text is set to an ellipsis.
        dialog.NoNewDialogPre.tag = "NoNewDialog";
        dialog.NoNewDialogPre.transform.Find("Text").GetComponent<Text>().text = "……";
        // Both answers call OnAns and are told apart by the int argument, 1 or 2.
        Btn(dialog, "back/Answer/Answer1", "OnAns", 1);
        Btn(dialog, "back/Answer/Answer2", "OnAns", 2);
        Btn(dialog, "back/CloseButton", "OutAnim");
        Clip(dialog, "UIOutAnim", "DestroyThis");
        uiM.PersonDialoguePre = dialog.gameObject;

        LRDialogCtrl lrDialog = Pre<LRDialogCtrl>("LRDialogPanel");
        RoleAt(lrDialog.gameObject, "Dialog/boss");
        RoleAt(lrDialog.gameObject, "Dialog/employ");
        // The whole Dialog object is the button, and clicking it calls OnClick.
        Btn(lrDialog, "Dialog", "OnClick");
        uiM.LRDialogUIPre = lrDialog.gameObject;

        GameObject cat = Engine.Prefab("Cat");
        cat.GetComponent<Animator>();
        // One cat object serves both the boss controller and, further down, the park.
        uiM.bossUIPre.GetComponent<BossUIControl>().CatUIPre = cat;

        ParkControl park = Pre<ParkControl>("ParkUI", "ParkUI");
        park.transform.Find("Image/ItemU/Light").GetComponent<Animator>();
        park.rolePre = Engine.Prefab("roleGen");
        RoleAt(park.rolePre, "role").GetComponent<Button>();
        park.CarPre = Engine.Prefab("CarGen");
        park.CarPre.AddComponent<CarControl>();
        park.CatPre = cat;
        park.ComputerPre = Engine.Prefab("Computer");
        uiM.ParkUIPre = park.gameObject;
    }

    /// <summary>A portrait at path: RoleUIControl with the Animator that takes its "RoleState".</summary>
    static GameObject RoleAt(GameObject parent, string path)
    {
        // Returns the portrait so callers can keep working on it, as the park does for its role.
        GameObject role = parent.transform.Find(path).gameObject;
        role.AddComponent<RoleUIControl>();
        role.GetComponent<Animator>();
        return role;
    }

    /// <summary>A talk bubble with the speaker's portrait.</summary>
    static GameObject Bubble(string name)
    {
        GameObject bubble = Engine.Prefab(name);
        RoleAt(bubble, "Role/role");
        return bubble;
    }
}
