using UnityEngine;

public class AdsUIContrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EnterAnim()
    {
        GetComponent<Animation>().Play("UIEnterAnim");
    }//显示

    public void OutAnim()
    {
        // Closing this panel also hides the boss ad button and restarts the BossDeskIncome
        // cooldown, even when no ad was watched.
        GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().HideAdsButton();

        AdsManager.instance.setAdsShowTime(AdsManager.VideoSceneName.BossDeskIncome);

        GetComponent<Animation>().Play("UIOutAnim");
    }//隐藏

    public void DestroyThis()//删除
    {
        Destroy(gameObject);
    }
}
