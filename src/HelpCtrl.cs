using UnityEngine;

public class HelpCtrl : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }
    
    public void OnHelp()
    {
        // No clip name is given, so the component's default clip plays.
        GetComponent<Animation>().Play();
    }
}
