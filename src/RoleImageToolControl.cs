/*
 * Works like RoleImageControl but keeps its own per-part ImagesMax table and plays no button
 * sound. Seven portrait parts each hold an index and offset, GetValue reads the UI texts back
 * before every redraw, and index 0 shows the Empty sprite.
 */
using UnityEngine;

public class RoleImageToolControl : MonoBehaviour
{
    private UIManager uim;
    public ImageGroup[] Images = new ImageGroup[7];
    /// <summary>
    /// Largest selectable index per part, in RoleImage order; Inc and Dec wrap between 0 and this
    /// value.
    /// </summary>
    public int[] ImagesMax = new int[7] { 43, 39, 12, 11, 6, 11, 50 };

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < Images.Length; i++)
        {
            Images[i] = new ImageGroup() { Index = 0, OffsetX = 0, OffsetY = 0 };
        }

        // Called from Start, so the portrait gets a random look as soon as the scene starts.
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
        // obj.name must be a RoleImage member name, or Enum.Parse throws.
        RoleImage ri = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);
        Images[(int)ri].Index = Images[(int)ri].Index + 1 > ImagesMax[(int)ri] ? 0 : Images[(int)ri].Index + 1;
        obj.transform.Find("Index").GetComponent<UnityEngine.UI.Text>().text = Images[(int)ri].Index.ToString();
        ShowImage();
    }
    public void Dec(GameObject obj)
    {
        RoleImage ri = (RoleImage)System.Enum.Parse(typeof(RoleImage), obj.name);
        // Stepping below 0 jumps to the maximum, e.g. Glasses at 0 goes to 12.
        Images[(int)ri].Index = Images[(int)ri].Index - 1 >= 0 ? Images[(int)ri].Index - 1 : ImagesMax[(int)ri];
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
                // Sprites load from Resources as RoleImage/<Part> (<index>), e.g. Hat (3); a
                // missing file assigns a null sprite.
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
            // The Index text is parsed strictly, while unparsable offsets fall back to 0.
            Images[i].Index = int.Parse(GameObject.Find(string.Format("Canvas/{0}/Index", img)).GetComponent<UnityEngine.UI.Text>().text);
            float.TryParse(GameObject.Find(string.Format("Canvas/{0}/Offset/OffsetX/Text", img)).GetComponent<UnityEngine.UI.Text>().text, out Images[i].OffsetX);
            float.TryParse(GameObject.Find(string.Format("Canvas/{0}/Offset/OffsetY/Text", img)).GetComponent<UnityEngine.UI.Text>().text, out Images[i].OffsetY);
        }
    }

    public void RandomImage()
    {
        for (int i = 0; i < Images.Length; i++)
        {
            // Range excludes ImagesMax[i], so random indexes stay one below the highest value Inc
            // can reach.
            Images[i].Index = Random.Range(0, ImagesMax[i]);
        }
        ShowUI();
        // ShowUI writes the indexes to the texts first, since ShowImage reads them back through
        // GetValue.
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
