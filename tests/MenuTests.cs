/*
 * Drives the main and battle-mode menus through Send and frame steps, and reads the scene name,
 * error list and quit flag from Host. The tests cover a load behind a progress bar, an immediate
 * load when no load screen is set, an unknown scene name, and quitting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuLoadsTheChosenModeBehindTheProgressBar()
    {
        Load("MainMenu");
        Slider slider = Get<Slider>("MainMenu/LoadSlider");
        Send("MainMenu", "GameMode", "BattleModeMenu");
        Assert.True(Find("MainMenu/LoadScreen").activeSelf);
        var values = new List<float>();
        // Samples the slider once per frame until the scene changes, with a cap of 30 frames so a
        // stalled load ends the loop.
        while (Host.SceneName == "MainMenu" && Host.Frame < 30)
        {
            Run(1);
            values.Add(slider.value);
        }
        Assert.Equal("BattleModeMenu", Host.SceneName);
        Assert.Equal(1f, values[^1]);
        // The progress must never go backwards, must end at 1 and must show at least one value
        // strictly between 0 and 1.
        for (int i = 1; i < values.Count; i++) Assert.True(values[i] >= values[i - 1]);
        Assert.Contains(values, v => v > 0 && v < 1);
    }

    [Fact]
    public void WithoutALoadScreenTheSceneLoadsAtOnce()
    {
        Load("MainMenu");
        // With no load screen set, one frame is enough for the switch.
        Get<MainMenu>("MainMenu").LoadScreen = null;
        Send("MainMenu", "GameMode", "BattleModeMenu");
        Run(1);
        Assert.Equal("BattleModeMenu", Host.SceneName);
    }

    [Fact]
    public void AnUnknownSceneLogsAnErrorAndTheMenuStays()
    {
        Load("MainMenu");
        Send("MainMenu", "GameMode", "NoSuchScene");
        Run(10);
        Assert.Equal("MainMenu", Host.SceneName);
        // The unknown name is expected to appear in a logged error while the menu scene stays
        // loaded.
        Assert.Contains(Host.Errors, e => e.Contains("NoSuchScene"));
    }

    [Fact]
    public void ExitGameAsksTheHostToQuit()
    {
        Load("MainMenu");
        Send("MainMenu", "ExitGame");
        // Quitting is checked right after the call, with no frame run.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void BattleModeMenuLoadsTheBattle()
    {
        Load("BattleModeMenu");
        Send("BattleModeMenu", "GameMode", "OneOnOneDeathBattle");
        Run(10);
        Assert.Equal("OneOnOneDeathBattle", Host.SceneName);
    }
}
