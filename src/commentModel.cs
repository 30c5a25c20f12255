/*
 * Holds player comments for the report. initModel loads commentBank from a CSV text asset in
 * Resources. insertSysComment tests each bank entry with isCommentHit, rolls it against its
 * probability, and appends a copy with the company and game names filled in to commentList.
 * clearList empties that list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家评论：报告中显示的评论列表，包括系统评论库中按条件抽出的评论
/// </summary>
public class commentModel : MonoBehaviour
{
    /// <summary>
    /// A struct, so copying one, as standardComment does, leaves the bank entry's text unchanged,
    /// while LimitData and paraPreQuestion still refer to the same array and list.
    /// </summary>
    public struct commentSt
    {
        public int Index;
        public float prob;                                      //每次报告出现的概率（%）
        public QuestionModel.GameType type;
        public string Title;
        public string Name;
        public int Image;
        public int Star;
        public float WeekMin;
        public float WeekMax;
        public QuestionModel.Stage stageLimit;
        public float profitMin;
        public float profitMax;
        public string Information;
        public float[,] LimitData;                              //同currentData顺序的数值限制
        public List<QuestionModel.tiggerType> paraPreQuestion;  //并列进出限定
    }

    public List<commentSt> commentBank = new List<commentSt>();
    /// <summary>
    /// Filled-in copies of bank entries added by insertSysComment; emptied by clearList.
    /// </summary>
    public List<commentSt> commentList = new List<commentSt>();
    /// <summary>
    /// Resources path without extension, as Resources.Load expects.
    /// </summary>
    private string commentBankPathName = "Config/CommentBank";

    /// <summary>
    /// Columns: Index, prob, type, Title, Name, Image, Star, WeekMin, WeekMax, stageLimit,
    /// profitMin, profitMax, Information, dataCount min/max pairs, then a counted list of
    /// (index, week) pairs.
    /// </summary>
    public void initModel()
    {
        // Clearing first lets initModel run again without duplicating entries.
        if (commentBank.Count > 0)
        {
            commentBank.Clear();
        }
        TextAsset commentData = Resources.Load<TextAsset>(commentBankPathName);
        // A missing asset only logs and leaves the bank empty, so no system comments are ever
        // added.
        if (!commentData)
        {
            Debug.Log("CommentBank file open failed");
            return;
        }
        // Lines are split on \r\n only, so the file must use Windows line endings.
        string[] lines = commentData.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // The first two lines are headers and are skipped.
        for (int i = 2; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            commentSt comment = new commentSt();
            // Rows whose first cell is not an integer, such as a blank last line, are skipped; any
            // other malformed cell throws and ends the load.
            if (int.TryParse(row[0], out comment.Index))
            {
                comment.prob = float.Parse(row[1]);
                // Enum names must match the GameType members, as this Enum.Parse overload is
                // case-sensitive.
                comment.type = (QuestionModel.GameType)System.Enum.Parse(typeof(QuestionModel.GameType), row[2]);
                comment.Title = row[3];
                comment.Name = row[4];
                comment.Image = int.Parse(row[5]);
                comment.Star = int.Parse(row[6]);
                comment.WeekMin = float.Parse(row[7]);
                comment.WeekMax = float.Parse(row[8]);
                comment.stageLimit = (QuestionModel.Stage)System.Enum.Parse(typeof(QuestionModel.Stage), row[9]);
                comment.profitMin = float.Parse(row[10]);
                comment.profitMax = float.Parse(row[11]);
                comment.Information = row[12];
                // Column cursor: with dataCount N the limit pairs fill columns 13 to 12+2N and the
                // event count sits in column 13+2N, e.g. N=3 puts the limits in 13 to 18 and the
                // count in 19.
                int col = 13;
                comment.LimitData = new float[QuestionModel.dataCount, 2];
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    comment.LimitData[j, 0] = float.Parse(row[col]);
                    comment.LimitData[j, 1] = float.Parse(row[col + 1]);
                    col += 2;
                }
                int paraCount = int.Parse(row[col]);
                col++;
                comment.paraPreQuestion = new List<QuestionModel.tiggerType>();
                for (int j = 0; j < paraCount; j++)
                {
                    // Each event takes two columns, index then week, both parsed as integers.
                    comment.paraPreQuestion.Add(new QuestionModel.tiggerType() { index = int.Parse(row[col]), week = int.Parse(row[col + 1]) });
                    col += 2;
                }
                commentBank.Add(comment);
            }
        }
    }

    public void clearList()
    {
        commentList.Clear();
    }

    //按条件和概率从评论库加入评论
    public void insertSysComment()
    {
        foreach (commentSt item in commentBank)
        {
            // prob is a percentage rolled once per call, e.g. 25 adds the comment on about a
            // quarter of calls and 0 never adds it.
            if (isCommentHit(item) && Random.Range(0f, 100f) < item.prob)
            {
                commentList.Add(standardComment(item));
            }
        }
    }

    /// <summary>
    /// Limits read like QuestionModel.isQuestionHit: a maximum of -1 means no upper limit, stage
    /// Game covers Develop and Opera, and one hit among the parallel events is enough.
    /// </summary>
    public bool isCommentHit(commentSt m_Comment)
    {
        QuestionModel questionM = QuestionModel.instance;
        // Type common matches any game; any other type must equal the current game type.
        if (m_Comment.type != QuestionModel.GameType.common && m_Comment.type != questionM.gameType)
        {
            return false;
        }
        // Checks GameManage.weekCurr, while ParkUIControl checks GetProjectWeek().
        if (!WorldEventsModel.instance.isDataInRange(GameManage.instance.weekCurr, m_Comment.WeekMin, m_Comment.WeekMax))
        {
            return false;
        }
        if (m_Comment.stageLimit == QuestionModel.Stage.Game)
        {
            if (QuestionModel.gameStage != QuestionModel.Stage.Develop && QuestionModel.gameStage != QuestionModel.Stage.Opera)
            {
                return false;
            }
        }
        else if (m_Comment.stageLimit != QuestionModel.Stage.all && m_Comment.stageLimit != QuestionModel.gameStage)
        {
            return false;
        }
        if (!WorldEventsModel.instance.isDataInRange(questionM.GameProfit, m_Comment.profitMin, m_Comment.profitMax))
        {
            return false;
        }
        // Each currentData value must lie within its own pair.
        for (int i = 0; i < QuestionModel.dataCount; i++)
        {
            if (!WorldEventsModel.instance.isDataInRange(QuestionModel.currentData[i], m_Comment.LimitData[i, 0], m_Comment.LimitData[i, 1]))
            {
                return false;
            }
        }
        // An empty list means there is no event condition.
        if (m_Comment.paraPreQuestion.Count > 0)
        {
            return m_Comment.paraPreQuestion.Exists(trigger => questionM.isTiggerQuestion(trigger));
        }
        return true;
    }

    //替换评论中的公司名和游戏名
    public commentSt standardComment(commentSt m_Comment)
    {
        // A copy of the struct, so replacing the text here leaves the placeholders in the bank
        // entry for the next draw.
        commentSt result = m_Comment;
        result.Information = result.Information.Replace("%CompanyName", QuestionModel.instance.companyName);
        // The game name is wrapped in 《》 book-title marks.
        result.Information = result.Information.Replace("%GameName", "《" + QuestionModel.instance.gameName + "》");
        return result;
    }
}
