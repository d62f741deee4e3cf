/*
 * Edits a character portrait made of seven parts, each with a sprite index and an x/y offset. The
 * on-screen Index and Offset texts hold the real values: Inc and Dec write the new index into the
 * text, and ShowImage calls GetValue to read every part back from the UI before loading sprites.
 * Index 0 shows RoleImage/Empty, and any other n loads RoleImage/<Part> (n).
 */
using UnityEngine;

public class RoleImageControl : MonoBehaviour
{
    private UIManager uim;
    /// <summary>
    /// Slot i matches RoleImage member i and RoleModel.ImagesMax[i].
    /// </summary>
    public ImageGroup[] Images = new ImageGroup[7];

    // Start is called before the first frame update
    void Start()
    {
        // uim is set before RandomImage, which plays the button sound through it.
        uim = GameObject.Find("uiManager").GetComponent<UIManager>();
        for (int i = 0; i < Images.Length; i++)
        {
            Images[i] = new ImageGroup() { Index = 0, OffsetX = 0, OffsetY = 0 };
        }

        RandomImage();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public enum RoleImage
    {
        Hat,
        Hair,
        Glasses,
        Mustache,
        Earings,
        Necklace,
        Clothes
    }
    public struct ImageGroup
    {
        public int Index;
        public float OffsetX;
        public float OffsetY;
    }

    public void Inc(GameObject obj)
    {
        uim.PlayOnButtonAudio();
        // The clicked object's name must equal a RoleImage member, e.g. Hair; any other name makes
        // Enum.Parse throw.
        RoleImage ri = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);
        // Wraps past the maximum back to 0, so with a max of 39, index 39 goes to 0; Dec wraps 0
        // to the maximum.
        Images[(int)ri].Index = Images[(int)ri].Index + 1 > RoleModel.ImagesMax[(int)ri] ? 0 : Images[(int)ri].Index + 1;
        obj.transform.Find("Index").GetComponent<UnityEngine.UI.Text>().text = Images[(int)ri].Index.ToString();
        ShowImage();
    }
    public void Dec(GameObject obj)
    {
        uim.PlayOnButtonAudio();
        RoleImage ri = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);
        Images[(int)ri].Index = Images[(int)ri].Index - 1 >= 0 ? Images[(int)ri].Index - 1 : RoleModel.ImagesMax[(int)ri];
        obj.transform.Find("Index").GetComponent<UnityEngine.UI.Text>().text = Images[(int)ri].Index.ToString();
        ShowImage();
    }

    public void ShowImage()
    {
        GetValue();

        for (int i = 0; i < Images.Length; i++)
        {
            string name = ((RoleImage)i).ToString();
            Transform part = GameObject.Find(string.Format("Canvas/BackGround/WorkCard/HeadPanel/RoleImage/{0}", name)).transform;
            Sprite sh;
            if (Images[i].Index > 0)
            {
                sh = Resources.Load("RoleImage/" + name + " (" + Images[i].Index + ")", typeof(Sprite)) as Sprite;
            }
            else
            {
                sh = Resources.Load("RoleImage/Empty", typeof(Sprite)) as Sprite;

            }
            part.GetComponent<UnityEngine.UI.Image>().sprite = sh;
            part.localPosition = new Vector3(Images[i].OffsetX, Images[i].OffsetY, 0);
        }
    }

    public void GetValue()
    {
        for (int i = 0; i < Images.Length; i++)
        {
            string img = ((RoleImage)i).ToString();
            // int.Parse throws on non-numeric Index text, while a failed float.TryParse sets the
            // offset to 0.
            Images[i].Index = int.Parse(GameObject.Find(string.Format("Canvas/{0}/Index", img)).GetComponent<UnityEngine.UI.Text>().text);
            float.TryParse(GameObject.Find(string.Format("Canvas/{0}/Offset/OffsetX/Text", img)).GetComponent<UnityEngine.UI.Text>().text, out Images[i].OffsetX);
            float.TryParse(GameObject.Find(string.Format("Canvas/{0}/Offset/OffsetY/Text", img)).GetComponent<UnityEngine.UI.Text>().text, out Images[i].OffsetY);
        }
    }

    public void RandomImage()
    {
        uim.PlayOnButtonAudio();
        for (int i = 0; i < Images.Length; i++)
        {
            // The int overload excludes the upper bound, so random picks stay between 0 and
            // ImagesMax[i] - 1.
            Images[i].Index = Random.Range(0, RoleModel.ImagesMax[i]);
        }
        // ShowUI must run before ShowImage, because ShowImage re-reads the indexes from the texts
        // that ShowUI writes.
        ShowUI();
        ShowImage();
    }

    public void ShowUI()
    {
        for (int i = 0; i < Images.Length; i++)
        {
            string name = ((RoleImage)i).ToString();
            GameObject.Find(string.Format("Canvas/{0}/Index", name)).GetComponent<UnityEngine.UI.Text>().text = Images[i].Index.ToString();
        }
    }

}
