using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The three jobs of every furniture scene, each run through the scene's own script.
/// </summary>
public class FurnitureTests
{
    /// <summary>
    /// Per scene: the working model and parts-view roots, the click groups in take-apart order, the
    /// step clips both ways, the part the parts view shows first, and two clicks in the parts view
    /// with the clip each should start ("" for none); the second part still takes clicks in the
    /// automatic modes.
    /// </summary>
    record Furniture(string Model, string Show, string Groups, string ChaiClips, string ZhuangClips, int FirstShown, int ClickA, string ClipA, int ClickB, string ClipB);

    static readonly Dictionary<string, Furniture> table = new Dictionary<string, Furniture>
    {
        ["01_QuanYi"] = new Furniture("quanYi", "02QuanYi", "1-9 10-12 13-18 19-39", "YiBian1 KaoBeiLianBanGun2 MianXinBan3 Other4",
            "ZhuangOther1 ZhuangMianXinBan2 ZhuangKaoBeiLianBanGun3 ZhuangYiBian4", 5, 13, "Show3_01", 19, "Other4"),
        ["02_GuanMaoYi"] = new Furniture("guanMaoYi_Modle", "DXJJ_SiChuTouGuanMaoYi01_Show", "1-8 9-24 25-28 29-35", "Chai_1 Chai_2 Chai_3 Chai_4",
            "Zhuang_1 Zhuang_2 Zhuang_3 Zhuang_4", 1, 9, "Show_2_0", 29, "Show_4_1"),
        ["03_QiaoTouAn"] = new Furniture("qiaoTouAn_Modle", "DXJJ_QiaoTouAn001_Show", "0-7 8-11", "Chai_1 Chai_2", "Zhuang_1 Zhuang_2", 7, 0, "Chai_1", 8, "Chai_2"),
        ["05_YuanJiaoGui"] = new Furniture("yuanJIaoZhuo_Modle", "07YuanJiaoGui_Show", "0-0 1-2 3-4", "Chai_1 Chai_2 Chai_3", "Zhuang_1 Zhuang_2 Zhuang_3", 6, 2, "AutoChai", 5, ""),
        ["06_DingXiangGui"] = new Furniture("dingXiangGui_Modle", "DXJJ_DingXiangGui002_Show", "0-1 2-3", "Chai_1 Chai_2", "Zhuang_1 Zhuang_2", 34, 5, "AutoChai", 10, ""),
        ["07_JiaZiChuang"] = new Furniture("jiaZiChuang_Modle", "DXJJ_JiaZiChuang001_Show", "0-3 4-19 20-20", "Chai_1 Chai_2 Chai_3", "Zhuang_1 Zhuang_2 Zhuang_3", 3, 6, "AutoChai", 21, ""),
    };

    public static IEnumerable<object[]> FurnitureScenes => table.Keys.Select(scene => new object[] { scene });

    static string Part(int index) => "Part" + index.ToString("00");

    [Theory]
    [MemberData(nameof(FurnitureScenes))]
    public void AutomaticTakeApartShowsLabelsAndPutTogetherHidesThem(string scene)
    {
        Furniture f = table[scene];
        string label = Part(int.Parse(f.Groups.Split('-').Last())) + "_Label";
        Play.Scene(scene);
        Play.Do("button AutoChaiBtn");
        Assert.True(Play.Shown(f.Model) && Play.Playing(f.Model, "AutoChai"));
        Assert.False(Play.Shown(f.Show));

        // A press while a clip plays shows the hint for 3 s instead.
        Play.Do("button AutoChaiBtn");
        Assert.True(Play.Shown("clickBtnTsInfor"));
        Play.Do("wait 3");
        Assert.False(Play.Shown("clickBtnTsInfor"));
        Assert.False(Play.Shown(label));
        Play.Do("wait 1");
        Assert.False(Play.Playing(f.Model, "AutoChai"));
        Assert.True(Play.Shown(label));

        Play.Do("button AutoZhuangBtn");
        Assert.True(Play.Playing(f.Model, "AutoZhuang"));
        Assert.False(Play.Shown(label));
    }

    [Theory]
    [MemberData(nameof(FurnitureScenes))]
    public void GuidedStepsFlashTheNextGroupInOrder(string scene)
    {
        Furniture f = table[scene];
        int[][] groups = f.Groups.Split(' ').Select(g => g.Split('-').Select(int.Parse).ToArray())
            .Select(g => Enumerable.Range(g[0], g[1] - g[0] + 1).ToArray()).ToArray();
        Play.Scene(scene);
        Guided(f.Model, "ManualChaiBtn", groups, f.ChaiClips.Split(' '));
        Guided(f.Model, "ManualZhuangBtn", groups.Reverse().ToArray(), f.ZhuangClips.Split(' '));
    }

