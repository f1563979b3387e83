/*
 * Checks the menus of both applications: 0_MainScene's buttons each load their furniture scene;
 * the intro and help panels show their texts, both in the main menu and in a furniture scene; the
 * joint app's Main scene has its own panels and scene buttons; and each unknown command prints one
 * line without leaving the scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuButtonsLoadTheirFurnitureScenes()
    {
        string[,] buttons =
        {
            { "ClickQuanYiBtn", "01_QuanYi" }, { "ClickGuanMaoYiBtn", "02_GuanMaoYi" }, { "ClickQiaoTouAn", "03_QiaoTouAn" },
            { "ClickBaXianZhuo", "04_BaXianZhuo" }, { "ClickYuanJIaoGui", "05_YuanJiaoGui" }, { "ClickDingXiangGui", "06_DingXiangGui" },
            { "ClickJiaZiChuang", "07_JiaZiChuang" },
        };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            // Reloaded each round because every button leaves the menu.
            Play.Scene("0_MainScene");
            Play.Do("button " + buttons[i, 0]);
            Assert.Equal(buttons[i, 1], Play.ActiveScene);
        }
    }

    [Theory]
    [InlineData("0_MainScene", "传统家具")]
    [InlineData("04_BaXianZhuo", "八仙桌")]
    public void FurniturePanelsShowTheirScenesTexts(string scene, string furniture)
    {
        Play.Scene(scene);
        Assert.False(Play.Shown("PanelXiTongJieShao") || Play.Shown("PanelHelp"));
        // Help is opened first, so the checks below show that opening the intro panel hides it.
        Play.Do("button ClickBtn_Help", "button ClickBtn_XTJS");
        Assert.True(Play.Shown("PanelXiTongJieShao"));
        Assert.False(Play.Shown("PanelHelp"));
        // The same intro text is checked in both scenes, with only the furniture name changing.
        Assert.Equal("通过三维交互的形式，充分展现" + furniture + "的结构特性以及拆装顺序.......", Play.Text("TextXTJS"));
        Play.Do("button ClickBtn_XTJS_SYBZ");
        Assert.StartsWith("用鼠标点击红色闪光处，进行逐步拆除", Play.Text("TextXTJS"));

        Play.Do("button ClickBtn_Help");
        Assert.False(Play.Shown("PanelXiTongJieShao"));
        Assert.True(Play.Shown("PanelHelp"));
        Assert.StartsWith("按下鼠标右键", Play.Text("TextHelp"));
        Play.Do("button ClickBtn_Help_Version");
        Assert.Equal(furniture + "结构虚拟仿真实验Version1.0.......", Play.Text("TextHelp"));
        Play.Do("button ClickBtnClose");
        Assert.False(Play.Shown("PanelXiTongJieShao") || Play.Shown("PanelHelp"));

        // Back leaves a furniture scene for the menu, and quits from the menu itself.
        Play.Do("button ClickBtn_Back");
        // Play.Scene cleared the quit flag, so only Back pressed from the menu itself can set it,
        // and the menu then stays the active scene.
        Assert.Equal(scene == "0_MainScene", Application.quitRequested);
        Assert.Equal("0_MainScene", Play.ActiveScene);
        // Back may have left the scene, so it is loaded again before the test button is pressed.
        Play.Scene(scene);
        Play.Do("button XiTiCeShi");
        Assert.Equal("CeShi", Play.ActiveScene);
    }

    [Fact]
    public void JointAppPanelsTextsAndScenes()
    {
        Play.Scene("Main");
        Play.Do("button HitOpenXTJS");
        Assert.True(Play.Shown("PanelXiTongJieShao"));
        Assert.False(Play.Shown("PanelHelp"));
        Play.Do("button Hit02YiYi");
        Assert.Equal("通过对榫卯的拆装学习.......", Play.Text("TextXTJS"));
        Play.Do("button Hit01MuDi");
        Assert.StartsWith("通过三维交互的形式，充分展现榫卯", Play.Text("TextXTJS"));
        Play.Do("button Hit03BuZhou");
        Assert.StartsWith("用鼠标点击红色闪光处", Play.Text("TextXTJS"));
        Play.Do("button HitOpenHelp");
        Assert.False(Play.Shown("PanelXiTongJieShao"));
        Assert.True(Play.Shown("PanelHelp"));
        Play.Do("button Hit04Help");
        Assert.StartsWith("按下鼠标左键", Play.Text("TextHelp"));
        Play.Do("button Hit05Version");
        Assert.Equal("榫卯结构虚拟仿真实验Version1.0.......", Play.Text("TextHelp"));
        Play.Do("button HitHelp");
        Assert.False(Play.Shown("PanelHelp"));
        Play.Do("button HitOpenXTJS", "button HitXTJS");
        Assert.False(Play.Shown("PanelXiTongJieShao"));

        // Paired by position with the scenes below; pressing Hit00BackMain after each one means
        // every button is pressed from Main.
        string[] buttons = "S01ChaJia S02ChaJia S03ChaJia S04ChaJia S05CuanBian S06CuanBian S07CuanBian S08CuanBian S09CuanBian S10CuanBian".Split(' ');
        string[] scenes = "S01_BaoJianSun S02_ZhongJiao S03_TZi S04_JiaTou S05_CuanBian S06_YanDaiWo S07_MenTou S08_ZouMaQiao S09_QiDing S10_ChaJian".Split(' ');
        for (int i = 0; i < buttons.Length; i++)
        {
            Play.Do("button " + buttons[i]);
            Assert.Equal(scenes[i], Play.ActiveScene);
            Play.Do("button Hit00BackMain");
            Assert.Equal("Main", Play.ActiveScene);
        }
        Play.Do("button Hit01Exit");
        // The flag was cleared when Main was loaded, so only Hit01Exit can have set it.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void WrongCommandsAnswerOneLineAndTheProgramGoesOn()
    {
        Play.Scene("0_MainScene");
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Output is captured so its lines can be counted; the finally block puts the console back
        // even when an assert fails.
        Console.SetOut(output);
        try
        {
            // Each of the five fails in a different way: an unknown verb, a wait that is not a
            // number, an unknown part, an unknown button and an unknown scene.
            Assert.True(Program.Run("jump"));
            Assert.True(Program.Run("wait soon"));
            Assert.True(Program.Run("click NoSuchPart"));
            Assert.True(Program.Run("button NoSuchButton"));
            Assert.True(Program.Run("scene NoSuchScene"));
        }
        finally
        {
            Console.SetOut(console);
        }
        // Expects one non-empty line per bad command; RemoveEmptyEntries drops the empty piece
        // after the final newline.
        Assert.Equal(5, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
        // The failed scene command leaves the menu as the active scene.
        Assert.Equal("0_MainScene", Play.ActiveScene);
    }
}
