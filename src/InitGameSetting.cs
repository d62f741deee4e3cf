/*
 * Scales this canvas to fit a 720 by 1280 reference layout on the actual screen, then asks
 * GameManage to initialise its model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class initGameSetting : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        float heightRate = Screen.height / 1280.0f;
        float widthRate = Screen.width / 720.0f;
        
        Debug.Log(string.Format("Screen Height: {0},  Screen Width: {1}", Screen.height, Screen.width));
        // The smaller ratio wins so the layout fits both ways: a 1080 by 2340 screen gives 1.5,
        // from its width.
        float currRate = heightRate > widthRate ? widthRate : heightRate;
        this.GetComponent<RectTransform>().localScale = new Vector3(currRate,currRate,1);

        StartCoroutine(initModel());
    }
    /// <summary>
    /// initModel runs during StartCoroutine's first step, and the yield then ends the coroutine.
    /// </summary>
    IEnumerator initModel() {
        GameObject.Find("gameManage").GetComponent<GameManage>().initModel();
        yield return null;
    }
}
