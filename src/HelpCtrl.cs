using UnityEngine;
/// <summary>
/// Plays the object's default animation when help is pressed.
/// </summary>
public class HelpCtrl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnHelp()
    {
        GetComponent<Animation>().Play();
    }
}
