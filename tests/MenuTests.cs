/*
 * Tests the pause menu, the pages under it and the screens between levels. Open loads a scene with
 * saved settings and draws one frame, leaving any menu open. Engine.drawn holds what the GUI drew
 * as "button …", "label …" or "row" strings, and Play.Click sets the clicked text and runs two
 * frames. Tests then check time scale, audio, saved PlayerPrefs, the loaded level and console
 * output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static void Open(string scene, params (string key, object value)[] saved)
    {
        Play.Load(scene, saved);
        Engine.Frame();
    }

    /// <summary>
    /// Needs an exact match, including the "button " or "label " prefix.
    /// </summary>
    static bool Drew(string item)
    {
        return Engine.drawn.Contains(item);
    }

    [Fact]
    public void MenuStartsPausedAndEscapeAndTheButtonsPauseAndResume()
    {
        Open("Level1");
        AudioSource music = GameObject.Find("/Main Camera/Muzika").audio;
        // A level opens paused: time stopped, plane sound off and music at 0.2, which drops to
        // 0.08 while flying.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Plane.audio.isPlaying);
        Assert.Equal(0.2f, music.volume);
        Assert.True(Drew("button Close menu (return to game)"));
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Plane.audio.isPlaying);
        Assert.Equal(0.08f, music.volume);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        // Main MENU while the menu is open goes to the main page, and from there the close button
        // resumes the game.
        Play.Click("Main MENU");
        Play.Click("Close menu (return to game)");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Drew("button Manual?"));
        Play.Click("Main MENU");
        Assert.Equal(0, Time.timeScale);
        // Escape on the main page closes the menu even after Main MENU was clicked there.
        Play.Click("Main MENU");
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ManualShowsTheHelpAndEscapeOrBackReturnToTheMainPage()
    {
        Open("Level1");
        Play.Click("Manual?");
        // Single fails unless the manual page draws exactly one label.
        Assert.StartsWith("label Use up and down arrow keys to steer.", Engine.drawn.Single(d => d.StartsWith("label")));
        Play.Click("Back");
        Assert.True(Drew("button Manual?"));
        Play.Click("Options (graphics and controls)");
        Engine.Press(KeyCode.Escape);
        // Escape from a sub-page returns to the main page and leaves the game paused.
        Engine.Run(0.04f);
        Assert.True(Drew("button Manual?"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OptionsSaveControlsChangeQualityAndSaveSensitivity()
    {
        Open("Level1");
        Play.Click("Options (graphics and controls)");
        Assert.True(Drew("label <color=silver>Selected:</color> NORMAL controls"));
        Play.Click("INVERTED (real plane)");
        Play.Click("Looping in both directions");
        Assert.Equal(1, PlayerPrefs.GetInt("invertedControls"));
        Assert.Equal(1, PlayerPrefs.GetInt("bothLoops"));
        Assert.True(Drew("label <color=silver>Selected:</color> INVERTED controls"));
        Assert.True(Drew("label <color=silver>Selected:</color> Second touch position defines loop direction"));

        Play.Click("Graphics");
        // Reading names[quality - 1] assumes the current level is above the lowest one.
        int quality = QualitySettings.GetQualityLevel();
        Assert.True(Drew("label " + QualitySettings.names[quality]));
        Play.Click("FASTER (old devices)");
        Assert.True(Drew("label " + QualitySettings.names[quality - 1]));
        Play.Click("NICER (newer machines)");
        Assert.Equal(quality, QualitySettings.GetQualityLevel());

        Play.Click("Sensitivity");
        Play.Click("Fast");
        Assert.Equal(0.001f, PlayerPrefs.GetFloat("sensitivity"));
        Assert.True(Drew("label Airplane rotation speed (current: Fast)"));
    }

    [Fact]
    public void LevelsPageListsTwelveInRowsOfThreeAndOpensOnlyTimedCurrentOrBest()
    {
        Open("Level1", ("bestLevel", 3), ("score5", 42.5f));
        Play.Click("LEVELS and level times");
        // Keeps only the entries between the "Levels" label and the Back button.
        string[] page = Engine.drawn.SkipWhile(d => d != "label Levels").Skip(1).TakeWhile(d => d != "button Back").ToArray();
        // Encodes each row marker as "|" and each button as "b", so twelve levels in rows of three
        // give "|bbb|bbb|bbb|bbb|".
        string rows = string.Concat(page.Select(d => d == "row" ? "|" : "b"));
        Assert.Equal("|bbb|bbb|bbb|bbb|", rows);
        // Index 6 is level 5: entries 0 and 4 are row markers, entries 1–3 are levels 1–3 and
        // entry 5 is level 4.
        Assert.Equal("button Level 5: <b>42.5</b> sec", page[6]);
        // Level 7 has no time and is above best level 3, so clicking it loads nothing.
        Play.Click("Level 7: <b>0</b> sec");
        Assert.Equal("Level1", Application.loadedLevelName);
        Play.Click("Level 5: <b>42.5</b> sec");
        Assert.Equal("Level5", Application.loadedLevelName);
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Play.Click("LEVELS and level times");
        // Level 3 opens with no time because it equals the saved best level.
        Play.Click("Level 3: <b>0</b> sec");
        Assert.Equal("Level3", Application.loadedLevelName);
    }

    [Fact]
    public void ResetDeletesAllSavedSettingsAndLoadsLevelOne()
    {
        Open("Level5", ("bestLevel", 7), ("invertedControls", 1), ("score2", 9f), ("sensitivity", 0.001f));
        Play.Click("RESET settings");
        Play.Click("Click to reset ALL settings to default!");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.False(PlayerPrefs.HasKey("score2") || PlayerPrefs.HasKey("bestLevel") || PlayerPrefs.HasKey("invertedControls") || PlayerPrefs.HasKey("sensitivity"));
    }

    [Fact]
    public void BetweenLevelsNamesTheSavedLevelAndAnalyticsLogsTheScreens()
    {
        // Console output is captured to read the analytics lines, and finally restores it even
        // when an assert fails.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Open("1-2", ("Level", 5), ("bestLevel", 9));
            // The heading and hint come from the saved next level 5.
            Assert.Equal("Next level 5: Long ride", Play.Get<GUIText>("Heading").text);
            Assert.Equal("Gates without numbers, be careful", Play.Get<GUIText>("Hint").text);
            Open("Level3");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Menu, next level: 5", log.ToString());
        Assert.Contains("Level: 3", log.ToString());
    }

    [Fact]
    public void ScoreBoardShowsTheBestTimesInLevelOrder()
    {
        Open("scoreBoard", ("score1", 12.5f), ("score10", 3f));
        Assert.Equal("12.5", Play.Get<GUIText>("Score01").text);
        // A level with no saved time shows "0", and names use two-digit numbers.
        Assert.Equal("0", Play.Get<GUIText>("Score02").text);
        Assert.Equal("3", Play.Get<GUIText>("Score10").text);
    }

    [Fact]
    public void BackToGameAndReloadLastLevelLoadTheSavedLevelOrLevelOne()
    {
        Open("1-2", ("Level", 4));
        GameObject.Find("Menu").SendMessage("BackToGame");
        Engine.Frame();
        Assert.Equal("Level4", Application.loadedLevelName);
        // Without a saved level, reloading falls back to Level1.
        Open("1-2");
        GameObject.Find("Menu").SendMessage("ReloadLastLevel");
        Engine.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void SystemPanelListsTheDeviceAndTheAudioSliderSetsTheVolume()
    {
        Open("MainMenu");
        pauseMenu1 menu = Play.Get<pauseMenu1>("Menu");
        // Clearing first makes indices 0 and 1 hold only what ShowSystem draws.
        Engine.drawn.Clear();
        menu.ShowSystem();
        Assert.Equal("label Graphics: " + SystemInfo.graphicsDeviceName + " 0MB\n" + SystemInfo.graphicsDeviceVersion + "\n" + SystemInfo.graphicsDeviceVendor, Engine.drawn[0]);
        Assert.Equal("label Shadows: Not Available", Engine.drawn[1]);
        // The value set here is what the slider returns, and ShowAudio writes it to the listener
        // volume.
        Engine.slider = 0.3f;
        menu.ShowAudio();
        Assert.Equal(0.3f, AudioListener.volume);
    }
}
