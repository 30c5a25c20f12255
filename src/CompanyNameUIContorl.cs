/*
 * Drives the company-naming panel. EnterAnim registers the CompanyName game state, fills the year
 * label, the name input and the asset figure, plays the enter animation, and shows or hides the
 * reward-ad button depending on whether a video is ready. OutAnim stores the typed name in
 * QuestionModel, clears isGameOver and plays the exit animation. DestroyThis removes the game
 * state, switches the UI to the boss view, shows a temporary banner and destroys the panel.
 * ChangeSensiTxt filters the input through BaseFunc when GameConfig asks for it, and AddCompanyAss
 * changes the assets and redraws the figure.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CompanyNameUIContorl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //进入动画
    public void EnterAnim()
    {
        GameManage.instance.AddGameState(GameManage.GameState.CompanyName);

        // Only the year comes from GameManage; the month part of the label is fixed text.
        transform.Find("back/time").GetComponent<Text>().text = GameManage.instance.yearCurr+ "年1月";
        //为当前输入框赋值
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField").GetComponent<InputField>().text = QuestionModel.instance.companyName;
        // Assets are divided by 10000 and floored before the unit suffix is appended, so 1,234,567
        // shows as 123. AddCompanyAss redraws the label with the same formatting.
        transform.Find("back/txt2/txt").GetComponent<Text>().text = Mathf.FloorToInt(QuestionModel.instance.CompanyAssets / 10000f).ToString() +"万";

        GetComponent<Animation>().Play("UIEnterAnim");

        // The reward button is hidden by scaling it to zero rather than deactivating it, so it
        // stays active and GameObject.Find in ShowAdsButton can still reach it.
        if (AdsManager.instance.isVideoReady(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.CompanyName)))
        {
            ShowAdsButton();
        }
        else
        {
            HideAdsButton();
        }
    }
    //退出动画
    public void OutAnim()
    {
        GameObject.Find("uiManager").GetComponent<UIManager>().PlayOnButtonAudio();

        string newCompanyName = GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField").GetComponent<InputField>().text;
        // The name is read from the input field on exit, so whatever ChangeSensiTxt left in the
        // field is what gets stored.
        QuestionModel.instance.SetCompanyName(newCompanyName);
        GameManage.instance.isGameOver = false;
        GetComponent<Animation>().Play("UIOutAnim");
    }
    //清除自身
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(GameManage.GameState.CompanyName);

        //公司设置名称界面被移除
        GameObject.Find("gameManage").GetComponent<GameManage>().ChangeUIToBoss();
        UIManager.instance.ShowTempAnim("开业大吉");
        Destroy(gameObject);
    }

    //名称输入框检验
    public void ChangeSensiTxt()
    {
        if (GameConfig.instance.NeedSensiTxt)
        {
            string EnterStr = GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField").GetComponent<InputField>().text;
            GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField").GetComponent<InputField>().text = BaseFunc.instance.CheckSensiTxt(EnterStr);
        }
    }

    //刷新广告领取
    private void ShowAdsButton()
    {
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward/Image").GetComponent<Image>().sprite =
            AdsManager.instance.getVideoRewardImage("CompanyName");
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
        YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, "CompanyName");
    }
    public void HideAdsButton()
    {
        GameObject.Find("Canvas/Gen/CompanyNameSettingPanel/back/txt2/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
    }

    //添加资产
    public void AddCompanyAss()
    {
        // The amount passed is half the current assets, e.g. 100,000 when assets are 200,000. The
        // label is then redrawn from the updated CompanyAssets.
        QuestionModel.instance.changeOneData("self", QuestionModel.instance.CompanyAssets * 0.5f, 1, false);
        transform.Find("back/txt2/txt").GetComponent<Text>().text = Mathf.FloorToInt(QuestionModel.instance.CompanyAssets / 10000f).ToString() + "万";
    }

}
