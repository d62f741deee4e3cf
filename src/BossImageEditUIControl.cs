/*
 * Drives the boss appearance editor. InitUI shows the coin count, plays the enter animation,
 * caches UIManager and BossModel, and takes a working copy of the boss image so edits can be
 * reverted. Inc, Dec and RandomImage change part image indices, skipping ones BossModel.isCol
 * rejects, and redraw through ShowImage. InitUI must run first, because every handler uses the
 * fields it sets. DestroyThis hands the edited image to BossUIControl.FinishEdit before destroying
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossImageEditUIControl : MonoBehaviour
{
    public RoleModel.ImageGroup OldEdit;
    public RoleModel.ImageGroup CurrEdit;
    UIManager uiM;
    BossModel BossM;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitUI()
    {
        GameObject.Find("Canvas/Gen/BossImageEditUI/num").GetComponent<Text>().text = GameObject.Find("questionModel").GetComponent<BossModel>().GoldCoin.ToString();

        GetComponent<Animation>().Play("bossEditEnterAnim");
        
        uiM = GameObject.Find("uiManager").GetComponent<UIManager>();
        BossM = GameObject.Find("questionModel").GetComponent<BossModel>();
        OldEdit = GameObject.Find("questionModel").GetComponent<BossModel>().BossImage;
        CurrEdit = CopyTo(OldEdit);//防止改后不满意  有要求的话可以自主复原
        ShowImage();
    }

    /// <summary>
    /// Builds a new Images array and copies each part's index and offsets into it, so edits to
    /// CurrEdit never reach OldEdit's array.
    /// </summary>
    public RoleModel.ImageGroup CopyTo(RoleModel.ImageGroup source)
    { 
        RoleModel.ImageGroup copy;
        copy.Images = new RoleModel.ImageNature[RoleModel.ImageNum];
        copy.index = source.index;

        for(int i=0;i< RoleModel.ImageNum;i++)
        {
            copy.Images[i].Index = source.Images[i].Index;
            copy.Images[i].OffsetX = source.Images[i].OffsetX;
            copy.Images[i].OffsetY = source.Images[i].OffsetY;
        }
        return copy;
    }

    public void Inc(GameObject obj)
    {
        uiM.PlayOnButtonAudio();

        RoleModel.RoleImage part = (RoleModel.RoleImage)(System.Enum.Parse(typeof(RoleModel.RoleImage), obj.name));
        int imageIndex = CurrEdit.Images[(int)part].Index;

        bool isFind = true;
        while (isFind)
        {
            // Steps forward and wraps past ImagesMax to 0. The loop stops at the first index isCol
            // accepts, or at 0 even if 0 is not accepted. With ImagesMax 3 from index 1, it tries
            // 2 and 3, then stops at 0.
            imageIndex = (imageIndex + 1 > RoleModel.ImagesMax[(int)part]) ? 0 : (imageIndex + 1);
            if (imageIndex == 0)//循环过一遍
                isFind = false;
            if (BossM.isCol("RoleImage/" + part.ToString() + " (" + imageIndex + ")"))//判定可用
                isFind = false;
        }
        CurrEdit.Images[(int)part].Index = imageIndex;
        ShowImage();
    }

    public void Dec(GameObject obj)
    {
        uiM.PlayOnButtonAudio();

        RoleModel.RoleImage part = (RoleModel.RoleImage)(System.Enum.Parse(typeof(RoleModel.RoleImage), obj.name));
        int imageIndex = CurrEdit.Images[(int)part].Index;

        bool isFind = true;
        while (isFind)
        {
            // Mirrors Inc: stepping below 0 wraps to ImagesMax, and reaching 0 ends the search.
            // From index 0 with ImagesMax 3, it tries 3, 2 and 1, then stops at 0.
            imageIndex = (imageIndex - 1 >= 0) ? (imageIndex - 1) : RoleModel.ImagesMax[(int)part];
            if (imageIndex == 0)//循环过一遍
                isFind = false;
            if (BossM.isCol("RoleImage/" + part.ToString() + " (" + imageIndex + ")"))//判定可用
                isFind = false;
        }
        CurrEdit.Images[(int)part].Index = imageIndex;
        ShowImage();
    }

    public void RandomImage()
    {
        uiM.PlayOnButtonAudio();

        for (int i = 0; i < RoleModel.ImageNum; i++)
        {
            // The integer Random.Range excludes its upper bound, and rd is incremented before the
            // first check, so the first candidate falls in 1..ImagesMax[i]. Offsets are reset to 0
            // for every part.
            int rd = Random.Range(0, RoleModel.ImagesMax[i]);
            bool isFind = true;
            while (isFind)
            {
                rd = (rd + 1 > RoleModel.ImagesMax[i]) ? 0 : (rd + 1);
                if (rd == 0)//循环过一遍
                    isFind = false;
                if (BossM.isCol("RoleImage/" + ((RoleModel.RoleImage)i).ToString() + " (" + rd + ")"))//判定可用
                    isFind = false;
            }
            CurrEdit.Images[i].Index = rd;
            CurrEdit.Images[i].OffsetX = 0;
            CurrEdit.Images[i].OffsetY = 0;
        }
        ShowImage();
    }

    public void OnRstoreButton()
    {
        uiM.PlayOnButtonAudio();

        CurrEdit = CopyTo(OldEdit);
        ShowImage();
    }

    public void ShowImage()
    {
        transform.Find("role").GetComponent<RoleUIControl>().ShowImage(CurrEdit);
    }

    public void OnOKButton()
    {
        uiM.PlayOnButtonAudio();

        GetComponent<Animation>().Play("bossEditOutAnim");
    }

    public void DestroyThis()
    {
        GameObject.Find("Canvas/Gen/BossUI").GetComponent<BossUIControl>().FinishEdit(CurrEdit);
        Destroy(gameObject);
    }

    public void ShowBoxUIRole()
    {
        uiM.ShowBoxUI(BoxUIcontrol.ItemType.Role);
    }
}
