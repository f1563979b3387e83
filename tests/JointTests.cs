/*
 * Drives the S01_BaoJianSun joint scene through its automatic open and close, its guided steps in
 * both directions and its piece viewer, and drives the DragPosition scene through hover and drag,
 * all by typed commands through Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JointTests
{
    static readonly string[] labels = { "BiaoZhu01", "BiaoZhu02", "BiaoZhu03", "BiaoZhu04", "BiaoZhu05" };
    /// <summary>
    /// Listed in take-apart order; the piece viewer expects index i to show the label panel
    /// BiaoZhuT0 followed by i+1.
    /// </summary>
    static readonly string[] pieces = { "BJS01_TuiZu", "BJS02_YaTiao01", "BJS02_YaTiao02", "BJS03_BianMoFuTi", "BJS04_BianMoMuTi" };

    [Fact]
    public void AutomaticOpenShowsLabelsLaterAndCloseCancelsThem()
    {
        Play.Scene("S01_BaoJianSun");
        Play.Do("button Hit01Chai");
        Assert.True(Play.Shown("baoJianSun") && Play.Playing("baoJianSun", "BaoJianSun_Open"));
        Assert.False(Play.Shown("BaoJianSunT"));
        Play.Do("wait 5.3");
        Assert.DoesNotContain(labels, Play.Shown);
        // Labels appear between 5.3 s and 5.6 s after the press, which is checked from both sides.
        Play.Do("wait 0.3");
        Assert.All(labels, l => Assert.True(Play.Shown(l)));

        Play.Do("button Hit02Zhuang");
        Assert.True(Play.Playing("baoJianSun", "BaoJianSun_Close"));
        Assert.DoesNotContain(labels, Play.Shown);
        // Closing 2 s into the opening and then waiting 5 s more passes the 5.6 s mark, so the
        // labels the opening would have shown must have been cancelled.
        Play.Do("button Hit01Chai", "wait 2", "button Hit02Zhuang", "wait 5");
        Assert.DoesNotContain(labels, Play.Shown);
    }

    [Fact]
    public void GuidedStepsGoInOrderBothWays()
    {
        Play.Scene("S01_BaoJianSun");
        Play.Do("button Hit03Chai");
        Step("", "", pieces[0]);
        // Clicking the last piece out of turn changes nothing: no step clip plays, and only the
        // first piece still flashes.
        Step(pieces[4], "", pieces[0]);
        Step(pieces[0], "Chai01", pieces[1] + " " + pieces[2]);
        // One click on either of the two pieces that flash together takes the step for both; the
        // put-together steps below click the other one.
        Step(pieces[2], "Chai023", pieces[3]);
        Step(pieces[3], "Chai04", pieces[4]);
        Step(pieces[4], "Chai05", "");

        Play.Do("button Hit04Zhuang");
        Step("", "", pieces[4]);
        Step(pieces[4], "Zhuang05", pieces[3]);
        Step(pieces[3], "Zhuang04", pieces[1] + " " + pieces[2]);
        Step(pieces[1], "Zhuang023", pieces[0]);
        Step(pieces[0], "Zhuang01", "");
    }

    /// <summary>
    /// Clicks a piece (none for ""), then checks the step clip and that exactly the next pieces
    /// are clickable and flashing.
    /// </summary>
    static void Step(string click, string clip, string next)
    {
        if (click != "")
        {
            Play.Do("click " + click);
        }
        if (clip != "")
        {
            Assert.Equal(clip, Play.Clip("baoJianSun"));
        }
        else
        {
            // With no clip playing, Clip gives "", which also passes, so this checks only that no
            // step clip plays.
            Assert.DoesNotMatch("^(Chai|Zhuang)", Play.Clip("baoJianSun"));
        }
        foreach (GameObject piece in Play.Below("baoJianSun"))
        {
            // When next is "", the split gives one empty name, so every piece must be off.
            bool on = next.Split(' ').Contains(piece.name);
            Assert.Equal(on, Play.Clickable(piece));
            Assert.Equal(on, Play.Flashing(piece));
        }
    }

    [Fact]
    public void PieceViewerShowsTheHeldPieceAndItsPanel()
    {
        Play.Scene("S01_BaoJianSun");
        Play.Do("button Hit05BuJian");
        Assert.True(Play.Shown("BaoJianSunT"));
        Assert.False(Play.Shown("baoJianSun") || Play.Shown("ZhiShiDian"));

        foreach ((int piece, string name, float height) in new[] { (0, "腿足", 600f), (2, "牙条", 850f), (4, "边抹", 658f) })
        {
            // Reset to 0 so that reading 1 after the click shows the click moved the scrollbar.
            Play.Obj("ScrollBar").GetComponent<Scrollbar>().value = 0;
            Play.Do("click " + pieces[piece]);
            foreach (GameObject viewed in Play.Below("BaoJianSunT"))
            {
                Assert.Equal(viewed.name == pieces[piece] ? 1f : 0.15f, Play.Alpha(viewed));
            }
            Assert.Equal(new[] { "BiaoZhuT0" + (piece + 1) }, Program.All().Where(o => o.name.StartsWith("BiaoZhuT") && o.activeSelf).Select(o => o.name));
            Assert.Equal(pieces[piece], Play.Obj("PanelContent").GetComponent<Image>().sprite.name);
            Assert.Equal(name, Play.Text("TextName"));
            Assert.Equal(new Vector2(360, height), Play.Obj("PanelContent").GetComponent<RectTransform>().sizeDelta);
            Assert.Equal(1, Play.Obj("ScrollBar").GetComponent<Scrollbar>().value);
            Assert.True(Play.Shown("ZhiShiDian"));
        }
        Play.Do("button Hit06CloseZhiShiDian");
        Assert.False(Play.Shown("ZhiShiDian"));
    }

    [Fact]
    public void HoverTurnsTheCubeBlueAndDragMovesItWithTheMouse()
    {
        Play.Scene("DragPosition");
        Renderer cube = Play.Obj("Cube").GetComponent<Renderer>();
        Color original = cube.sharedMaterial.color;
        Play.Do("hover Cube");
        // The hover colour is written to the shared material, and hovering another object puts the
        // original colour back.
        Assert.Equal(Color.blue, cube.sharedMaterial.color);
        Play.Do("hover MainCamera");
        Assert.Equal(original, cube.sharedMaterial.color);

        Vector3 start = cube.transform.position;
        Play.Do("drag Cube 3 -2");
        Assert.Equal(start.x + 3, cube.transform.position.x, 3);
        Assert.Equal(start.y - 2, cube.transform.position.y, 3);
        // In this camera, screen x,y equal world x,y, so after the drag the cube sits exactly
        // under the mouse.
        Assert.Equal(Input.mousePosition.x, cube.transform.position.x, 3);
        Assert.Equal(Input.mousePosition.y, cube.transform.position.y, 3);
    }
}
