using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用功能：敏感词过滤
/// </summary>
public class BaseFunc : MonoBehaviour
{
    public static BaseFunc instance;

    public List<string> SensiTxtBank = new List<string>();
    private string SensiTxtBankPathName = "Config/SensiTxtBank";

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Columns: index, word.
    /// </summary>
    public void InitSensiTxtBank()
    {
        SensiTxtBank.Clear();
        TextAsset sensiData = Resources.Load<TextAsset>(SensiTxtBankPathName);
        if (!sensiData)
        {
            Debug.Log("SensiTxtBank file open failed");
            return;
        }
        // Lines are split on "\r\n" only.
        string[] lines = sensiData.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // The first two lines are headers and are skipped.
        for (int i = 2; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            int index;
            // A row is skipped if its first column is not an integer or its word is empty.
            if (int.TryParse(row[0], out index) && row[1] != string.Empty)
            {
                SensiTxtBank.Add(row[1]);
            }
        }
    }

    //敏感词替换为同样长度的*
    public string CheckSensiTxt(string m_Str)
    {
        string result = m_Str;
        foreach (string word in SensiTxtBank)
        {
            // Words are replaced in bank order, so stars from an earlier word can break up a later
            // one.
            result = result.Replace(word, new string('*', word.Length));
        }
        return result;
    }
}
