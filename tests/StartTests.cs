using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The start: boot, the timed front-end screens, the menu, a story level.</summary>
public class StartTests : HostTest, IDisposable
{
    void IDisposable.Dispose()
    {
        HypeSoundManager.SFX_VOLUME = HypeSoundManager.BG_VOLUME = 1f;
        Dispose();
    }

    /// <summary>The screen point the start logged for a button or knob (the last such line).</summary>
    static string Point(string a_what)
    {
        Match m = Regex.Match(Host.Log.FindLast(l => l.Contains(a_what + " at")), @"at (\d+) (\d+)$");
        return m.Groups[1].Value + " " + m.Groups[2].Value;
    }

    static void DragKnob(string a_tag, float a_part)
    {
        string[] from = Point("'" + a_tag + "' volume 1").Split(' '), to = Point("'" + a_tag + "' volume 0").Split(' ');
        int x = (int)(int.Parse(from[0]) + a_part * (int.Parse(to[0]) - int.Parse(from[0])));
        Program.Command("drag " + from[0] + " " + from[1] + " " + x + " " + from[1]);
    }

    /// <summary>Taps the button with a_label (on a_page when labels repeat) and waits for the page to turn.</summary>
    static void TapButton(string a_label, string a_page = "")
    {
        Program.Command("tap " + Point(a_page + "button '" + a_label + "'"));
        Program.Command("wait 1.2");
    }

    [Fact]
    public void BootWalksTheScreensToTheMenuAndAStoryTapLoadsItsLevel()
    {
        Program.Boot();
        Program.Command("wait 20");
        Assert.Equal("4_MainMenu_v6", Application.loadedLevelName);
        Assert.IsType<MainMenuScreen6>(GameManager.levelManager);

        TapButton("Story");
        TapButton("Level 1");
        Program.Command("wait 8");
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Assert.IsType<LevelManager_6_1>(GameManager.levelManager);
        Assert.Contains("Starting from sequence : 1", Host.Log);
        Assert.True(File.Exists(Path.Combine(DataPath, "Don2AutoSaveFile.save")));
        Assert.Equal(1, GameManager.saveManager.unlockedLevel);
        Assert.Equal("Shooting_v39", GameManager.saveManager.GetGameSaveData().m_levelName);

        // With the save present, the next run's menu buttons still answer at their logged points.
        Host.Reset();
        Program.Boot();
        Program.Command("wait 20");
        TapButton("Options");
        Program.Command("wait 2");
        Assert.Equal(0.0, Math.Round(((MainMenuOptionsPage)UnityEngine.Object.FindObjectOfType(typeof(MainMenuOptionsPage))).transform.eulerAngles.y));
    }

    [Fact]
    public void OptionsOpenTheSoundPageWhoseKnobsSetTheVolumesBackSavesThemAndQuitAsksFirst()
    {
        Program.Boot();
        Program.Command("wait 20");
        AudioSource music = ((MainMenuScreen6)GameManager.levelManager).mainMenuSound;
        TapButton("Options");
        TapButton("Sound");
        // Each knob starts at volume 1: a drag halfway toward 0 (effects), three quarters (music).
        DragKnob("soundsfx", 0.5f);
        DragKnob("soundbg", 0.75f);
        Assert.Equal(0.5f, HypeSoundManager.SFX_VOLUME, 0.01f);
        Assert.Equal(0.25f, HypeSoundManager.BG_VOLUME, 0.01f);
        Assert.Equal(HypeSoundManager.BG_VOLUME, music.volume);

        TapButton("Back", "MenuPages page 3: ");
        TapButton("Back", "MenuPages page 2: ");
        TapButton("Quit");
        TapButton("No");
        Assert.False(Host.QuitRequested);
        TapButton("Quit");
        TapButton("Yes");
        Assert.True(Host.QuitRequested);

        // The next run reads the volumes that leaving the sound page saved.
        Host.Reset();
        HypeSoundManager.SFX_VOLUME = HypeSoundManager.BG_VOLUME = 1f;
        Program.Boot();
        Program.Command("wait 1");
        Assert.Equal(0.5f, HypeSoundManager.SFX_VOLUME, 0.01f);
        Assert.Equal(0.25f, HypeSoundManager.BG_VOLUME, 0.01f);
    }
}
