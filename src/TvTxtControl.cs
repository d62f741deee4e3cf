/*
 * Scrolls a single Text leftwards across a TV-wall ticker every frame, from startX until it has
 * passed endX. NextTxt picks the next line, preferring queued event news from GameManage over a
 * random built-in headline. It then sets the rect width from the character count and places endX
 * so the whole text can leave the screen. Update counts passes through times, so each line crosses
 * twice before NextTxt replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TvTxtControl : MonoBehaviour {

    /// <summary>
    /// Current local x of the text; Update lowers it by speed each frame.
    /// </summary>
    public float posX;
    RectTransform m_rectTransform;
    private float startX = 165f;
    /// <summary>
    /// NextTxt sets this from the text width before the first Update, so this starting value is
    /// never used for scrolling.
    /// </summary>
    private float endX = -290f;
    /// <summary>
    /// Units per frame, not per second, so the scroll rate follows the frame rate.
    /// </summary>
    private float speed = 1.2f;

    //跑几次附近循环时用
    private float times = 0f;

    //开始播放
    void Start()
    {
        NextTxt();
    }
    

    //播放背景的电视墙字幕
    void Update()
    {
        posX -= speed;   
      

        // NextTxt sets times to 1 and the first pass end makes it 2 through resetNews; the second
        // pass end calls NextTxt, so every line scrolls twice.
        if (posX < endX && times >= 2)
        {
            NextTxt();
        }
        else if (posX < endX) {
            resetNews();

        }
        else{ 
          
            // The position is written only while the text is in range; on the frame it passes
            // endX, resetNews or NextTxt moves it back to startX instead.
            m_rectTransform.localPosition = new Vector2(posX,-0.6f);

        }
    }

    /// <summary>
    /// 重开新闻
    /// </summary>
    private void resetNews()
    {
    
       
        this.m_rectTransform = this.gameObject.GetComponent<RectTransform>();
        this.posX = this.startX;
        this.m_rectTransform.localPosition = new Vector2(posX, -0.6f);
        times++;
    }

    /// <summary>
    /// 读下条新闻
    /// </summary>
    private void NextTxt()
    {
        this.m_rectTransform = this.gameObject.GetComponent<RectTransform>();
        // Queued event news takes priority; built-in random lines are used only when NewsTextList
        // is empty.
        if (GameManage.instance.NewsTextList.Count > 0)
        {
            //有要回放的事件
            this.GetComponent<Text>().text = GameManage.instance.GetRandEventNews();
        }
        else
        {
            this.GetComponent<Text>().text = this.GetRandomNews();
        }

        //重置位置
        float len = this.GetComponent<Text>().text.Length * 36;
        // The width is a fixed 36 units per character rather than the measured text width.
        this.m_rectTransform.sizeDelta = new Vector2(len, 64);
        posX = startX;
        // Places endX far enough left for the whole text to leave: 10 characters give len 360 and
        // endX = -165 - 70 - 360 = -595, so one pass from 165 covers 760 units in about 634 frames
        // at 1.2 per frame.
        endX = -startX - 70 -len;

        this.m_rectTransform.localPosition = new Vector2(posX, -0.6f);
        times = 1;
    }

    /// <summary>
    /// 获取一条随机新闻
    /// </summary>
    /// <returns></returns>
    public string GetRandomNews()
    {
        string[] TempTxt = {
                            "团队的能力越高，就容易解决问题。  - 管理学专家  关教授", 
                            "团队的能力不足时，很容易产生不可预知的问题  - 管理学专家  关教授",
                            "士气高昂时，大家可以发挥出更高的战斗力。  - 管理学专家  关教授",
                            "士气低落时，可能会出现更多的问题。 - 管理学专家  关教授",   
                          "过多的问题，会导致玩家对游戏产生反感，进而怒删游戏。  - 著名游戏策划  张子墨",
                          "如果没有人来玩你的游戏，可以尝试上一些平台。  - 凉凉游戏 CEO 的分享",
                          "来玩的玩家玩了一下就走了，那怎么能算一个好游戏呢?  - 著名游戏策划  张子墨",
                          "不赚钱的游戏，是没有办法做长久的。   - 脑黄金游戏 CEO  史主柱",
                          "做游戏总是会遇到很多的问题，好的游戏总是万里挑一。   - 知名游戏评论人 小狗熊",
                          "吃鸡服务器被黑客占领，威逼官方必须永久封禁外挂玩家。" ,
                          "由于欧洲土豆大规模减产，育碧宣布暂停新服务器部署计划",
                          "《龙傲天传奇》开发商为确保服务器正常，杀了一个程序员祭天，目前动手的临时工已被抓捕",
                          "雷音寺网络有限公司，召开盛大法会，祈求佛祖保佑新的服务器不会宕机",
                          "农药游戏火爆全球，成为最多人同时在玩的游戏",
                          "《黑白师》游戏的同名动画目前正在热播中，据说追番可以有效提升入欧概率",
                          "今年CJ规定showgril们不能漏胸，各大游戏厂商纷纷请来女装大佬站台",
                          "Limbo由于配音过于恐怖，导致一名60岁老人心脏病突发住院，老人表示在考虑起诉",
                          "由于不明原因，火球网络的一名服务器工程师，在删除若干行程序代码后跑路，导致游戏《五火球神教》已停服72小时",
                          "索尼宣布，将在手柄中加入气味模拟装置，可以模拟脚臭等味道",
                          "今年VR游戏异常火爆，医生表示VR游戏会使玩家产生体重变轻等不良现象",
                          "steam中国再次上架新游戏，预计今年上架游戏数量将达到10款",
                          "在刚刚进行的堡垒之夜年度联赛上，JD战队由于尬舞过于专心，忘记跑毒，惨遭淘汰",
                          "游戏行业市场规模再创新高，较去年增加7%，其中腾鹅增长了20%",
                          "一对新婚夫妇在玩过《胡闹厨房》后办理了离婚，民政局要求《胡闹厨房》开发商必须要游戏上加印民政局地址，以方便市民需求",
                          "吃鸡游戏再迎性能优化，优化幅度高达20%，从稳定10帧提升到了12帧",
                          "由于竞技游戏火爆，各个大学纷纷开设游戏竞技专业，并保证毕业后可以到各个游戏工作室承担代练工作",
                          "极品飞车34正式发布，销售场面火爆，一度失控。有关部门要求，年货召唤27发布时，做好相关防护工作",
                          "骑马砍砍砍2又又又跳票了，开发商表现，由于最近小龙虾太好吃了，所以导致版本延期",
                          "《挖矿世界》正式采取法律手段，要求《小个子世界》下架并赔偿经济损失",
                          "《三国太多了不知道起啥名》开始了游戏预约活动，将会从预约的玩家抽",
                          "由于多次提出修改需求，南汌某游戏公司一名策划被全体美术打成重伤",
                          "小游戏最近风靡全国，各大公司，纷纷进入小游戏市场，比看谁抄的更快",
                          "一名玩家在网吧玩《野蛮6》，而欠下巨额网费，他只想玩完这一局",
                          "《狂战士信条》最新预告视频发布，新一代中，玩家将体验割草无双的战斗快感",
                          "乐趣实验室的开发者骆驼，由于长期不更新游戏内容，被玩家寄去大量刀片，他的第3家刀具分店已开张",
                          "黑洞游戏公司，表示自己无法完善游戏中的外挂漏洞，已正式聘请外挂制作者加入公司进行完善",
                          "《真香》游戏上线，玩家需要在游戏中抗拒吃饭的诱惑，一旦碰到饭碗就会失败，并大喊‘真香’",
                          "大扎好，我四渣渣辉，我系轱天乐。探挽懒月，介四里没有挽过的船新版本，挤需体验三番钟，里造会干我一样，爱象节款游戏。",
                          "育碧在E3上宣布接下来将推出多达300个不同的BUG，这些BUG打包购买只需379元，并附送一个可能可以玩的游戏",
                          "易天下正式向民间企业任甜甜发出收购邀约，希望可以收购任甜甜30%的雇份，并买下其主机业务",
                          "创新游戏《大姐别这样》一月之间火遍全球，腾鹅召开紧急会议研究对策，防止玩家被抢走",
                          "腾鹅已正式收购《大姐别这样》的开发团队，受利好消息影响，腾鹅股票大涨6%",
                          "好游快爆正式独家代理了《我要做游戏》，即将开启测试",
                          "最近好游快爆独家代理的《我要做游戏》，受到广大游戏从业者的关注，生怕暴露了自己的小秘密",
                          "《我要做游戏》在好游快爆独家上线，玩家纷纷感叹，这个游戏真是太真实了",
                          "好游快爆员工集体出游，被误以为是十胞胎， 瞬间顶上热搜"
                          };
        // Unity's integer Random.Range excludes the upper bound, so any index from 0 to Length-1
        // can be chosen; the array is rebuilt on every call.
        int randTxt = Random.Range(0, TempTxt.Length);

        return TempTxt[randTxt];
    }
}
