using UnityEngine;
using System.Collections;

public class initGameSetting : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Scales the canvas to fit a 720×1280 design; the smaller ratio keeps it all on screen,
        // e.g. 1080×1920 gives 1.5.
        float heightScale = Screen.height / 1280f;
        float widthScale = Screen.width / 720f;

        Debug.Log(string.Format("Screen Height: {0},  Screen Width: {1}", Screen.height, Screen.width));

        float rate = heightScale > widthScale ? widthScale : heightScale;

        GetComponent<RectTransform>().localScale = new Vector3(rate, rate, 1);

        StartCoroutine(initModel());
    }

    /// <summary>
    /// Model setup runs from a coroutine started after scaling; the loading step follows one frame
    /// later, once every Start has run.
    /// </summary>
    private IEnumerator initModel()
    {
        GameObject.Find("gameManage").GetComponent<GameManage>().initModel();

        yield return null;

        GameObject.Find("gameManage").GetComponent<GameManage>().LoadingGame();
    }
}
