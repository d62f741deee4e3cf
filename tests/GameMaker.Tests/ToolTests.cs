/*
 * Checks the portrait tool in both of its builds. Standalone, each part steps through its images,
 * and typed offsets are drawn when Show is clicked. In-game, stepping down wraps to the collected
 * maximum and each click plays the button sound. GameStart.BuildTool builds the scene and Game.Run
 * clicks the part buttons.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
    const string Portrait = "Canvas/BackGround/WorkCard/HeadPanel/RoleImage/";

    [Fact]
    public void ToolStepsPartsWrapsAndDrawsTypedOffset()
    {
        GameStart.BuildTool(false);
        RoleImageToolControl tool = GameObject.Find("Canvas").GetComponent<RoleImageToolControl>();
        // Images[0] is the hat and Images[4] the earrings, as the clicks below show.
        int hat = tool.Images[0].Index, earings = tool.Images[4].Index;

        // Two forward clicks and one Dec leave the hat one past its start. The typed offsets apply
        // on ShowButton as a local position of (5, -2.5, 0).
        Game.Run("click Canvas/Hat", "click Canvas/Hat", "click Canvas/Hat/Dec",
            "set Canvas/Hat/Offset/OffsetX 5", "set Canvas/Hat/Offset/OffsetY -2.5", "click Canvas/ShowButton");
        string screen = Game.Show();
        Assert.Contains("Canvas/Hat/Index  \"" + (hat + 1) + "\"", screen);
        Assert.Contains(Portrait + "Hat  {RoleImage/Hat (" + (hat + 1) + ")}", screen);
        Assert.Equal(new Vector3(5, -2.5f, 0), GameObject.Find(Portrait + "Hat").transform.localPosition);

        // Clicks from the current index through ImagesMax[4]. For example, from 3 with a maximum
        // of 6 that is four clicks, reaching 4, 5, 6 and then Empty. Dec from Empty goes to image
        // 6.
        for (int i = earings; i <= tool.ImagesMax[4]; i++)
        {
            Game.Run("click Canvas/Earings");
        }
        Assert.Contains(Portrait + "Earings  {RoleImage/Empty}", Game.Show());
        Game.Run("click Canvas/Earings/Dec");
        Assert.Contains(Portrait + "Earings  {RoleImage/Earings (6)}", Game.Show());
        Assert.Empty(Game.Errors());
    }

    [Fact]
    public void ToolInGameWrapsToCollectedMaximumWithButtonSound()
    {
        // Deletes the save folder so the in-game tool starts without saved data.
        if (Directory.Exists(Game.DataDir))
        {
            Directory.Delete(Game.DataDir, true);
        }
        GameStart.BuildTool(true);
        int hat = GameObject.Find("Canvas").GetComponent<RoleImageControl>().Images[0].Index;
        AudioSource sound = GameObject.Find("SoundContrl").GetComponent<AudioSource>();
        int played = sound.oneShots.Count;

        // Making hat+1 Dec clicks steps down to 0 and wraps once, landing on 43. Each click plays
        // one button sound, counted from the one-shots made before the loop.
        for (int i = 0; i <= hat; i++)
        {
            Game.Run("click Canvas/Hat/Dec");
        }
        string screen = Game.Show();
        Assert.Contains("Canvas/Hat/Index  \"43\"", screen);
        Assert.Contains(Portrait + "Hat  {RoleImage/Hat (43)}", screen);
        Assert.Contains("Canvas/Gen/OriginPanel/Gen/NewButton  [button]", screen);
        string button = SoundContrl.instance.GetSoundPathByName(SoundContrl.SoundEnum.Button);
        Assert.Equal(hat + 1, sound.oneShots.Skip(played).Count(c => c.name == button));
        Assert.Empty(Game.Errors());
    }
}
