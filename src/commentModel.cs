/*
 * Builds a bank of staff comments from the Config/CommentBank CSV resource. Each insertSysComment
 * call appends to commentList the bank entries whose game type, week, project data, profit and
 * trigger conditions match the current game and that win a percentage roll. initModel must run
 * before insertSysComment, and Start must already have found the questionModel and gameManage
 * objects. standardComment swaps placeholder speaker keys for real employees before an entry is
 * added, and commentList only grows until clearList empties it.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class commentModel : MonoBehaviour {

    //current comment list
    public List<commentSt> commentList = new List<commentSt>();

    //base comment bank
    public List<commentSt> commentBank = new List<commentSt>();

    /// <summary>
    /// Set in Start by scene lookup; insertSysComment and standardComment both use it, so neither
    /// works before Start has run.
    /// </summary>
    QuestionModel questionM;
    GameManage gameM;
    /// <summary>
    /// Resources path without extension, loaded as a TextAsset.
    /// </summary>
    string commentBankPathName = "Config/CommentBank";

    /// <summary>
    /// One row of the comment bank. A WeekMax or profitMax of -1, or a -1 in column 1 of LimitData,
    /// leaves that range open above. paraPreQuestion holds (trigger index, week window) pairs, of
    /// which one must match.
    /// </summary>
    [System.Serializable]
    public struct commentSt
    {
        public int Index;
        public float prob;
        public QuestionModel.GameType type;
        public string Title;
        public string Name;
        public int Image;
        public int Star;
        public string Information;
        public float WeekMin;
        public float WeekMax;
        public QuestionModel.Stage stageLimit;
        public float profitMin;
        public float profitMax;
        /// <summary>
        /// dataCount rows of (min, max), tested against QuestionModel.currentData slot by slot.
        /// </summary>
        public float[,] LimitData;
        public List<QuestionModel.tiggerType> paraPreQuestion;
    };

    void Start () {
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        gameM = GameObject.Find("gameManage").GetComponent<GameManage>();
       
	}
	
	void Update () {
		
	}

    public void initModel()
    {
        initCommentBank();
    }

    public void clearList()
    {
        commentList.Clear();
    }

    //inital structure by config text.
    private void initCommentBank()
    {
        bool isDebug = false;

        // Clearing first makes a repeated initModel call rebuild the bank instead of duplicating
        // it.
        if (commentBank.Count > 0) commentBank.Clear();

        List<string[]> commentData = new List<string[]>();
        TextAsset binAsset = Resources.Load<TextAsset>(commentBankPathName);
        if (binAsset == null)
        {
            Debug.Log("CommentBank file open failed");
        }
        // Rows must be separated by CRLF, and cells are split at every comma, so no text cell such
        // as Title or Information may contain a comma.
        string[] lines = binAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // One struct is reused for every row. Add stores a copy, and LimitData and paraPreQuestion
        // are allocated anew for each row, so entries share no arrays or lists.
        commentSt tmpData = new commentSt();
        for (int i = 0; i < lines.Length; i++)
        {
            commentData.Add(lines[i].Split(','));
        }
        // The first two lines are treated as headers. Any later row whose first cell is not an
        // integer, such as an empty trailing line, is skipped.
        for (int i = 2; i < commentData.Count; i++)
        {

            int index;
            if (!int.TryParse(commentData[i][0], out index))
            {
                continue;
            }
            tmpData.Index = index;
            // Column order: 0 index, 1 prob, 2 type, 3 title, 4 name key, 5 image, 6 star, 7
            // information, 8 and 9 week range, 10 stage. Floats use the invariant culture, so a
            // dot is the decimal separator whatever the device locale.
            tmpData.prob = float.Parse(commentData[i][1], CultureInfo.InvariantCulture);
            // Enum.Parse is case-sensitive and throws on a name that is not a member, which stops
            // loading of this and every later row.
            tmpData.type = (QuestionModel.GameType)System.Enum.Parse(typeof(QuestionModel.GameType), commentData[i][2]);
            tmpData.Title = commentData[i][3];
            tmpData.Name = commentData[i][4];
            tmpData.Image = int.Parse(commentData[i][5]);
            tmpData.Star = int.Parse(commentData[i][6]);
            tmpData.Information = commentData[i][7];
            tmpData.WeekMin = float.Parse(commentData[i][8], CultureInfo.InvariantCulture);
            tmpData.WeekMax = float.Parse(commentData[i][9], CultureInfo.InvariantCulture);
            tmpData.stageLimit = (QuestionModel.Stage)System.Enum.Parse(typeof(QuestionModel.Stage), commentData[i][10]);
            // project data
            tmpData.LimitData = new float[QuestionModel.dataCount, 2];
            // Limit pairs start at column 11. With dataCount of N they fill columns 11 through
            // 10+2N, and the profit pair follows at 11+2N.
            index = 11;
            for (int x = 0; x < QuestionModel.dataCount; x++)
            {
                tmpData.LimitData[x, 0] = float.Parse(commentData[i][index], CultureInfo.InvariantCulture);
                tmpData.LimitData[x, 1] = float.Parse(commentData[i][index + 1], CultureInfo.InvariantCulture);
                index += 2;
            }
            tmpData.profitMin = float.Parse(commentData[i][index], CultureInfo.InvariantCulture); tmpData.profitMax = float.Parse(commentData[i][index + 1], CultureInfo.InvariantCulture); index += 2;


            // para pre questions
            index++;
            tmpData.paraPreQuestion = new List<QuestionModel.tiggerType>();
            // index was already moved past the count cell, so index-1 reads the count and index
            // points at the first pair. A count of 2 reads cells index to index+3. A non-numeric
            // or empty count leaves the list empty, which means no trigger requirement.
            if (int.TryParse(commentData[i][index-1],out int paraPreQuestionLength)){
                for (int x = 0; x < paraPreQuestionLength; x++)
                {
                    if (isDebug) Debug.Log("i:" + tmpData.Index + "  index:" + index);
                    QuestionModel.tiggerType newTigger = new QuestionModel.tiggerType();
                    newTigger.index = int.Parse(commentData[i][index]);
                    newTigger.week = int.Parse(commentData[i][index + 1]);
                    tmpData.paraPreQuestion.Add(newTigger);
                    index += 2;
                }
            }
            
            if (isDebug) Debug.Log("index:" + tmpData.Index);
            commentBank.Add(tmpData);
        }
    }

    //Check condition and insert comment into list
    public void insertSysComment()
    {
        // Each bank entry is tested on its own. A failed check only clears isRandomSucc, so the
        // remaining checks still run, but the entry is not added.
        foreach (commentSt tmpComment in commentBank)
        {
            bool isRandomSucc = true;
            // A type of common matches any game type.
            if (tmpComment.type != QuestionModel.GameType.common && tmpComment.type != questionM.gameType) continue;
            //week
            if (tmpComment.WeekMax == -1)
            {
                // A WeekMax of -1 means no upper limit: with WeekMin 4, week 4 and every later
                // week pass. Otherwise both bounds are inclusive, so a range of 4 to 6 accepts
                // weeks 4, 5 and 6.
                if (gameM.weekCurr < tmpComment.WeekMin) isRandomSucc = false;
            }
            else
            {
                if (gameM.weekCurr < tmpComment.WeekMin || gameM.weekCurr > tmpComment.WeekMax) isRandomSucc = false;
            }
            if (tmpComment.type != QuestionModel.GameType.common && tmpComment.type != questionM.gameType) continue;
            // data
            for (int x = 0; x < QuestionModel.dataCount; x++)
            {
                // Every project value must lie within its limit pair, with the same -1 rule as for
                // weeks; a max of 5 and a value of 6 rejects the entry.
                if (tmpComment.LimitData[x, 1] == -1)
                {
                    if (QuestionModel.currentData[x] < tmpComment.LimitData[x, 0]) isRandomSucc = false;
                }
                else
                {
                    if (QuestionModel.currentData[x] < tmpComment.LimitData[x, 0] || QuestionModel.currentData[x] > tmpComment.LimitData[x, 1]) isRandomSucc = false;
                }
            }

            // profitMax of -1 keeps only the lower bound; otherwise GameProfit must lie in
            // [profitMin, profitMax] inclusive.
            if (tmpComment.profitMax == -1)
            {
                if (QuestionModel.instance.GameProfit < tmpComment.profitMin)
                {
                    isRandomSucc = false;
                }
            }
            else
            {
                if (QuestionModel.instance.GameProfit < tmpComment.profitMin || 
                    QuestionModel.instance.GameProfit > tmpComment.profitMax )
                {
                    isRandomSucc = false;
                }
            }

            //check pre question
            bool isReady = false;
            // This needs one para entry whose question index appears in isProjectTigger and whose
            // week is -1 or still within its window. With a week of 2 and a trigger at week 5, the
            // entry counts until week 7, since the comparison is strict.
            if (tmpComment.paraPreQuestion.Count > 0)
            {
                foreach (QuestionModel.tiggerType preTigger in tmpComment.paraPreQuestion)
                {
                    if (questionM.isProjectTigger.Count > 0){
                        foreach (QuestionModel.tiggerType firedTigger in questionM.isProjectTigger)
                        {
                            if (preTigger.index == firedTigger.index){
                                if (preTigger.week == -1 || preTigger.week + firedTigger.week > gameM.weekCurr )
                                {
                                    isReady = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (isReady) break;
                }
                // An empty paraPreQuestion list skips this requirement entirely.
                if (!isReady) isRandomSucc = false;
            }

            // random
            if (isRandomSucc && Random.Range(0f, 100f) <= tmpComment.prob )
            {
                // prob is a percentage. Unity's float Random.Range includes both ends, so a prob
                // of 100 always adds the entry and a prob of 30 adds it about 30% of the time.
                // Passing entries are converted by standardComment and appended, and earlier
                // entries stay in the list.
                commentList.Add(standardComment(tmpComment));
            }
        }
    }

    /// <summary>
    /// Returns a copy of the entry. When Name holds one of the role keys below, Title, Name and
    /// Image are replaced with an employee from findEmploy, using "rand" for plain keys and "max"
    /// for keys ending in Max. Any other Name passes through unchanged.
    /// </summary>
    public commentSt standardComment(commentSt m_comment)
    {
        commentSt tmpData = m_comment;
        PersonModel.PersonSt tmpEmploy;
        switch (m_comment.Name)
        {
            case "opera":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Opera, "rand", m_comment.Name);
                tmpData.Title = "运营";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                // A returned name of "Null" marks that no employee was found, so a fixed part-time
                // name and image index stand in.
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-晓云";
                    tmpData.Image = 26;
                }
                break;
            case "operaMax":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Opera, "max", m_comment.Name);
                tmpData.Title = "运营经理";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-晓云";
                    tmpData.Image = 26;
                }
                break;
            case "desgin":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Design, "rand", m_comment.Name);
                tmpData.Title = "策划";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-肖华";
                    tmpData.Image = 44;
                }
                break;
            case "desginMax":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Design, "max", m_comment.Name);
                tmpData.Title = "主策划";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-肖华";
                    tmpData.Image = 44;
                }
                break;
            case "program":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Program, "rand", m_comment.Name);
                tmpData.Title = "程序";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-小陈";
                    tmpData.Image = 2;
                }
                break;
            case "programMax":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Program, "max", m_comment.Name);
                tmpData.Title = "主程序";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-小陈";
                    tmpData.Image = 2;
                }
                break;
            case "draw":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Draw, "rand", m_comment.Name);
                tmpData.Title = "美术";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-小玫";
                    tmpData.Image = 1;
                }
                break;
            case "drawMax":
                tmpEmploy = questionM.findEmploy(PersonModel.vocation.Draw, "max", m_comment.Name);
                tmpData.Title = "主美术";
                tmpData.Name = tmpEmploy.name;
                tmpData.Image = tmpEmploy.image;
                if (tmpData.Name == "Null")
                {
                    tmpData.Name = "兼职-小玫";
                    tmpData.Image = 1;
                }
                break;

        }
        return tmpData;
    }
}
