/*
 * Drives the boss office screen: showUI caches BossModel and UIManager, draws the boss figure and
 * the placed items, wires the figure and TV buttons, spawns the cat if owned and plays the entry
 * animation. Item placement edits BossModel.ItemImageList and redraws single slots, keeping each
 * item in at most one slot. Update cycles the cat animation every 120 seconds and every 30 seconds
 * rechecks whether the BossDeskIncome rewarded-video button should appear. Update reads bossM,
 * which only showUI assigns.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach to Boss UI (in Game Scene)
/// handle Boss related matter.
/// </summary>

public class BossUIControl : MonoBehaviour
{
    RoleModel RoleM;
    Transform BossRole;

    BossModel bossM;
    UIManager uiM;

    // bossImage editor
    public GameObject BossEditUIPre;
    /// <summary>
    /// Instance of BossEditUIPre while the editor is open.
    /// </summary>
    GameObject BossEditUI;

    // ItemImage setting
    public GameObject ItemImageSettingUIPre;
    GameObject ItemImageSettingUI;

    // Cat
    public int CatIndex = 0;
    /// <summary>
    /// Seconds since the last cat animation change; showUI and each change reset it.
    /// </summary>
    float gametime = 0;
    public GameObject CatUIPre;
    GameObject CatUI;
    /// <summary>
    /// Highest cat animation index; ChangeCatAnim picks from 1 up to this.
    /// </summary>
    int CatAnimMax = 5;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (bossM.isHaveCat)
        {
            gametime += Time.deltaTime;
            if (gametime > 120f)
            {
                ChangeCatAnim();
                gametime = 0;
            }
        }
        _AdsgameTime += Time.deltaTime;
        // When both checks pass the button is shown; Update never hides it.
        if (_AdsgameTime > c_AdsTimeDru)
        {
            _AdsgameTime = 0f;
            if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BossDeskIncome)) && AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.BossDeskIncome))
            {
                ShowAdsButton();
            }
        }
    }

    public void showUI()
    {
        bossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
        gametime = 0;
        ///// in Boss office

        // show Boss Image
        ShowBossImage();
        // Clicking the boss figure opens the image editor.
        transform.Find("boss/role").GetComponent<Button>().onClick.AddListener(ShowBossImageEditUI);
        // show item image in desk/bookshelf
        ShowAllItemImage();
        // Cat
        if (bossM.isHaveCat)
        {
            ShowCatUI();
        }

        transform.Find("tv").GetComponent<Button>().onClick.AddListener(uiM.ShowCompanyRankUI);

        GetComponent<Animation>().Play("bossEnterAnim");

        // Pop Ads
        if (AdsManager.instance.isTimeOverforAdsDure(AdsManager.VideoSceneName.BossDeskIncome))
        {
            Debug.Log("RewardV In Time");
            // A video that is not ready yet is requested and the button stays hidden until a later
            // Update check finds it ready; outside the time window the button is hidden.
            if (!AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BossDeskIncome)))
            {
                Debug.Log("RewardV not Ready");
                HideAdsButton();
                AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BossDeskIncome), (string l_code) =>
                {
                    Debug.Log("Do Load.callback " + l_code);
                });
            }
            else
            {
                Debug.Log("RewardV is Ready");
                ShowAdsButton();
            }
        }
        else
        {
            Debug.Log("RewardV Out Time");
            HideAdsButton();
        }
    }
    public void destoryUI()
    {
        Destroy(gameObject);
    }
    //show ui
    public void ShowBossImage()
    {
        RoleModel.ImageGroup roleimageG = new RoleModel.ImageGroup();
        // GetBossImage may reset the stored image to the default outfit before it is drawn.
        roleimageG = bossM.GetBossImage();

        //show
        BossRole = transform.Find("boss/role");
        BossRole.GetComponent<RoleUIControl>().ShowImage(roleimageG);
        BossRole.GetComponent<RoleUIControl>().ShowRoleStateAnim(RoleUIControl.RoleState.Def);
    }
    public void ShowBossImageEditUI()
    {
        uiM.PlayOnButtonAudio();

        BossEditUI = Instantiate(BossEditUIPre, Vector2.zero, Quaternion.identity);
        BossEditUI.transform.SetParent(GameObject.Find("Canvas/Gen").transform, false);
        BossEditUI.name = "BossImageEditUI";
        BossEditUI.transform.SetAsLastSibling();
        BossEditUI.GetComponent<BossImageEditUIControl>().InitUI();

        // Scale zero hides the figure while the editor is open; FinishEdit restores 3.5, redraws
        // and saves.
        BossRole.localScale = new Vector3(0, 0, 0);
    }
    public void FinishEdit(RoleModel.ImageGroup editResult)
    {
        bossM.BossImage = editResult;
        BossRole.localScale = new Vector3(3.5f, 3.5f, 1);
        ShowBossImage();
        SaveDataModel.SaveData();
    }

    public void ShowItemImageSettingUI(GameObject obj)
    {
        uiM.ShowItemImageSettingUI(obj);
        UIManager.instance.PlayOnButtonAudio();
    }
    public void ShowAllItemImage()
    {
        if (!bossM.CheckItemList())
        {
            bossM.InitItemImageList();
        }

        // Only the room's slots are drawn, so stored slots beyond them stay invisible.
        for (int i=0; i< BossModel.instance.ItemPlaceInBossRoomCount; i++)
        {
            ShowOneItemImage(i, bossM.ItemImageList[i]);
        }
    }
    public void PlaceOneItem(int Placeindex, int ItemIndex)
    {
        // Finds the slot already holding this item so it never shows twice. Example: item 9 in
        // slot 1 placed into slot 14 clears slot 1, redraws it empty, then fills slot 14.
        int findInt=-1;
        for (int i = 0; i < BossModel.ItemPlaceCount; i++)
        {
            if (bossM.ItemImageList[i] == ItemIndex)
            {
                findInt = i;
                break;
            }
        }
        if (findInt!=-1)
        {
            bossM.ItemImageList[findInt] = -1;
            // Cleared slots outside the room are stored but not redrawn.
            if (findInt< bossM.ItemPlaceInBossRoomCount)
            {
                ShowOneItemImage(findInt, -1);
            }
        }

        bossM.ItemImageList[Placeindex] = ItemIndex;
        ShowOneItemImage(Placeindex, ItemIndex);
    }
    public void dischargeItem(int PlaceIndex)
    {
        bossM.ItemImageList[PlaceIndex] = -1;
        ShowOneItemImage(PlaceIndex, -1);
    }

    public void ShowOneItemImage(int Placeindex, int ItemIndex)
    {
        Image m_image;
        // Slots 0 to 13 are bookshelf objects and higher slots desk objects, named by slot number,
        // e.g. desk/item15.
        if (Placeindex<14)
        {
            m_image = GameObject.Find("Canvas/Gen/BossUI/bookshelf/item"+Placeindex).GetComponent<Image>();
        }
        else if(Placeindex > 13)
        {
            m_image = GameObject.Find("Canvas/Gen/BossUI/desk/item" + Placeindex).GetComponent<Image>();
        }
        else
        {
            m_image = GameObject.Find("Canvas/Gen/BossUI/desk/item15").GetComponent<Image>();
        }
        Sprite m_sprite;
        // Any negative index shows the Empty sprite.
        if (ItemIndex >= 0)
        {
            m_sprite = Resources.Load("ItemImage/ItemImage" + ItemIndex.ToString(), typeof(Sprite)) as Sprite;
        }
        else
        {
            m_sprite = Resources.Load("ItemImage/Empty", typeof(Sprite)) as Sprite;
        }
        m_image.sprite = m_sprite;
        // Sizes the Image to the sprite's own pixel size.
        m_image.SetNativeSize();
    }

    /////////// Cat
    public void ShowCatUI()
    {
        CatUI = Instantiate(CatUIPre, Vector2.zero, Quaternion.identity);
        CatUI.transform.SetParent(GameObject.Find("Canvas/Gen/BossUI/desk").transform, false);
        CatUI.name = "Cat";
        // As the desk's last child the cat draws above the desk items.
        CatUI.transform.SetAsLastSibling();

        ChangeCatAnim();
    }
    public void ChangeCatAnim()
    {
        // Integer Random.Range excludes the upper bound, so this yields 1 to 5.
        int animIndex = Random.Range(1, CatAnimMax + 1);
        CatUI.GetComponent<Animator>().SetInteger("Index", animIndex);
        switch (animIndex)
        {
            // Only animation 2 sits at the origin; the others are raised to y 18.7.
            case 1: CatUI.GetComponent<RectTransform>().localPosition = new Vector2(0, 18.7f); break;
            case 2: CatUI.GetComponent<RectTransform>().localPosition = new Vector2(0, 0); break;
            case 3: CatUI.GetComponent<RectTransform>().localPosition = new Vector2(0, 18.7f); break;
            case 4: CatUI.GetComponent<RectTransform>().localPosition = new Vector2(0, 18.7f); break;
            case 5: CatUI.GetComponent<RectTransform>().localPosition = new Vector2(0, 18.7f); break;
        }
    }


    // Ads
    float _AdsgameTime = 0f;
    /// <summary>
    /// Interval in seconds between readiness checks in Update.
    /// </summary>
    float c_AdsTimeDru = 30f;//second
    public void ShowAdsButton()
    {
        // Rechecks readiness so the button and the AD_Show event only appear with a loaded video.
        if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BossDeskIncome)))
        {
            // Showing and hiding by scale keeps the button active, so GameObject.Find can still
            // locate it; 0.25 is its shown size.
            GameObject.Find("Canvas/Gen/BossUI/desk/Ads").transform.localScale = new Vector2(0.25f, 0.25f);
            YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, "BossDeskIncome");
        }
    }
    public void HideAdsButton()
    {
        GameObject.Find("Canvas/Gen/BossUI/desk/Ads").transform.localScale = Vector2.zero;
    }
    public void OnAdsButton()
    {
        UIManager.instance.ShowBossAdsUI();
    }
}
