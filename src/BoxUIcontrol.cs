/*
 * Runs the gold-for-item box panel, where the player pays a fixed gold price to draw a weighted
 * random collectible and can watch a rewarded video for more gold. enterAnim must run first. It
 * looks up the UI manager, the model that holds gold and the collection, and the game manager. It
 * also pushes the Box game state and fills the labels the other methods reuse. OnBuyButton
 * charges, draws through RandomItem, shows the result through setItem and grants it, then delayed
 * Invoke calls reset the animator and the button. Update polls ad readiness, and DestroyThis pops
 * the Box state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BoxUIcontrol : MonoBehaviour
{
    private UIManager uiM;
    private BossModel BossM;

    private Animator Anitor;
    private ItemType itemt;

    private Button buyB;
    private GameManage gameM;
    private GameManage.GameState lastGameState;

    /// <summary>
    /// Set after the first purchase, so later purchases also raise the reopen animator flag.
    /// </summary>
    public bool isBoxOpened;
    /// <summary>
    /// Seconds after a purchase before ButtonSave closes the box and lets buying resume.
    /// </summary>
    private float SaveTime = 2.7f;
    /// <summary>
    /// While false, Update polls ad readiness every frame. Once true, polling stops until
    /// HideAdsButton or enterAnim clears it.
    /// </summary>
    public bool isAdsLoad;
    /// <summary>
    /// Price of one draw. The label shows it with no decimals and purchases charge its floor, so 30
    /// costs 30 gold.
    /// </summary>
    private float OpenMoney = 30;
    private GameManage.GameState currGameState = GameManage.GameState.Box;
    // Start is called before the first frame update
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        if (!isAdsLoad)
        {
            if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BoxGold)))
            {
                // The reward button is shown only when isBoxAdsCountMax() returns true. When it
                // returns false, polling stops and the button keeps whatever scale it already has.
                if (AdsManager.instance.isBoxAdsCountMax())
                {
                    ShowAdsButton();
                }
                else
                {
                    isAdsLoad = true;
                }

            }
            else
            {
                // HideAdsButton also clears isAdsLoad, so a video that is not ready keeps being
                // polled.
                HideAdsButton();
            }
        }

    }
    public enum ItemType
    {
        All, Role, Item
    }
    public void enterAnim(ItemType m_itemtype)
    {
        // If no video is ready, a load is requested and isAdsLoad is cleared so Update polls again
        // until the video becomes ready.
        if (!AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BoxGold)) && AdsManager.instance.isBoxAdsCountMax())
        {
            AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.BoxGold), delegate (string l_code)
            {
                Debug.Log("Do Load.callback " + l_code);
            });
            isAdsLoad = false;
        }
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
        gameM.AddGameState(GameManage.GameState.Box);
        GameObject.Find("Canvas/Gen/BoxPanel/back/GoldCoin/num").GetComponent<Text>().text = BossM.GoldCoin.ToString();
        GameObject.Find("Canvas/Gen/BoxPanel/back/BuyButton/Text (1)").GetComponent<Text>().text = OpenMoney.ToString("f0");

        buyB = GameObject.Find("Canvas/Gen/BoxPanel/back/BuyButton/Image").GetComponent<Button>();
        CheckBuyButtonState();

        isBoxOpened = false;
        itemt = m_itemtype;
        Anitor = GameObject.Find("Canvas/Gen/BoxPanel/back/Box/Image").GetComponent<Animator>();
        Anitor.SetBool("isOpen", false);
        Anitor.SetBool("Openage", false);
        this.GetComponent<Animation>().Play("UIEnterAnim");
    }
    public void CheckBuyButtonState()
    {
        // When gold is short, for example 29 against 30, the price label turns red and the buy
        // button is disabled.
        if (BossM.GoldCoin < OpenMoney)
        {
            GameObject.Find("Canvas/Gen/BoxPanel/back/BuyButton/Text (1)").GetComponent<Text>().color = Color.red;
            ChangeButtonState(false);

        }
        else
        {
            ChangeButtonState(true);
        }
    }
    public void ChangeButtonState(bool state)
    {
        buyB.interactable = state;
    }
    public void OnBuyButton()
    {
        // Returns with no sound and no charge when gold is below the floored price.
        if (BossM.GoldCoin < Mathf.FloorToInt(OpenMoney)) return;

        uiM.PlayOnButtonAudio();
        // On a repeat purchase the reopen flag is raised, and OpenAgeSave clears it 0.2 seconds
        // later. Invoke finds that method by its name string.
        if (isBoxOpened)
        {
            Anitor.SetBool("Openage", true);
            Invoke("OpenAgeSave", 0.2f);
        }

        BossM.GoldCoin -= Mathf.FloorToInt(OpenMoney);
        GameObject.Find("Canvas/Gen/BoxPanel/back/GoldCoin/num").GetComponent<Text>().text = BossM.GoldCoin.ToString();

        // The drawn resource path serves three uses: the sprite to load, the item granted to the
        // model, and the event payload.
        string path = RandomItem(itemt);
        setItem(path);
        BossM.GetItem(path);

        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.OpenBox, path);
        Anitor.SetBool("isOpen", true);
        isBoxOpened = true;
        // Buying stays disabled until ButtonSave runs SaveTime seconds later. ButtonSave then
        // rechecks gold, so the button may stay disabled.
        ChangeButtonState(false);

        Invoke("ButtonSave", SaveTime);
    }

    /// <summary>
    /// Picks one CollectList entry by weight and prefers entries not yet collected. All matches
    /// every type.
    /// </summary>
    public string RandomItem(ItemType m_type)
    {
        string returnPath = "";
        List<BossModel.CollectorSt> list = new List<BossModel.CollectorSt> { };
        float allWeigth = 0;
        foreach (var childItem in BossM.CollectList)
        {
            if (!childItem.isCollect)
            {
                if (childItem.type == m_type || m_type == ItemType.All)
                {
                    list.Add(childItem);
                    allWeigth += childItem.weight;
                }

            }
        }

        // When every matching entry is already collected, the draw falls back to all matching
        // entries, so duplicates become possible. At least one matching entry must exist, because
        // list[0] is read below.
        if (list.Count == 0)
        {
            foreach (var childItem in BossM.CollectList)
            {
                if (childItem.type == m_type || m_type == ItemType.All)
                {
                    list.Add(childItem);
                    allWeigth += childItem.weight;
                }
            }
        }

        // Walks the running weight sum and returns the first entry whose sum reaches the roll.
        // Example: weights 1 and 3 give a total of 4, and a roll of 2.5 passes the first entry
        // (sum 1) and stops at the second (sum 4).
        float random = Random.Range(0, allWeigth);
        float gen = 0;
        returnPath = list[0].Path;
        foreach (var childItem in list)
        {
            gen += childItem.weight;
            if (gen >= random)
            {
                returnPath = childItem.Path;
                break;
            }
        }


        return returnPath;
    }

    public void setItem(string Path)
    {
        // Loads the sprite from Resources by path and sizes the image to it. The scale is set to
        // zero, so the item stays invisible until something scales it back up.
        Transform Item = GameObject.Find("Canvas/Gen/BoxPanel/back/Box/Image/Item").transform;

        Sprite ItemImage = Resources.Load(Path, typeof(Sprite)) as Sprite;

        Item.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);

        Item.GetComponent<Image>().sprite = ItemImage;
        Item.GetComponent<Image>().SetNativeSize();
    }

    public void OpenAgeSave()
    {
        Anitor.SetBool("Openage", false);
    }
    /// <summary>
    /// Invoked SaveTime seconds after a purchase. It closes the box animation and re-enables buying
    /// only if gold still covers the price.
    /// </summary>
    public void ButtonSave()
    {
        Anitor.SetBool("isOpen", false);
        ChangeButtonState(true);
        CheckBuyButtonState();
    }
    public void OutAnim()
    {
        uiM.PlayOnButtonAudio();
        this.GetComponent<Animation>().Play("UIOutAnim");
    }
    public void DestroyThis()
    {
        // Only boxes of the Item type refresh the item image panel before closing.
        if (itemt == ItemType.Item)
        {
            GameObject.Find("Canvas/Gen/ItemImageSettingPanel").GetComponent<ItemImageControl>().RefreshUI();
        }
        gameM.RemoveGameState(GameManage.GameState.Box);
        Destroy(gameObject);
    }
    public void HideAdsButton()
    {
        GameObject.Find("Canvas/Gen/BoxPanel/back/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
        isAdsLoad = false;
    }
    public void ShowAdsButton()
    {
        GameObject.Find("Canvas/Gen/BoxPanel/back/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getVideoRewardImage("GrowGold");
        GameObject.Find("Canvas/Gen/BoxPanel/back/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, "BoxGold");
        isAdsLoad = true;
    }
    /// <summary>
    /// Reward handler for the box video. It bumps the ad count and the last show time, saves,
    /// grants the gold reward, then refreshes the gold label and the buy button, which may now
    /// become clickable.
    /// </summary>
    public void AddGoldCoin()
    {

        AdsManager.instance.BoxAdsCount++;
        AdsManager.instance.LastBoxAdsShowTime = System.DateTime.Now;
        SaveDataModel.SaveData();
        AdsManager.instance.GiveReward("Gold");
        GameObject.Find("Canvas/Gen/BoxPanel/back/GoldCoin/num").GetComponent<Text>().text = BossM.GoldCoin.ToString();
        CheckBuyButtonState();
    }
}
