/*
 * Routes an ad button press to the matching rewarded-video slot and, once the video reports its
 * reward, shows a confirmation box whose callback applies that slot's reward. The button passes
 * its slot as a string. The string is logged as an analytics event, parsed into
 * AdsManager.VideoSceneName, and used both to look up the slot ID and to pick the reward branch.
 * Rewards are applied only inside the message box callback, which finds the relevant panel by its
 * hierarchy path and updates it.
 */
using UnityEngine;

public class AdsButtonCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// m_VideoName must spell a VideoSceneName member exactly. Enum.Parse throws on any other name,
    /// and by then the analytics event has already been sent.
    /// </summary>
    public void onButton(string m_VideoName)
    {
        Debug.Log("Click Ads Button " + m_VideoName);
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Click, m_VideoName);
        AdsManager.VideoSceneName _VideoName = (AdsManager.VideoSceneName)System.Enum.Parse(typeof(AdsManager.VideoSceneName), m_VideoName);
        switch (_VideoName)
        {
            case AdsManager.VideoSceneName.BossDeskIncome:
                {
                    // If the slot is not loaded, showRewardVideo returns at once and never runs
                    // this lambda, so the press has no visible effect.
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), (code) =>
                    {
                        UIManager.instance.ShowMessageBox("获得奖励：资金增加！", "确定", null,
                            (GameObject a) => {
                            // GameObject.Find returns null when the panel at this path is inactive
                            // or absent, and GetComponent would then throw.
                            GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().HideAdsButton();
                            AdsManager.instance.GiveReward("Income");
                            AdsManager.instance.setAdsShowTime(_VideoName);
                            GameObject.Find("Canvas/Gen/AdsUIPanel").GetComponent<AdsUIContrl>().OutAnim();
                        });
                    });
                }
                break;
            case AdsManager.VideoSceneName.CompanyName:
                {
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), (code) =>
                    {
                        UIManager.instance.ShowMessageBox("获得奖励：起始资金增加！", "确定", null,
                            (GameObject a) => {
                                CompanyNameUIContorl CNUI = GameObject.Find("Canvas/Gen/CompanyNameSettingPanel").GetComponent<CompanyNameUIContorl>();
                                CNUI.HideAdsButton();
                                CNUI.AddCompanyAss();
                            });
                    });
                }
                break;
            case AdsManager.VideoSceneName.GrowGold:
                {
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), (code) =>
                    {
                        UIManager.instance.ShowMessageBox("获得奖励：代金卷增加！", "确定", null,
                            (GameObject a) => {
                                growUIcontrol CNUI = GameObject.Find("Canvas/Gen/GrowUIPanel").GetComponent<growUIcontrol>();
                                CNUI.HideAdsButton();
                                CNUI.AddGoldCoin();
                            });
                    });
                }
                break;
            case AdsManager.VideoSceneName.BoxGold:
                {
                    AdsManager.instance.showRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), (code) =>
                    {
                        // The counter shows BoxAdsCount + 1 against the daily maximum. For
                        // example, with 2 views counted and a maximum of 5, the box reads 3/5.
                        UIManager.instance.ShowMessageBox(
                            string.Format("获得奖励：代金卷增加！\n{0}/{1}",
                            AdsManager.instance.BoxAdsCount + 1,
                            AdsManager.instance.c_BoxAdsCountMax),
                            "确定", null,
                            (GameObject a) => {
                                BoxUIcontrol CNUI = GameObject.Find("Canvas/Gen/BoxPanel").GetComponent<BoxUIcontrol>();
                                CNUI.HideAdsButton();
                                CNUI.AddGoldCoin();
                                // The box slot is reloaded here only when isBoxAdsCountMax returns
                                // true, which happens while fewer than c_BoxAdsCountMax views are
                                // counted or after the date has moved on.
                                if(AdsManager.instance.isBoxAdsCountMax())
                                {
                                    AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(_VideoName), (l_code) =>
                                    {
                                        Debug.Log("Do  Load.callback Again " + l_code);
                                    });
                                }
                            });
                    });
                }
                break;
            case AdsManager.VideoSceneName.ParkDailog:
                break;
            // EmployDailog lands here and returns without showing a video.
            default: return;
        }
    }
}
