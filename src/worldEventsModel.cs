/*
 * Loads world events from the Config/WorldEventsBank CSV resource and picks one for a person.
 * GetWorldEvent gathers matching bank events through LookUpWorldEvents and adds matching dialogue
 * special events from SpecialEventModel. When nothing matched, it falls back to the loop events
 * from LookUpLoopWorldEvents, draws one by weight and fills its dialogue placeholders in
 * standardEvent. initWorldEventsModel must fill the bank before any lookup, and ranges go through
 * isDataInRange, where a max of -1 means open above.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class WorldEventsModel : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can reach the bank.
    /// </summary>
    public static WorldEventsModel instance;
    string WorldEventsDataPathName = "Config/WorldEventsBank";

    /// <summary>
    /// One parsed event row. Min/Max pairs are inclusive, and a Max of -1 leaves the range open.
    /// LimitPersonData and LimitProjectData hold (min, max) per data slot, and each answer has one
    /// value per person slot and one per project slot.
    /// </summary>
    public struct WorldEventsSt
    {
        public int index;
        public int PersonIndex;
        /// <summary>
        /// Relative share in the GetWorldEvent draw: an event with weight 4 is twice as likely as
        /// one with weight 2.
        /// </summary>
        public float Weight;
        public string Plat;
        public int WorldTimeMin;
        /// <summary>
        /// A value of -2 marks an event that LookUpLoopWorldEvents can return; the normal lookup
        /// then needs a world time of at most -2.
        /// </summary>
        public int WorldTimeMax;
        public int ProjectWeekMin;
        public int ProjectWeekMax;
        /// <summary>
        /// Stage.all matches any game stage.
        /// </summary>
        public QuestionModel.Stage LimitgameStage;
        /// <summary>
        /// GameState.all matches any scene.
        /// </summary>
        public GameManage.GameState LimitScence;
        public float profitMin;
        public float profitMax;
        public bool forPara;
        /// <summary>
        /// Every preQuestions entry must be triggered, no repelQuestions entry may be triggered,
        /// and at least one paraPreQuestions entry must be triggered, unless that list is empty.
        /// </summary>
        public List<QuestionModel.tiggerType> preQuestions;
        public List<QuestionModel.tiggerType> repelQuestions;
        public List<QuestionModel.tiggerType> paraPreQuestions;
        public float[,] LimitPersonData;
        public float[,] LimitProjectData;
        public float CompanyAssestMin;
        public float CompanyAssestMax;
        public string Dialog;
        public float AddWeek;
        public string Ans1;
        public float[] ResPersonDataAns1;
        public float[] ResProjectDataAns1;
        public string CallBackAns1;
        public string CallBack1Para;
        public string Ans2;
        public float[] ResPersonDataAns2;
        public float[] ResProjectDataAns2;
        public string CallBackAns2;
        public string CallBack2Para;
    };

   //current Event list at store
    public List<WorldEventsSt> WorldEventsBank = new List<WorldEventsSt>();


    void Awake()
    {
        instance = this;
    }

    void Start () {
		
	}
	
	void Update () {
	}

    //inital all Event data from config text
    public void initWorldEventsModel()
    {
        bool isDebug = false;

        // Clearing first lets a repeated call rebuild the bank without duplicates.
        if (WorldEventsBank.Count>0) WorldEventsBank.Clear();

        List<string[]> WorldEventsData = new List<string[]>();
        TextAsset binAsset = Resources.Load<TextAsset>(WorldEventsDataPathName);
        if (binAsset == null)
        {
            Debug.Log("QuestionBank file open failed");
        }
        // Rows must be separated by CRLF, and cells are split at every comma, so Dialog and answer
        // text cannot contain a comma.
        string[] linesData = binAsset.text.Split(new string[1] { "\r\n" }, System.StringSplitOptions.None);
        // One struct is reused across rows. Add copies it, and every array and list is allocated
        // anew for each row, so entries share none of them.
        WorldEventsSt tmpData = new WorldEventsSt();
        for (int i = 0; i < linesData.Length; i++)
        {
            WorldEventsData.Add(linesData[i].Split(','));
        }
        // The first two lines are treated as headers, and rows whose first cell is not an integer
        // are skipped.
        for (int i = 2; i < WorldEventsData.Count; i++)
        {

            int index;
            if (!int.TryParse(WorldEventsData[i][0], out index))
            {
                continue;
            }
            tmpData.index = index;
            // Cells are read through the running offset column, so inserting a column shifts every
            // later one. An unparsable cell throws, and no further rows are loaded.
            int column = 1;
            // After the index come PersonIndex, Weight, Plat, AddWeek, the world time min and max,
            // the project week min and max, then the stage name and the scene name.
            tmpData.PersonIndex = int.Parse(WorldEventsData[i][column]); column++;
            tmpData.Weight = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture); column++;
            tmpData.Plat = WorldEventsData[i][column]; column++;
            tmpData.AddWeek = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture); column++;
            tmpData.WorldTimeMin = int.Parse(WorldEventsData[i][column]); tmpData.WorldTimeMax = int.Parse(WorldEventsData[i][column+1]); column += 2;
            tmpData.ProjectWeekMin = int.Parse(WorldEventsData[i][column]); tmpData.ProjectWeekMax = int.Parse(WorldEventsData[i][column + 1]); column += 2;
            // Enum.Parse is case-sensitive; the cell must name a QuestionModel.Stage or
            // GameManage.GameState member exactly, or loading stops.
            tmpData.LimitgameStage = (QuestionModel.Stage)System.Enum.Parse(typeof(QuestionModel.Stage), WorldEventsData[i][column]); column++;
            tmpData.LimitScence = (GameManage.GameState)System.Enum.Parse(typeof(GameManage.GameState), WorldEventsData[i][column]); column ++;
            // Person data
            tmpData.LimitPersonData = new float[PersonModel.PersonDataCount, 2];
            // Person limits start at column 11. With P person slots and N project slots, project
            // limits start at 11+2P and the assets pair at 11+2P+2N.
            for (int x = 0; x < PersonModel.PersonDataCount; x++)
            {
                tmpData.LimitPersonData[x, 0] = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture);
                tmpData.LimitPersonData[x, 1] = float.Parse(WorldEventsData[i][column + 1], CultureInfo.InvariantCulture);
                column += 2;
            }
            // project data
            tmpData.LimitProjectData = new float[QuestionModel.dataCount, 2];
            for (int x = 0; x < QuestionModel.dataCount; x++)
            {
                tmpData.LimitProjectData[x, 0] = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture);
                tmpData.LimitProjectData[x, 1] = float.Parse(WorldEventsData[i][column + 1], CultureInfo.InvariantCulture);
                column += 2;
            }
            tmpData.CompanyAssestMin = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture); tmpData.CompanyAssestMax = float.Parse(WorldEventsData[i][column + 1], CultureInfo.InvariantCulture); column +=2;
            tmpData.profitMin = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture); tmpData.profitMax = float.Parse(WorldEventsData[i][column + 1], CultureInfo.InvariantCulture); column+=2;
            // bool.Parse accepts True or False in any letter case; any other text throws.
            tmpData.forPara = bool.Parse(WorldEventsData[i][column]); column++;

            // May contain the %CompanyName, %GameName, %ProjectMax, %OperaRand, %DesignRand and
            // %financ tokens that standardEvent fills in.
            tmpData.Dialog = WorldEventsData[i][column]; column++;

            tmpData.Ans1 = WorldEventsData[i][column]; column++;
            // Person para answer 1
            tmpData.ResPersonDataAns1 = new float[PersonModel.PersonDataCount];
            // One value per person slot, then one per project slot, for the first answer.
            for (int x = 0; x < PersonModel.PersonDataCount; x++)
            {
                tmpData.ResPersonDataAns1[x] = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture);
                column++;
            }

            tmpData.ResProjectDataAns1 = new float[QuestionModel.dataCount];
            for (int x = 0; x < QuestionModel.dataCount; x++)
            {
                tmpData.ResProjectDataAns1[x] = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture);
                column++;
            }

            // The callback name and its parameter are kept as raw text cells.
            tmpData.CallBackAns1 = WorldEventsData[i][column]; column++;
            tmpData.CallBack1Para = WorldEventsData[i][column]; column++;

            tmpData.Ans2 = WorldEventsData[i][column]; column++;
            // Person para answer 2
            tmpData.ResPersonDataAns2 = new float[PersonModel.PersonDataCount];
            for (int x = 0; x < PersonModel.PersonDataCount; x++)
            {
                tmpData.ResPersonDataAns2[x] = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture);
                column++;
            }

            tmpData.ResProjectDataAns2 = new float[QuestionModel.dataCount];
            for (int x = 0; x < QuestionModel.dataCount; x++)
            {
                tmpData.ResProjectDataAns2[x] = float.Parse(WorldEventsData[i][column], CultureInfo.InvariantCulture);
                column++;
            }

            tmpData.CallBackAns2 = WorldEventsData[i][column]; column++;
            tmpData.CallBack2Para = WorldEventsData[i][column]; column++;

            // pre questions
            int preLength = int.Parse(WorldEventsData[i][column]);
            // Each trigger list is a count cell followed by that many (index, week) pairs, so a
            // count of 2 uses the next four cells. A non-numeric count throws.
            column++;
            tmpData.preQuestions = new List<QuestionModel.tiggerType>();
            for (int x = 0; x < preLength; x++)
            {
                QuestionModel.tiggerType newTigger = new QuestionModel.tiggerType();
                newTigger.index = int.Parse(WorldEventsData[i][column]);
                newTigger.week = int.Parse(WorldEventsData[i][column + 1]);
                tmpData.preQuestions.Add(newTigger);
                column += 2;
            }

            // repel questions
            int repelLength = int.Parse(WorldEventsData[i][column]);
            column++;
            tmpData.repelQuestions = new List<QuestionModel.tiggerType>();
            for (int x = 0; x < repelLength; x++)
            {
                QuestionModel.tiggerType newTigger = new QuestionModel.tiggerType();
                newTigger.index = int.Parse(WorldEventsData[i][column]);
                newTigger.week = int.Parse(WorldEventsData[i][column + 1]);
                tmpData.repelQuestions.Add(newTigger);
                column += 2;
            }

            // para pre questions
            int parapreLength = int.Parse(WorldEventsData[i][column]);
            column++;
            tmpData.paraPreQuestions = new List<QuestionModel.tiggerType>();
            for (int x = 0; x < parapreLength; x++)
            {
                QuestionModel.tiggerType newTigger = new QuestionModel.tiggerType();
                newTigger.index = int.Parse(WorldEventsData[i][column]);
                newTigger.week = int.Parse(WorldEventsData[i][column + 1]);
                tmpData.paraPreQuestions.Add(newTigger);
                column += 2;

            }

            if (isDebug) Debug.Log("WorldEventBank index : " + tmpData.index);
            // Add stores a copy of tmpData, whose arrays and lists were created for this row.
            WorldEventsBank.Add(tmpData);
        }
    }

    // Look up all Event that fit the condition 
    public List<WorldEventsModel.WorldEventsSt> LookUpWorldEvents(PersonModel.PersonSt Person)
    {
        // Returns every bank event that passes all checks; once one check fails, the later ones
        // are skipped. A Person.index of 0 matches any PersonIndex, a Stage of all matches any
        // stage, and a scene of all matches any scene.
        List<WorldEventsModel.WorldEventsSt> EventList = new List<WorldEventsModel.WorldEventsSt>();

        foreach (WorldEventsModel.WorldEventsSt tmpEvent in WorldEventsBank)
        {
            // The else-if chain tests in order: person, world time, project week, stage, scene and
            // company assets. Only when all of these pass do the nested data and trigger checks
            // run.
            bool isFit = true;

            // check normal condition
            if (Person.index != 0 && Person.index != tmpEvent.PersonIndex) isFit = false;
            else if (!isDataInRange(GameManage.instance.GetWorldTime(), tmpEvent.WorldTimeMin, tmpEvent.WorldTimeMax)) isFit = false;
            else if (!isDataInRange(GameManage.instance.GetProjectWeek(), tmpEvent.ProjectWeekMin, tmpEvent.ProjectWeekMax)) isFit = false;
            else if (tmpEvent.LimitgameStage != QuestionModel.Stage.all  && QuestionModel.gameStage != tmpEvent.LimitgameStage) isFit = false;
            else if (tmpEvent.LimitScence != GameManage.GameState.all && tmpEvent.LimitScence != GameManage.instance.GetCurrMainGameState()) isFit = false;
            else if (!isDataInRange(QuestionModel.instance.CompanyAssets, tmpEvent.CompanyAssestMin, tmpEvent.CompanyAssestMax)) isFit = false;
            // check Person data
            else {
                // Each person data slot must lie within its (min, max) pair, and the first miss
                // ends the loop.
                for (int x = 0; x < PersonModel.PersonDataCount; x++)
                {
                    if (!isDataInRange(Person.Data[x], tmpEvent.LimitPersonData[x,0], tmpEvent.LimitPersonData[x, 1]))
                    {
                        isFit = false;
                        break;
                    }
                }
                if (isFit)
                {
                    // check project data
                    for (int x = 0; x < QuestionModel.dataCount; x++)
                    {
                        // The same range test runs against the static QuestionModel.currentData
                        // values.
                        if (!isDataInRange(QuestionModel.currentData[x], tmpEvent.LimitProjectData[x, 0], tmpEvent.LimitProjectData[x, 1]))
                        {
                            isFit = false;
                            break;
                        }
                    }
                    if (isFit)
                    {
                        // check profit
                        if (tmpEvent.profitMax == -1){
                            // A profitMax of -1 keeps only the lower bound; otherwise GameProfit
                            // must lie in [profitMin, profitMax] inclusive.
                            if (QuestionModel.instance.GameProfit< tmpEvent.profitMin){
                                isFit = false;
                            }
                        }else{
                            if (QuestionModel.instance.GameProfit < tmpEvent.profitMin
                                || QuestionModel.instance.GameProfit > tmpEvent.profitMax){
                                isFit = false;
                            }
                        }
                        
                        if (isFit)
                        {
                            // check pre Questions
                            if (tmpEvent.preQuestions.Count > 0){
                                for (int x = 0; x < tmpEvent.preQuestions.Count; x++)
                                {
                                    // Each required trigger is tested by isTiggerQuestion, and one
                                    // miss rejects the event.
                                    if (!QuestionModel.instance.isTiggerQuestion(tmpEvent.preQuestions[x]))
                                    {
                                        isFit = false;
                                        break ;
                                    }
                                }
                            }

                            if (isFit)
                            {
                                // check repel Questions
                                if (tmpEvent.repelQuestions.Count > 0)
                                {
                                    for (int x = 0; x < tmpEvent.repelQuestions.Count; x++)
                                    {
                                        // A single triggered exclusion is enough to drop the
                                        // event.
                                        if (QuestionModel.instance.isTiggerQuestion(tmpEvent.repelQuestions[x]))
                                        {
                                            isFit = false;
                                            break;
                                        }
                                    }
                                }


                                if (isFit)
                                {
                                    // check at least one of para questions
                                    bool[] allpreQuestions = new bool[tmpEvent.paraPreQuestions.Count];
                                    if (tmpEvent.paraPreQuestions.Count > 0)
                                    {
                                        for (int x = 0; x < tmpEvent.paraPreQuestions.Count; x++)
                                        {
                                            // The loop stops at the first triggered entry, leaving
                                            // later flags false, so isFitPre becomes true exactly
                                            // when some entry is triggered. An empty list skips
                                            // the check and keeps the event.
                                            if (QuestionModel.instance.isTiggerQuestion(tmpEvent.paraPreQuestions[x])){
                                                allpreQuestions[x] = true;
                                                break;
                                            }
                                            else{
                                                allpreQuestions[x] = false;
                                            }
                                        }

                                        bool isFitPre = false;
                                        for (int x = 0; x < allpreQuestions.Length;x++){
                                            if (allpreQuestions[x]) isFitPre = true;
                                        }
                                        if (!isFitPre) isFit = false;

                                    }

                                    // The event is added as stored; placeholders are filled later
                                    // by standardEvent.
                                    if (isFit) EventList.Add(tmpEvent);
                                }
                            }
                        }
                    }
                }
            }
        }
        return EventList;
    }

    public List<WorldEventsModel.WorldEventsSt> LookUpLoopWorldEvents(PersonModel.PersonSt Person)
    {
        // Uses the same checks as LookUpWorldEvents but skips the world time range. Only entries
        // with an index of 0 or below and a WorldTimeMax of -2 qualify. The scene is compared with
        // GameManage.gameState instead of GetCurrMainGameState.
        List<WorldEventsModel.WorldEventsSt> EventList = new List<WorldEventsModel.WorldEventsSt>();

        foreach (WorldEventsModel.WorldEventsSt tmpEvent in WorldEventsBank)
        {
            bool isFit = true;

            // Check Index and is loop
            if (tmpEvent.index > 0) isFit = false;

            // check normal condition
            else if (Person.index != 0 && Person.index != tmpEvent.PersonIndex) isFit = false;
            else if (tmpEvent.WorldTimeMax != -2) isFit = false;
            else if (!isDataInRange(GameManage.instance.GetProjectWeek(), tmpEvent.ProjectWeekMin, tmpEvent.ProjectWeekMax)) isFit = false;
            else if (tmpEvent.LimitgameStage != QuestionModel.Stage.all && QuestionModel.gameStage != tmpEvent.LimitgameStage) isFit = false;
            else if (tmpEvent.LimitScence != GameManage.GameState.all && GameManage.gameState != tmpEvent.LimitScence) isFit = false;
            else if (!isDataInRange(QuestionModel.instance.CompanyAssets, tmpEvent.CompanyAssestMin, tmpEvent.CompanyAssestMax)) isFit = false;
            // check Person data
            else
            {
                // From here the checks mirror LookUpWorldEvents: person and project limits,
                // profit, then required, excluding and alternative triggers.
                for (int x = 0; x < PersonModel.PersonDataCount; x++)
                {
                    if (!isDataInRange(Person.Data[x], tmpEvent.LimitPersonData[x, 0], tmpEvent.LimitPersonData[x, 1]))
                    {
                        isFit = false;
                        break;
                    }
                }
                if (isFit)
                {
                    // check project data
                    for (int x = 0; x < QuestionModel.dataCount; x++)
                    {
                        if (!isDataInRange(QuestionModel.currentData[x], tmpEvent.LimitProjectData[x, 0], tmpEvent.LimitProjectData[x, 1]))
                        {
                            isFit = false;
                            break;
                        }
                    }
                    if (isFit)
                    {
                        // check profit
                        if (tmpEvent.profitMax == -1)
                        {
                            if (QuestionModel.instance.GameProfit < tmpEvent.profitMin)
                            {
                                isFit = false;
                            }
                        }
                        else
                        {
                            if (QuestionModel.instance.GameProfit < tmpEvent.profitMin
                                || QuestionModel.instance.GameProfit > tmpEvent.profitMax)
                            {
                                isFit = false;
                            }
                        }

                        if (isFit)
                        {
                            // check pre Questions
                            if (tmpEvent.preQuestions.Count > 0)
                            {
                                for (int x = 0; x < tmpEvent.preQuestions.Count; x++)
                                {
                                    if (!QuestionModel.instance.isTiggerQuestion(tmpEvent.preQuestions[x]))
                                    {
                                        isFit = false;
                                        break;
                                    }
                                }
                            }

                            if (isFit)
                            {
                                // check repel Questions
                                if (tmpEvent.repelQuestions.Count > 0)
                                {
                                    for (int x = 0; x < tmpEvent.repelQuestions.Count; x++)
                                    {
                                        if (QuestionModel.instance.isTiggerQuestion(tmpEvent.repelQuestions[x]))
                                        {
                                            isFit = false;
                                            break;
                                        }
                                    }
                                }


                                if (isFit)
                                {
                                    // check at least one of para questions
                                    bool[] allpreQuestions = new bool[tmpEvent.paraPreQuestions.Count];
                                    if (tmpEvent.paraPreQuestions.Count > 0)
                                    {
                                        for (int x = 0; x < tmpEvent.paraPreQuestions.Count; x++)
                                        {
                                            if (QuestionModel.instance.isTiggerQuestion(tmpEvent.paraPreQuestions[x]))
                                            {
                                                allpreQuestions[x] = true;
                                                break;
                                            }
                                            else
                                            {
                                                allpreQuestions[x] = false;
                                            }
                                        }

                                        bool isFitPre = false;
                                        for (int x = 0; x < allpreQuestions.Length; x++)
                                        {
                                            if (allpreQuestions[x]) isFitPre = true;
                                        }
                                        if (!isFitPre) isFit = false;

                                    }

                                    if (isFit) EventList.Add(tmpEvent);
                                }
                            }
                        }
                    }
                }
            }
        }
        return EventList;
    }

    //check suitabel data
    public bool isDataInRange(float Data, float Min, float Max)
    {
        // A Max of -1 means no upper bound, so Data 7 with Min 5 passes. Otherwise both ends are
        // inclusive: Data 5 with Min 5 and Max 8 passes, and Data 9 fails. Any other negative Max,
        // such as -2, keeps the closed test, which passes only when Data is at most Max.
        if (Max == -1){
            if (Data >= Min) return true;
            else return false;
        }
        else
        {
            if (Data >= Min && Data <= Max) return true;
            else return false;
        }
    }

    // random pick event based on LookUpWorldEvent
    public WorldEventsSt GetWorldEvent(PersonModel.PersonSt Person)
    {
        // Normal events come first. Dialogue special events for this person are converted by
        // SEToWorldEvent and added to the same list, so they compete by weight with bank events.
        List<WorldEventsSt> WorldEvent = LookUpWorldEvents(Person);

        //add special event
        List<SpecialEventModel.SpecialEventSt> tmpSpecialList = SpecialEventModel.instance.LookupSpecialEvent(SpecialEventModel.e_EventTypeE.Dialogue, Person);
        foreach (var item in tmpSpecialList)
        {
            WorldEvent.Add(SpecialEventModel.instance.SEToWorldEvent(item,Person.index));
        }

        // Loop events are used only when neither normal nor special events matched.
        if (WorldEvent.Count == 0){
            WorldEvent = LookUpLoopWorldEvents(Person);
        }

        float TotalWeight = 0;
        foreach (WorldEventsModel.WorldEventsSt tmpEvent in WorldEvent)
        {
            TotalWeight += tmpEvent.Weight;
        }
        // Rand is drawn from [0, TotalWeight], both ends inclusive. With weights 2, 3 and 5 the
        // total is 10, and a roll of 4.2 gives running sums 2 and then 5, so the second event is
        // returned. If every weight is 0, the roll is 0 and the first event wins.
        float Rand = Random.Range(0,TotalWeight);
        // The sum is reset and reused as the running total. It is added in the same order, so on
        // the last event it equals the earlier total.
        TotalWeight = 0;

        foreach (WorldEventsModel.WorldEventsSt tmpEvent in WorldEvent)
        {
            TotalWeight += tmpEvent.Weight;
            if (TotalWeight >= Rand) return standardEvent(tmpEvent,Person.name);
        }

        // Reached only when the list is empty, because the running total reaches the roll by the
        // last event. In that case the bank entry with index -1 is used.
        return standardEvent(GetEventByIndex(-1), Person.name);
    }

    public WorldEventsSt standardEvent(WorldEventsSt m_Event,string m_Name)
    {
        // Works on a copy of the struct, so the bank's Dialog stays as it was, though the arrays
        // and lists are still shared with the bank entry. findEmploy runs for each token whether
        // or not the dialogue contains it.
        WorldEventsSt tmpEvent = m_Event;
        tmpEvent.Dialog = ReplaceStr(tmpEvent.Dialog, "%CompanyName", QuestionModel.instance.companyName);
        // The game name is wrapped in 《 and 》 title marks.
        tmpEvent.Dialog = ReplaceStr(tmpEvent.Dialog, "%GameName","《"+ QuestionModel.instance.gameName+"》");
        tmpEvent.Dialog = ReplaceStr(tmpEvent.Dialog, "%ProjectMax", QuestionModel.instance.findEmploy(PersonModel.vocation.Program,"max", m_Name).name);
        tmpEvent.Dialog = ReplaceStr(tmpEvent.Dialog, "%OperaRand", QuestionModel.instance.findEmploy(PersonModel.vocation.Opera,"rand", m_Name).name);
        tmpEvent.Dialog = ReplaceStr(tmpEvent.Dialog, "%DesignRand", QuestionModel.instance.findEmploy(PersonModel.vocation.Design,"rand", m_Name).name);
        // The %financ token receives FinancRes formatted by dataNormali with an argument of 1.
        tmpEvent.Dialog = ReplaceStr(tmpEvent.Dialog, "%financ", UIManager.instance.dataNormali(QuestionModel.instance.FinancRes(), 1));

        return tmpEvent;
    }

    public string ReplaceStr(string m_String,string m_GoalStr,string m_RepStr)
    {
        // string.Replace swaps every occurrence and matches case and characters exactly.
        return m_String.Replace(m_GoalStr, m_RepStr);
    }

    public WorldEventsSt GetEventByIndex(int EventIndex)
    {
        // Indices above 50000 belong to SpecialEventModel and are converted with person index 0.
        if (EventIndex > 50000)
        {
            return SpecialEventModel.instance.SEToWorldEvent(SpecialEventModel.instance.GetSEByIndex(EventIndex),0);
        }
        // List.Find returns the first entry with this index, or a default struct with index 0 and
        // null text and arrays when none exists.
        return WorldEventsBank.Find(delegate (WorldEventsModel.WorldEventsSt Event)
        {
            if (Event.index == EventIndex) return true;
            return false;
        });
    }
}
