/*
 * Loads a bank of tactics from a comma-separated text resource and applies a chosen one to the
 * current project held by QuestionModel. initModel fills tacticBank, and the bank is read from
 * there. UseTactic sets the current emphasis, stores the tactic as current and passes its result
 * values to changeAllData. cleatList clears the QuestionModel list and replaces the current tactic
 * with an empty struct.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战略库：年报中可选的战略调整，选中后设定强调方并改变项目数值
/// </summary>
public class tacticModel : MonoBehaviour
{
    public struct tacticSt
    {
        public int index;
        public string name;
        public QuestionModel.Emphasis emphasis;
        public string info;
        public float[] result;          //同currentData顺序的数值变化
    }

    public List<tacticSt> tacticBank = new List<tacticSt>();
    private string tacticBankPathName = "Config/TacticBank";

    /// <summary>
    /// Columns: index, name, emphasis, info, then QuestionModel.dataCount result values.
    /// </summary>
    public void initModel()
    {
        // Clearing first means that calling initModel again rebuilds the bank instead of adding
        // duplicate rows.
        if (tacticBank.Count > 0)
        {
            tacticBank.Clear();
        }
        TextAsset tacticData = Resources.Load<TextAsset>(tacticBankPathName);
        if (!tacticData)
        {
            Debug.Log("TacticBank file open failed");
            return;
        }
        // Only "\r\n" separates lines, so a file with bare "\n" line ends becomes a single line,
        // which the loop skips, leaving the bank empty.
        string[] lines = tacticData.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // Starting at 2 skips the first two lines.
        for (int i = 2; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            tacticSt tactic = new tacticSt();
            // A row whose first column is not an integer, such as a trailing empty line, is
            // skipped.
            if (int.TryParse(row[0], out tactic.index))
            {
                tactic.name = row[1];
                // Enum.Parse throws on an unknown emphasis name, and a row with fewer than 4 +
                // dataCount columns throws when indexed.
                tactic.emphasis = (QuestionModel.Emphasis)System.Enum.Parse(typeof(QuestionModel.Emphasis), row[2]);
                tactic.info = row[3];
                tactic.result = new float[QuestionModel.dataCount];
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    tactic.result[j] = float.Parse(row[4 + j]);
                }
                tacticBank.Add(tactic);
            }
        }
    }

    //新项目开始时清除上个项目的战略
    public void cleatList()
    {
        QuestionModel.instance.clearList();
        // A default struct has index 0, and a null name, info and result.
        QuestionModel.instance.currGameData.tacticCurr = new tacticSt();
    }

    //选用战略：设定强调方，数值变化计入项目
    public void UseTactic(tacticSt m_Tactic)
    {
        QuestionModel.instance.currEmphasis = m_Tactic.emphasis;
        QuestionModel.instance.currGameData.tacticCurr = m_Tactic;
        QuestionModel.instance.changeAllData("self", m_Tactic.result, false);
    }
}
