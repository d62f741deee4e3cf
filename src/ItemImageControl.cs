/*
 * Runs the panel for choosing which decoration goes into a selected room slot. enterAnim reads the
 * slot number from the clicked object's name and redraws the item grid. The grid dims items
 * BossModel has not collected and marks items already placed. ChangeItem and discharge send the
 * choice to BossUIControl or EmployeeUIControl, depending on whether the slot number is below
 * ItemPlaceInBossRoomCount, and then play the exit animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemImageControl : MonoBehaviour
{
    public GameObject ItemSettingPre;
    /// <summary>
    /// The number of Item objects the grid expects under back/mask/Panel, and the size of
    /// ItemUsedList.
    /// </summary>
    public static int ItemBankCount = 37;
    
    private GameObject ItemSetting;
    private UIManager uiM;
    private BossModel BossM;

    private int SelectPlaceIndex;       //选择物品槽的下标
    private int SelectItemIndex;        //选中的物品的下标
    /// <summary>
    /// Marks for items already placed in some slot; InitItemImage sets entries and never clears
    /// them.
    /// </summary>
    private bool[] ItemUsedList = new bool[ItemBankCount];

    // Start is called before the first frame update
    void Start()
    {
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void enterAnim(GameObject obj)
    {
        // Drops the first four characters of the name and parses the rest, so "Item7" yields 7; a
        // non-numeric remainder makes int.Parse throw.
        SelectPlaceIndex = int.Parse(obj.name.Remove(0, 4));

        GameObject.Find("Canvas/Gen/ItemImageSettingPanel/back/num").GetComponent<Text>().text = GameObject.Find("questionModel").GetComponent<BossModel>().GoldCoin.ToString();
        InitItemImage();
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void InitItemImage()
    {
        // BossM is assigned only here, so enterAnim or RefreshUI must run before ChangeItem or
        // discharge can use it.
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        int[] usedList = BossM.ItemImageList;
        for (int i = 0;i< usedList.Length;i++)
        {
            // Negative entries are empty slots. Any other entry must be below ItemBankCount, or
            // indexing ItemUsedList throws.
            if(usedList[i] >= 0)
            {
                ItemUsedList[usedList[i]] = true;
                BossM.GetItem("ItemImage/ItemImage" + usedList[i]);
            }
        }
        for (int i = 0; i < ItemBankCount; i++)
        {
            // Uncollected items get a faint black tint and a disabled button, so they cannot be
            // chosen.
            if (!BossM.isCol("ItemImage/ItemImage" + i))
            {
                transform.Find("back/mask/Panel/Item" + i + "/ItemImage").GetComponent<Image>().color = new Color(0, 0, 0, 0.13333334f);
                transform.Find("back/mask/Panel/Item" + i).GetComponent<Button>().interactable = false;
            }
            else
            {
                transform.Find("back/mask/Panel/Item" + i + "/ItemImage").GetComponent<Image>().color = Color.white;
                transform.Find("back/mask/Panel/Item" + i).GetComponent<Button>().interactable = true;
            }

            GameObject used = transform.Find("back/mask/Panel/Item" + i + "/Used").gameObject;

            // Placed items show a 30x30 Used marker; the rest shrink it to zero size.
            if (ItemUsedList[i])
            {
                used.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
            }
            else
            {
                used.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            }
        }
    }

    //更改物品
    public void ChangeItem(GameObject obj)
    {
        SelectItemIndex = int.Parse(obj.name.Remove(0, 4));
        // Slot numbers run across both rooms: those below ItemPlaceInBossRoomCount belong to the
        // boss room, and higher numbers go to the employee room.
        if (SelectPlaceIndex < BossM.ItemPlaceInBossRoomCount)
        {
            GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().PlaceOneItem(SelectPlaceIndex, SelectItemIndex);
        }
        else
        {
            GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>().PlaceOneItem(SelectPlaceIndex, SelectItemIndex);
        }
        OutAnim();
    }
    //卸载物品
    public void discharge()
    {       
        if (SelectPlaceIndex < BossM.ItemPlaceInBossRoomCount)
        {
            GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().dischargeItem(SelectPlaceIndex);
        }
        else
        {
            GameObject.Find("Canvas/Gen/EmployeeUI").GetComponent<EmployeeUIControl>().dischargeItem(SelectPlaceIndex);
        }
        OutAnim();
    }

    public void OutAnim()
    {
        uiM.PlayOnButtonAudio();
        GetComponent<Animation>().Play("UIOutAnim");
        
    }
    /// <summary>
    /// Destroys the panel by its scene path, not through this component's own object.
    /// </summary>
    public void DestroyThis()
    {
        Destroy(GameObject.Find("Canvas/Gen/ItemImageSettingPanel"));
        
    }

    //获取更多
    public void ShowBoxUIItem()
    {
        uiM.ShowBoxUI(BoxUIcontrol.ItemType.Item);
    }

    //刷新UI
    public void RefreshUI()
    {
        // Same text and grid refresh as enterAnim, without reading a new slot or replaying the
        // entry animation.
        GameObject.Find("Canvas/Gen/ItemImageSettingPanel/back/num").GetComponent<Text>().text = GameObject.Find("questionModel").GetComponent<BossModel>().GoldCoin.ToString();
        InitItemImage();
    }
}
