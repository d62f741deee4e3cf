using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// The start: builds in code the scene objects and prefabs that the scripts look up (no layout, no
/// art), then hands the scene to the console that stands in for the screen and the touch.
/// </summary>
public static partial class GameStart
{
    static void Main(string[] args)
    {
        int next = 0;
        if (args.Length > 0 && args[0] == "--tool")
        {
            bool withGame = args.Length > 1 && args[1] == "game";
            next = withGame ? 2 : 1;
            BuildTool(withGame);
        }
        else
        {
            Build();
        }
        TextReader input = args.Length > next ? new StreamReader(args[next]) : System.Console.In;
        GameConsole.Run(input, System.Console.Out);
    }

    /// <summary>
    /// Builds the game's scene, runs the first frame (initGameSetting loads the models) and opens
    /// the title screen, as the splash's button does.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        PhoneStandIn.UnityPlayerActivity.Install();

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<AudioSource>();
        GameObject gen = Child(canvas, "Gen");
        foreach (string panel in new string[] { "topPanel", "footPanel", "ScenceButton" })
        {
            Engine.OpenLayout(Child(gen, panel));
        }

        GameObject model = new GameObject("questionModel");
        model.AddComponent<QuestionModel>();
        model.AddComponent<tacticModel>();
        model.AddComponent<commentModel>();
        model.AddComponent<RoleModel>();
        model.AddComponent<BossModel>();
        model.AddComponent<PersonModel>();
        new GameObject("gameManage").AddComponent<GameManage>();
        new GameObject("GameConfig").AddComponent<GameConfig>();
        new GameObject("BaseFunc").AddComponent<BaseFunc>();
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("PostManager").AddComponent<PostManager>();
        new GameObject("YMEvent").AddComponent<YMEvent>();
        GameObject sound = new GameObject("SoundContrl");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundContrl>();
        new GameObject("EmploySkillManager").AddComponent<EmploySkillManager>();
        new GameObject("SpecialEventModel").AddComponent<SpecialEventModel>();
        new GameObject("WorldEventsModel").AddComponent<WorldEventsModel>();
        new GameObject("LogOut").AddComponent<LogOut>();

        UIManager uiM = new GameObject("uiManager").AddComponent<UIManager>();
        BuildTitle(uiM, gen);
        BuildCoreLoop(uiM, gen);
        BuildStaff(uiM, gen);
        BuildOffice(uiM, gen);
        BuildServices(uiM, gen);
        gen.AddComponent<initGameSetting>();

        Engine.Frame();
        GameManage.instance.ChangeToOriginState();
        Engine.Frame();
        RunLaunchChecks();
    }

    static void BuildTitle(UIManager uiM, GameObject gen)
    {
        OriginUIControl origin = Pre<OriginUIControl>("OriginPanel");
        origin.HistoryTextPre = Engine.Prefab("HistoryText");
        Btn(origin, "Gen/NewButton", "OnNewButton");
        Btn(origin, "Gen/ContinueButton", "OnCountinueButton");
        uiM.OriginUIPre = origin.gameObject;

        MessageBoxControl message = Pre<MessageBoxControl>("MessageBox", "MessageBox");
        Clip(message, "UIOutAnim", "DestroyThis");
        uiM.MessageBoxPre = message.gameObject;

        ChoiceBoxUIControl choice = Pre<ChoiceBoxUIControl>("ChoiceBox");
        Clip(choice, "UIOutAnim", "DestroyThis");
        uiM.ChoiceBoxUIPre = choice.gameObject;
    }

    /// <summary>A new active child of a scene object.</summary>
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A prefab holding its controller, with its tag where code searches by tag.</summary>
    public static T Pre<T>(string name, string tag = null) where T : Component
    {
        GameObject go = Engine.Prefab(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A button at path under the component's object (the object itself for "") whose click calls
    /// method on that component, as the editor wired it.
    /// </summary>
    public static Button Btn(Component owner, string path, string method, params object[] args)
    {
        Transform t = path == "" ? owner.transform : owner.transform.Find(path);
        Button button = t.GetComponent<Button>();
        Editor.OnClick(button, owner, method, args);
        return button;
    }

    /// <summary>A clip on the component's object whose end calls the events' functions.</summary>
    public static void Clip(Component owner, string clipName, params string[] endEvents)
    {
        float length = 0.5f;
        AnimationClip clip = new AnimationClip();
        clip.length = length;
        foreach (string function in endEvents)
        {
            AnimationEvent evt = new AnimationEvent();
            evt.time = length;
            evt.functionName = function;
            clip.AddEvent(evt);
        }
        owner.GetComponent<Animation>().AddClip(clip, clipName);
    }
}
