/*
 * Plays a list of lines, one click at a time, showing either the boss or an employee as the
 * speaker. InitData caches the text and both portrait controls and shows the first line. Each
 * OnClick moves to the next line, and the dialog destroys itself after the last one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LRDialogCtrl : MonoBehaviour
{
    /// <summary>
    /// A line of dialog: isRight shows the boss portrait; otherwise the portrait of the person at
    /// personIndex is shown.
    /// </summary>
    [System.Serializable]
    public struct stLRDialog
    {
        public int personIndex;
        public bool isRight;
        public string dialog;
    }
    
    List<stLRDialog> _dialogL;
    int index;

    Text dtext;
    RoleUIControl _boss;
    RoleUIControl _employ;

    /// <summary>
    /// Keeps the caller's list itself; an empty list makes the first ShowOneDialog throw.
    /// </summary>
    public void InitData(List<stLRDialog> m_dialogL)
    {
        _dialogL = m_dialogL;
        index = 0;
        dtext = transform.Find("Dialog/Text").GetComponent<Text>();
        _boss = transform.Find("Dialog/boss").GetComponent<RoleUIControl>();
        _employ = transform.Find("Dialog/employ").GetComponent<RoleUIControl>();

        ShowOneDialog();
    }

    public void ShowOneDialog()
    {
        UIManager.instance.PlayOnButtonAudio();

        dtext.text = _dialogL[index].dialog;

        // The speaking side is scaled to 3.5 and the other to zero, and a separate animation is
        // played for each side.
        if (_dialogL[index].isRight){
            RoleModel.ImageGroup group = BossModel.instance.GetBossImage();
            _boss.ShowImage(group);
            _boss.ShowRoleStateAnim(RoleUIControl.RoleState.Def);
            _boss.transform.localScale = new Vector3(3.5f, 3.5f);
            _employ.transform.localScale = Vector3.zero;
            GetComponent<Animation>().Play("LRDialogRAnim");
        }
        else
        {
            _employ.ShowImageByIndex(PersonModel.instance.GetPersonByIndex(_dialogL[index].personIndex).image);
            _employ.ShowRoleStateAnim(RoleUIControl.RoleState.Def);
            _boss.transform.localScale = Vector3.zero;
            _employ.transform.localScale = new Vector3(3.5f, 3.5f);
            GetComponent<Animation>().Play("LRDialogLAnim");
        }
    }

    public void OnClick()
    {
        // Moves to the next line; stepping past the last one destroys the dialog.
        ++index;
        if(index >= _dialogL.Count)
        {
            DestroyThis();
            return;
        }
        ShowOneDialog();
    }

    void DestroyThis()
    {
        Destroy(gameObject);
    }
}
