using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>
    /// The portrait tool scene. Alone: its own Canvas with RoleImageToolControl. With the game: the
    /// game's scene, and the same objects under the game's Canvas with RoleImageControl.
    /// </summary>
    public static void BuildTool(bool withGame)
    {
        if (withGame)
        {
            Build();
            BuildToolCanvas<RoleImageControl>(GameObject.Find("Canvas"));
        }
        else
        {
            Engine.Reset();
            BuildToolCanvas<RoleImageToolControl>(new GameObject("Canvas"));
        }
        Engine.Frame();
    }

    /// <summary>
    /// Per part: a button named after it (Inc) with its Index text, a Dec button and the OffsetX /
    /// OffsetY fields; the drawn portrait under BackGround/WorkCard/HeadPanel/RoleImage; Random and
    /// Show buttons. The control goes on the canvas.
    /// </summary>
    static void BuildToolCanvas<T>(GameObject canvas) where T : MonoBehaviour
    {
        GameObject portrait = Child(Child(Child(Child(canvas, "BackGround"), "WorkCard"), "HeadPanel"), "RoleImage");
        T tool = canvas.AddComponent<T>();
        foreach (string name in System.Enum.GetNames(typeof(RoleImageControl.RoleImage)))
        {
            GameObject part = Child(canvas, name);
            part.AddComponent<Button>();
            Btn(tool, name, "Inc", part);
            Child(part, "Index").AddComponent<Text>().text = "0";
            Child(part, "Dec").AddComponent<Button>();
            Btn(tool, name + "/Dec", "Dec", part);
            GameObject offset = Child(part, "Offset");
            foreach (string axis in new string[] { "OffsetX", "OffsetY" })
            {
                GameObject field = Child(offset, axis);
                Child(field, "Text").AddComponent<Text>();
                field.AddComponent<InputField>();
            }
            Child(portrait, name).AddComponent<Image>();
        }
        Child(canvas, "RandomButton").AddComponent<Button>();
        Btn(tool, "RandomButton", "RandomImage");
        Child(canvas, "ShowButton").AddComponent<Button>();
        Btn(tool, "ShowButton", "ShowImage");
    }
}
