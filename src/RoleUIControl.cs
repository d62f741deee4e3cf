/*
 * Shows a character portrait from a RoleModel.ImageGroup by giving each part child its sprite and
 * offset, and sets the portrait's Animator state. ShowImageByIndex first looks the group up in
 * RoleModel's bank, then draws it the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleUIControl : MonoBehaviour
{
    /// <summary>
    /// The Animator's "RoleState" integer takes these values.
    /// </summary>
    public enum RoleState
    {
        Def = 0,
        Work = 1,
        Happy = 2,
        Question = 3,
        Sleep = 4,
    }

    /// <summary>
    /// 显示形象：每个部件的子物体按序号换图并偏移
    /// </summary>
    public void ShowImage(RoleModel.ImageGroup m_Group)
    {
        for (int i = 0; i < RoleModel.ImageNum; i++)
        {
            string name = ((RoleModel.RoleImage)i).ToString();
            Transform part = transform.Find(name);
            Sprite sh;
            // Index 0 is the empty image.
            if (m_Group.Images[i].Index > 0)
            {
                // The sprite path adds the part index, so Hair with Index 3 loads RoleImage/Hair
                // (3). A missing sprite loads as null.
                sh = Resources.Load("RoleImage/" + name + " (" + m_Group.Images[i].Index + ")", typeof(Sprite)) as Sprite;
            }
            else
            {
                sh = Resources.Load("RoleImage/Empty", typeof(Sprite)) as Sprite;
            }
            part.GetComponent<Image>().sprite = sh;
            part.localPosition = new Vector3(m_Group.Images[i].OffsetX, m_Group.Images[i].OffsetY, 0);
        }
    }

    public void ShowImageByIndex(int m_Index)
    {
        // An index not in the bank falls back to the bank's first entry in GetNature.
        ShowImage(RoleModel.instance.GetNature(m_Index));
    }

    public void ShowRoleStateAnim(RoleState m_State)
    {
        GetComponent<Animator>().SetInteger("RoleState", (int)m_State);
    }
}
