using System.Collections.Generic;
using UnityEngine;
public enum Status
{
    Success, Failed, Unallowed, WebError, OtherError
}
public class test : MonoBehaviour
{
    List<int> list1;
    List<int> list2;
    // Start is called before the first frame update
    void Start()
    {
        

         list1= new List<int>()
        {
          1,2,3,4,5,6,7,8,9,10
        };
        list2 = new List<int>();
        foreach (int i in list1)
        {
            list2.Add(i);
        }
        // list2 was filled element by element, so changing list1 leaves list2[3] at 4.
        list1[3] = 0;
        Debug.Log(list2[3]);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
