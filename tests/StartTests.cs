using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The start: boot, the timed front-end screens, the menu, a story level.</summary>
public class StartTests : HostTest
{
    static void TapButton(string a_label)
    {
        string line = Host.Log.FindLast(l => l.Contains("button '" + a_label + "' at"));
        Match m = Regex.Match(line, @"at (\d+) (\d+)$");
        Program.Command("tap " + m.Groups[1].Value + " " + m.Groups[2].Value);
    }

    [Fact]
    public void BootWalksTheScreensToTheMenuAndAStoryTapLoadsItsLevel()
    {
        Program.Boot();
        Program.Command("wait 20");
        Assert.Equal("4_MainMenu_v6", Application.loadedLevelName);
        Assert.IsType<MainMenuScreen6>(GameManager.levelManager);

        TapButton("Story");
        Program.Command("wait 2");
        TapButton("Level 1");
        Program.Command("wait 8");
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Assert.IsType<LevelManager_6_1>(GameManager.levelManager);
        Assert.Contains("Starting from sequence : 1", Host.Log);
        Assert.True(File.Exists(Path.Combine(DataPath, "Don2AutoSaveFile.save")));
        Assert.Equal(1, GameManager.saveManager.unlockedLevel);
        Assert.Equal("Shooting_v39", GameManager.saveManager.GetGameSaveData().m_levelName);
    }
}