    static void Guided(string model, string button, int[][] groups, string[] clips)
    {
        Play.Do("wait 2", "button " + button, "wait 0.5");
        GameObject[][] parts = groups.Select(g => g.Select(i => Play.Under(model, Part(i))).ToArray()).ToArray();
        Assert.All(parts[0], p => Assert.True(Play.Clickable(p) && Play.Flashing(p)));
        Assert.All(parts.Skip(1).SelectMany(g => g), p => Assert.False(Play.Clickable(p) || Play.Flashing(p)));
        Play.Do("click " + parts.Last()[0].name);
        Assert.DoesNotContain(clips, c => Play.Playing(model, c));

        for (int step = 0; step < groups.Length; step++)
        {
            Play.Do("click " + parts[step][0].name);
            Assert.True(Play.Playing(model, clips[step]));
            Assert.All(parts[step], p => Assert.False(Play.Clickable(p)));
            if (step + 1 == groups.Length)
            {
                break;
            }
            // After the script's delay the next group flashes, and half a second later takes clicks.
            GameObject next = parts[step + 1][0];
            for (int wait = 0; wait < 400 && !Play.Flashing(next); wait++)
            {
                Play.Do("wait 0.1");
            }
            Assert.True(Play.Flashing(next));
            Assert.False(Play.Clickable(next));
            Play.Do("wait 0.6");
            Assert.All(parts[step + 1], p => Assert.True(Play.Clickable(p) && Play.Flashing(p)));
        }
        Assert.All(parts.SelectMany(g => g), p => Assert.False(Play.Clickable(p) || Play.Flashing(p)));
    }

    [Theory]
    [MemberData(nameof(FurnitureScenes))]
    public void PartsViewMakesTheClickedPartAloneOpaqueWithItsLabel(string scene)
    {
        Furniture f = table[scene];
        Play.Scene(scene);
        Play.Do("button ManualPartsShowBtn");
        Assert.False(Play.Shown(f.Model));
        Assert.True(Play.Shown(f.Show));
        AloneOpaque(f.Show, Part(f.FirstShown));

        foreach ((int click, string clip) in new[] { (f.ClickA, f.ClipA), (f.ClickB, f.ClipB) })
        {
            Play.Do("click " + Part(click));
            AloneOpaque(f.Show, Part(click));
            // Its own label shows, where it has one (06's part 5 has none).
            Assert.Equal(Play.Below(f.Show).Where(o => o.name == Part(click) + "_Label").Select(o => o.name),
                Play.Below(f.Show).Where(o => o.name.EndsWith("_Label") && o.activeSelf).Select(o => o.name));
            Assert.Equal(clip, Play.Clip(f.Show));
            Play.Do("wait 4.5");
        }

        // Another mode leaves the parts view: a click on the working model is not the parts view's,
        // and the parts view opens afresh, its clip playing again on the first click.
        GameObject part = Play.Under(f.Model, Part(f.ClickB));
        Color colour = Play.Colour(part);
        Play.Do("button AutoChaiBtn", "click " + part.name);
        Assert.Equal(colour, Play.Colour(part));
        Play.Do("wait 4.5", "button ManualPartsShowBtn", "click " + Part(f.ClickA));
        Assert.Equal(f.ClipA, Play.Clip(f.Show));
    }

    [Fact]
    public void QiaoTouAnPartsViewIgnoresClicksWhileItsClipPlays()
    {
        Play.Scene("03_QiaoTouAn");
        // Chai_1, then Chai_2, plays after the first click; the second click comes while it plays.
        Play.Do("button ManualPartsShowBtn", "click Part00", "click Part01");
        AloneOpaque("DXJJ_QiaoTouAn001_Show", "Part00");
        Play.Do("wait 4.5", "click Part08", "click Part09");
        AloneOpaque("DXJJ_QiaoTouAn001_Show", "Part08");
    }

    static void AloneOpaque(string show, string opaque)
    {
        foreach (GameObject part in Play.Below(show).Where(o => o.GetComponent<Renderer>() != null))
        {
            Assert.Equal(part.name == opaque ? 1f : 0.15f, Play.Alpha(part));
        }
    }
}
