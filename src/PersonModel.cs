/*
 * Loads three tables of passerby data from CSV text assets under Resources and serves lookups over
 * them: people (PersonBank), movement paths (movePathBank) and world-line trigger rows
 * (RoleParkBank). InitModel must run before any getter, since every lookup searches lists that
 * start empty. Each loader splits the asset into lines on CRLF and each line on commas, skips the
 * first two lines, and reads any later row whose first cell parses as an int, walking columns with
 * a running offset. The record types are structs, so getters hand out copies, and changed people
 * must be stored back through ChangePersonData.
 */
using System.Collections.Generic;
using System.Reflection;           //反射类   
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public class PersonModel : MonoBehaviour
{
    public static PersonModel instance;                      //单例对象
    /// <summary>
    /// Must equal the four members of PersonData, because it sets both the number of columns read
    /// per person row and the length of Data that GetRandPerson indexes by enum value.
    /// </summary>
    public static int PersonDataCount = 4;

    public enum vocation                                     //员工种类
    {
        Opera,                                               //游戏运营
        Design,                                              //游戏策划
        Program,                                             //游戏开发
        Draw,                                                //游戏美术
        other                                                //无
    }

    public enum PersonData                                   //数据
    {
        Capa,                                                //能力
        Morale,                                              //士气
        Favor,                                               //路人好感
        cost                                                 //路人呆的时间花费
    }
    public enum moveResult
    {
        circle,                                                //循环
        Remove,                                              //移除
        Stop                                                 //停止
    }
    public enum PersonAction
    {
        Wait,                                                //等待
        Stand,                                               //站立
        Walk,                                                //走路
        SitDown,                                             //坐下
        CrossRoad,                                           //过马路
        WaitLight,                                           //等红绿灯
        Cat                                                 //猫
    }
    /// <summary>
    /// Serializable lets Unity serialize PersonBank, a public list of this struct, and show it in
    /// the inspector.
    /// </summary>
    [System.Serializable]
    public struct PersonSt
    {
        public int index;           //序号
        public vocation profession;
        public string roleTitle;                             //玩家头衔
        public string name;                                  //路人姓名
        public int image;                                    //路人头像
        public RoleUIControl.RoleState roleState;            //路人状态
        public float CurrTime;                               //累加时间(游戏世界)
        public float NextTime;                               //游戏离开时间(游戏世界)
        public float[] Data;                                 //路人的属性      
        public List<PersonModel.EventHisSt> EventHisList;    //玩家进入前路人相应过的事件
    }

    [System.Serializable]
    public struct EventHisSt
    {
        public float WorldTime;      //相应事件的时间
        public int EventIndex;       //事件的序号
        public int Answer;           //相应事件的选项
    }

    private void Awake()
    {
        // Each Awake overwrites the static, so if several components exist, the last one to wake
        // is the one other code reaches.
        instance = this;
    }

    private void Start()
    {
    }

    #region 路人数据
    public float CapaMax = 15;              //默认每点能力增长能力点数
    public float MoraleMax = 100;           //默认每点士气增长士气点数
    public float FavorMax = 100;            //默认每点好感增长好感点数

    
    public List<PersonSt> PersonBank = new List<PersonSt>();
    private string PersonBankDataPath = "Config/PersonBank";

    /// <summary>
    /// The three loaders read separate assets and share no state, so their order does not matter,
    /// but GetRandMoveInfo and the other getters return nothing useful until the matching loader
    /// has run.
    /// </summary>
    public void InitModel()
    {
        InitPersonBank();
        InitMovePathBank();
        InitRoleParkBank();
    }

    /// <summary>
    /// 初始化路人信息
    /// </summary> 
    public void InitPersonBank()
    {
        bool debug = false;
        if (debug)
            Debug.Log("--InitPersonBank  Start----------------------");
        // Clearing first lets InitModel run again without duplicating rows.
        if (PersonBank.Count > 0)
        {
            PersonBank.Clear();
        }
        List<string[]> ReadLabel = new List<string[]>();
       
        // The path is relative to a Resources folder and has no file extension.
        TextAsset binAsset = Resources.Load<TextAsset>(PersonBankDataPath);

        if (!binAsset)
        {
            Debug.Log("PersonBank file open failed");
        }
        // Only CRLF is treated as a line break, so an asset saved with bare LF endings comes back
        // as one line and, with rows read from the third line on, loads no people.
        string[] textArray = binAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // One struct is reused for every row, which works because Add stores a copy, and Data and
        // EventHisList get new objects on each row so that stored people do not share them.
        PersonSt Persontemp = new PersonSt();
        for (int i = 0; i < textArray.Length; i++)
        {
            // ","[0] is the char ','; cells are not trimmed or unquoted, so a comma inside a value
            // shifts every later column.
            ReadLabel.Add(textArray[i].Split(","[0]));
        }
        for (int i = 2; i < ReadLabel.Count; i++)
        {
            int nTemp;
            if (int.TryParse(ReadLabel[i][0], out nTemp))         //判断是否能正确读取数据
            {
                Persontemp.index = nTemp;
                // The cell must spell an enum name exactly, such as "Design"; any other text makes
                // Enum.Parse throw and stops the whole load.
                Persontemp.profession = (PersonModel.vocation)System.Enum.Parse(typeof(PersonModel.vocation), ReadLabel[i][1]);
                Persontemp.roleTitle = ReadLabel[i][2];
                Persontemp.name = ReadLabel[i][3];
                Persontemp.image = int.Parse(ReadLabel[i][4]);
                if (debug)
                    Debug.Log(string.Format("Person Index:{0}, Name:{1}, Image:{2}",
                        Persontemp.index, Persontemp.name, Persontemp.image));
                Persontemp.Data = new float[PersonDataCount];
                // Columns 5 to 8 fill Data[0] to Data[3] in PersonData order: a row
                // "3,Draw,t,n,7,10,50,20,5" gives Capa 10, Morale 50, Favor 20, cost 5.
                for (int j = 5; j < 5 + PersonDataCount; j++)
                {
                    Persontemp.Data[j - 5] = float.Parse(ReadLabel[i][j], CultureInfo.InvariantCulture);
                }
                // Every loaded person starts in the Work state, with both timers at zero and no
                // event history.
                Persontemp.roleState = RoleUIControl.RoleState.Work;
                Persontemp.CurrTime = 0;
                Persontemp.NextTime = 0;
                Persontemp.EventHisList = new List<PersonModel.EventHisSt>();

                PersonBank.Add(Persontemp);
            }
        }
        if (debug)
            Debug.Log("PersonBank Count = " + PersonBank.Count);
    }

    /// <summary>
    /// 通过序号获取人物数据
    /// </summary>
    /// <param name="m_index">序号</param>
    /// <returns>路人数据</returns>
    public PersonSt GetPersonByIndex(int m_index)
    {
        // List.Find returns the first match, or default(PersonSt) when none matches: index 0, null
        // name, Data and EventHisList.
        return PersonBank.Find(Person =>
        {
            if (Person.index == m_index)
            {
                return true;
            }
            else
                return false;
        });
    }

    /// <summary>
    /// 通过名字拿到Person数据
    /// </summary>
    /// <param name="m_name"></param>
    /// <returns></returns>
    public PersonSt GetPersonByName(string m_name)
    {
        return PersonBank.Find(Person =>
        {
            if (Person.name == m_name)
            {
                return true;
            }
            else
                return false;
        });
    }

    /// <summary>
    /// 通过名字拿到Index数据
    /// </summary>
    /// <param name="m_name"></param>
    /// <returns></returns>
    public int GetIndexByName(string m_name)
    {
        // When no name matches, Find returns the default struct, so this returns 0, the same as a
        // person whose real index is 0.
        return PersonBank.Find(Person =>
        {
            if (Person.name == m_name)
            {
                return true;
            }
            else
                return false;
        }).index;
    }

    /// <summary>
    /// 获取路人随机数据
    /// </summary>
    public PersonModel.PersonSt GetRandPerson()
    {
        // Builds a generic passerby that is not taken from PersonBank: index -1, vocation other,
        // empty title, all four stats zero.
        PersonSt temp = new PersonSt();
        temp.index = -1;
        temp.profession = vocation.other;
        temp.roleTitle = "";
        temp.name = "路人";
        // The portrait comes from RoleModel, so RoleModel.instance must be set before this is
        // called.
        temp.image = RoleModel.instance.GetRandomRoleIndex();
        temp.Data = new float[PersonDataCount];
        // These writes index by enum value, so they stay in range only while PersonDataCount is at
        // least 4.
        temp.Data[(int)PersonData.Capa] = 0;
        temp.Data[(int)PersonData.Morale] = 0;
        temp.Data[(int)PersonData.Favor] = 0;
        temp.Data[(int)PersonData.cost] = 0;
        temp.EventHisList = new List<EventHisSt>();
        return temp;
    }

    /// <summary>
    /// 改变路人的数据
    /// </summary>
    /// <param name="m_Person"></param>
    public void ChangePersonData(PersonSt m_Person)
    {
        // Callers hold copies of the struct, so edits take effect only once stored back here;
        // every entry with the same index is replaced, and when none matches, such as a passerby
        // with index -1 and no row using -1, nothing changes.
        for (int i = 0; i < PersonBank.Count; i++)
        {
            if (PersonBank[i].index == m_Person.index)
            {
                PersonBank[i] = m_Person;
            }
        }
    }
    #endregion

    #region 路人路径数据
    /// <summary>
    /// Not marked Serializable, so Unity does not serialize movePathBank or show it in the
    /// inspector.
    /// </summary>
    public struct moveInfo
    {
        public int index;                                //路径序号
        public List<Vector2> postionlist;                //坐标列表
        public List<PersonAction> ActionList;            //对应坐标的动作
        public moveResult Result;                        //移动路径完成后的处理结果
    }

    public List<moveInfo> movePathBank = new List<moveInfo>();
    private string MovePathBankPathName = "Config/MovePathBank";

    /// <summary>
    /// 获取路人移动路径数据
    /// </summary>
    public void InitMovePathBank()
    {
        bool debug = false;
        if (debug)
            Debug.Log("--InitMovePathBank  Start----------------------");
        if (movePathBank.Count > 0)
        {
            movePathBank.Clear();
        }
        List<string[]> ReadLabel = new List<string[]>();

        TextAsset binAsset = Resources.Load<TextAsset>(MovePathBankPathName);

        if (!binAsset)
        {
            Debug.Log("movePathBank file open failed");
        }
        string[] textArray = binAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // Declared without new; the assignment of all four fields below, before the Add, is what
        // makes it usable, and each row gets fresh lists so stored paths do not share them.
        moveInfo temp;
        for (int i = 0; i < textArray.Length; i++)
        {
            ReadLabel.Add(textArray[i].Split(","[0]));
        }
        for (int i = 2; i < ReadLabel.Count; i++)
        {
            int nTemp;
            if (int.TryParse(ReadLabel[i][0], out nTemp))         //判断是否能正确读取数据
            {
                temp.index = nTemp;
                if (debug)
                    Debug.Log("movePath index = " + nTemp);
                temp.Result = (moveResult)System.Enum.Parse(typeof(moveResult), ReadLabel[i][1]);
               
                // Column 2 holds the point count N, and each point then takes three cells starting
                // at column 3: x, y, action. With N = 2 the points sit in columns 3 to 8.
                int postionNum = int.Parse(ReadLabel[i][2]);
                temp.postionlist = new List<Vector2>();
                temp.ActionList = new List<PersonAction>();
                nTemp = 3;
                for (int j = 0; j < postionNum; j++)
                {
                    // Floats use the invariant culture, so the config must use '.' as the decimal
                    // mark whatever the system locale.
                    temp.postionlist.Add(new Vector2(float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture), float.Parse(ReadLabel[i][nTemp + 1], CultureInfo.InvariantCulture)));
                    nTemp += 2;
                    // The action name is read after the two coordinates, so ActionList[k] is the
                    // action tied to postionlist[k].
                    temp.ActionList.Add((PersonAction)System.Enum.Parse(typeof(PersonAction), ReadLabel[i][nTemp]));
                    nTemp += 1;
                }
                movePathBank.Add(temp);
            }
        }
        if (debug)
            Debug.Log("movePathBank Count = " + movePathBank.Count);
    }

    /// <summary>
    /// 通过序号得到路人移动信息
    /// </summary>
    /// <param name="m_index">序号</param>
    /// <returns></returns>
    public moveInfo GetMoveInfoByIndex(int m_index)
    {
        return movePathBank.Find(movePath =>
        {
            if (movePath.index == m_index)
            {
                return true;
            }
            else
                return false;
        });
    }

    /// <summary>
    /// 获取随机移除类型的移动信息
    /// </summary>
    /// <returns></returns>
    public moveInfo GetRandMoveInfo()
    {
        // Only paths whose Result is Remove can be chosen, and each one has equal chance.
        List<moveInfo> randlist = new List<moveInfo>();
        foreach (moveInfo movePath in movePathBank)
        {
            if (movePath.Result == moveResult.Remove)
                randlist.Add(movePath);
        }
        // Unity's int Random.Range excludes the upper bound, so index falls in 0 to Count - 1.
        int index = Random.Range(0, randlist.Count);
        return randlist[index];
    }
    #endregion

    #region 路人世界线对应数据库
    /// <summary>
    /// Each row gives a passerby's role, path, speed and call target, plus the conditions for
    /// spawning it: time, week and progress ranges, per-stat and per-data ranges stored as [min,
    /// max] pairs, and lists of required, excluded and limiting question triggers.
    /// </summary>
    public struct RoleParkInfo
    {
        public int index;                 //路人事线序号
        public float weight;              //发言人的权重
        public int roleIndex;             //角色序号
        public int movePathIndex;         //移动路径序号
        public string Plat;               //调用的平台
        public float speed;               //移动发行器的速度
        public string Func;               //调用方法
        public float timeMin;             //触发的最小时间
        public float timeMax;             //触发的最大时间
        public float weekMin;             //触发的时间点
        public float weekMax;             //触发的时间点
        public float profitMin;           //目前做游戏的进度最小值
        public float profitMax;           //目前做游戏的进度最大值
        public List<QuestionModel.tiggerType > preQuestions;   //前置的事件集合 
        public List<QuestionModel.tiggerType> repelQuestions;  //排斥的事件集合
        public List<QuestionModel.tiggerType> paraPreQuestions;//限定的事件集合
        public float[,] limitData;        //收益的限制区间
        public float[,] PersonData;       //相应的属性值范围
    }

    public List<RoleParkInfo> RoleParkBank = new List<RoleParkInfo>();
    private string RoleParkBankPathName = "Config/RoleParkBank";

    /// <summary>
    /// 初始化 路人世界线对应数据库
    /// </summary>
    public void InitRoleParkBank()
    {
        bool debug = false;
        if (debug)
            Debug.Log("--InitRoleParkBank  Start----------------------");
        if (RoleParkBank.Count > 0)
        {
            RoleParkBank.Clear();
        }
        List<string[]> ReadLabel = new List<string[]>();
      
        TextAsset binAsset = Resources.Load<TextAsset>(RoleParkBankPathName);

        if (!binAsset)
        {
            Debug.Log("RoleParkBank file open failed");
        }
        string[] textArray = binAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        // Reused for every row as in InitPersonBank; arrays and lists are reallocated per row, so
        // stored entries do not share them.
        RoleParkInfo temp = new RoleParkInfo();
        for (int i = 0; i < textArray.Length; i++)
        {
            ReadLabel.Add(textArray[i].Split(","[0]));
        }

        for (int i = 2; i < ReadLabel.Count; i++)
        {
            int nTemp;
            if (int.TryParse(ReadLabel[i][0], out nTemp))         //判断是否能正确读取数据
            {
                temp.index = nTemp;
                temp.weight = float.Parse(ReadLabel[i][1], CultureInfo.InvariantCulture);
                temp.roleIndex = int.Parse(ReadLabel[i][2]);
                temp.Plat = ReadLabel[i][3];
                // Fixed layout: 0 index, 1 weight, 2 roleIndex, 3 Plat, 4–5 time range, 6–7 week
                // range, then the offset runs forward.
                nTemp = 4;
                temp.timeMin = float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture);
                temp.timeMax = float.Parse(ReadLabel[i][nTemp + 1], CultureInfo.InvariantCulture);
                nTemp += 2;
                temp.weekMin = float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture);
                temp.weekMax = float.Parse(ReadLabel[i][nTemp + 1], CultureInfo.InvariantCulture);
                nTemp += 2;
                // Four [min, max] pairs, one per PersonData stat in enum order, read from columns
                // 8 to 15.
                temp.PersonData = new float[PersonDataCount, 2];
                for (int j = 0; j < PersonDataCount; j++)
                {
                    temp.PersonData[j, 0] = float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture);
                    temp.PersonData[j, 1] = float.Parse(ReadLabel[i][nTemp + 1], CultureInfo.InvariantCulture);
                    nTemp += 2;
                }
                // QuestionModel.dataCount pairs follow from column 16, so every later column
                // depends on that count; with dataCount D, profitMin is at column 16 + 2D.
                temp.limitData = new float[QuestionModel.dataCount, 2];
                for (int j = 0; j < QuestionModel.dataCount; j++)
                {
                    temp.limitData[j, 0] = float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture);
                    temp.limitData[j, 1] = float.Parse(ReadLabel[i][nTemp + 1], CultureInfo.InvariantCulture);
                    nTemp += 2;
                }
                // After the ranges come profitMin, profitMax, movePathIndex, speed and Func, in
                // that order, one cell each apart from the profit pair.
                temp.profitMin = float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture);
                temp.profitMax = float.Parse(ReadLabel[i][nTemp+1], CultureInfo.InvariantCulture);
                nTemp += 2;
                temp.movePathIndex = int.Parse(ReadLabel[i][nTemp]);
                nTemp += 1;
                temp.speed = float.Parse(ReadLabel[i][nTemp], CultureInfo.InvariantCulture);
                nTemp += 1;
                temp.Func = ReadLabel[i][nTemp];
                nTemp += 1;
                if (debug)
                    Debug.Log(string.Format("RolePath Index:{0}, Person;{1}, MovePath:{2}", 
                        temp.index, temp.roleIndex, temp.movePathIndex));
                // preQuestion
                int count = int.Parse(ReadLabel[i][nTemp]);
                nTemp += 1;
                temp.preQuestions = new List<QuestionModel.tiggerType>();
                // Each trigger list is a count cell followed by that many (index, week) pairs, so
                // a count of 2 takes five cells; the three lists sit one after another, and a
                // count that runs past the row end throws.
                for(int j=0;j < count;j++)
                {
                    QuestionModel.tiggerType tiggerdemo = new QuestionModel.tiggerType();
                    tiggerdemo.index = int.Parse(ReadLabel[i][nTemp]);
                    tiggerdemo.week  = int.Parse(ReadLabel[i][nTemp + 1]);
                    temp.preQuestions.Add(tiggerdemo);
                    nTemp += 2;
                }

                // repelquestion
                count = int.Parse(ReadLabel[i][nTemp]);
                // The offset now sits on the count of excluded triggers.
                nTemp += 1;
                temp.repelQuestions = new List<QuestionModel.tiggerType>();
                for (int j = 0; j < count; j++)
                {
                    QuestionModel.tiggerType tiggerdemo = new QuestionModel.tiggerType();
                    tiggerdemo.index = int.Parse(ReadLabel[i][nTemp]);
                    tiggerdemo.week = int.Parse(ReadLabel[i][nTemp + 1]);
                    temp.repelQuestions.Add(tiggerdemo);
                    nTemp += 2;
                }

                // paraQuestionlist
                count = int.Parse(ReadLabel[i][nTemp]);
                // The limiting triggers come last, so any cells left after them in the row are
                // ignored.
                nTemp += 1;
                temp.paraPreQuestions = new List<QuestionModel.tiggerType>();
                for (int j = 0; j < count; j++)
                {
                    QuestionModel.tiggerType tiggerdemo = new QuestionModel.tiggerType();
                    tiggerdemo.index = int.Parse(ReadLabel[i][nTemp]);
                    tiggerdemo.week = int.Parse(ReadLabel[i][nTemp + 1]);
                    temp.paraPreQuestions.Add(tiggerdemo);
                    nTemp += 2;
                }
                // The row is added only after every cell has parsed, so a parse error in any
                // column throws before a partial entry is stored.
                RoleParkBank.Add(temp);
            }
        }
        if (debug)
            Debug.Log("RoleParkBank Count = " + RoleParkBank.Count);
    }

  

    #endregion
}
