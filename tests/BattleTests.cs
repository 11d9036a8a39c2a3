/*
 * Checks the battle stage end to end: each test loads the OneOnOneDeathBattle scene or starts a
 * ready battle, steps it frame by frame with Run, calls scene methods by name with Send, and
 * asserts on the scene objects, Time.timeScale and the Host records. Together they cover pausing
 * and scene changes, the cooldown and mana switches, placing maps and fighters, team limits, the
 * camera, and scoring up to the end of a match.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : BattlePlay
{
    [Fact]
    public void TheStageStartsPausedResumesAndPausesAgainThenGoesBackToTheMainMenu()
    {
        Load("OneOnOneDeathBattle");
        Run(1);
        // A freshly loaded stage is paused: time stands at 0 and both the stage UI and the game
        // controller report it, so nothing moves until Resume.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<UIGameStart>("Stage").GameIsPaused);
        Assert.True(Get<GameControl>("GameController").GameIsPaused);

        Send("Stage", "Resume");
        Run(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<GameControl>("GameController").GameIsPaused);

        // Cancel stays held in Host.Buttons over two frames, after which the pause panel shows and
        // time is back at 0.
        Host.Buttons.Add("Cancel");
        Run(2);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("UI/PausePanel").activeSelf);
        Assert.True(Get<UIGameStart>("Stage").GameIsPaused);

        Host.Buttons.Remove("Cancel");
        Send("Stage", "BackToMainMenu");
        Run(1);
        // Leaving for the main menu also puts Time.timeScale back to 1; the scale is global, so
        // the menu would otherwise start frozen at the paused value.
        Assert.Equal("MainMenu", Host.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DoPauseShowsThePanelAndChangeSceneLoadsBehindTheBar()
    {
        Load("OneOnOneDeathBattle");
        Send("Stage", "Resume");
        Send("PauseUI", "DoPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("UI/PausePanel").activeSelf);

        // The bar is fetched before ChangeScene and read afterwards through this reference; ten
        // frames later BattleModeMenu is loaded and the bar stands full at 1.
        Slider bar = Get<Slider>("UI/LoadSlider");
        Send("Stage", "ChangeScene", "BattleModeMenu");
        Assert.True(Find("UI/LoadScreen").activeSelf);
        Run(10);
        Assert.Equal("BattleModeMenu", Host.SceneName);
        Assert.Equal(1f, bar.value);
    }

    [Fact]
    public void CooldownAndManaRulesCanBeSwitchedOff()
    {
        StartBattle();
        Control you = Get<Control>(Fighter(0));
        CharacterStatistic stats = Get<CharacterStatistic>(Fighter(0));
        Assert.True(Get<GameControl>("GameController").CDOn);
        Assert.True(Get<GameControl>("GameController").MpOn);
        Send(Fighter(0), "K1NumSubstract", 1);
        Send(Fighter(0), "CostMp", 30);
        Assert.Equal(you.K1NumSum - 1, you.K1Num);
        Assert.Equal(stats.MpSum - 30, stats.Mp);

        // With both rules off, a second spend leaves the values where the first left them: if
        // K1NumSum is 3 the charge stays at 2, and mana stays at MpSum - 30 rather than MpSum -
        // 60.
        Send("GameController", "CDCtrl", false);
        Send("GameController", "MpCtrl", false);
        Send(Fighter(0), "K1NumSubstract", 1);
        Send(Fighter(0), "CostMp", 30);
        Assert.Equal(you.K1NumSum - 1, you.K1Num);
        Assert.Equal(stats.MpSum - 30, stats.Mp);
    }

    [Fact]
    public void AMapIsAddedOnceSetsTheCameraLimitsRollsRainAndPausesItsMusic()
    {
        Load("OneOnOneDeathBattle");
        SelectDefinitionMap selector = Get<SelectDefinitionMap>(Selector);
        // A rain chance of 100 on the prefab makes the weather roll certain, so the rain objects
        // are on and the sun is off in every run.
        selector.Map[0].GetComponent<MapControl>().RainPossability = 100;
        Send(Selector, "AddMap", 0);
        // The repeated AddMap is ignored: the selector still holds a single map, and it is the one
        // GameControl records.
        Send(Selector, "AddMap", 0);
        Run(1);
        GameObject map = Get<GameControl>("GameController").Map;
        Assert.Same(selector.MapInScence[0], map);
        Assert.Single(ChildrenOf(Selector));
        Assert.Equal(new Vector2(-30, -5), Get<CameraFollow>("GameController/CameraFollow").minPosition);
        Assert.Equal(new Vector2(30, 25), Get<CameraFollow>("GameController/CameraFollow").maxPosition);
        Assert.False(map.transform.Find("Light/sun").gameObject.activeSelf);
        Assert.True(map.transform.Find("Light/rain").gameObject.activeSelf);
        Assert.True(map.transform.Find("rain").gameObject.activeSelf);

        AudioSource music = map.transform.Find("BGM").GetComponent<AudioSource>();
        // The map's music stays silent while the stage is paused, starts after Resume and stops
        // again on DoPause.
        Assert.False(music.isPlaying);
        Send("Stage", "Resume");
        Run(2);
        Assert.True(music.isPlaying);
        Send("PauseUI", "DoPause");
        Run(2);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void AFighterSpawnsOnItsTeamsPointWithItsPortraitAndTheCamera()
    {
        Load("OneOnOneDeathBattle");
        Send(Selector, "AddMap", 0);
        // Team and play mode arrive as strings and are stored as numbers; team 3 puts the fighter
        // at its point (-12, 0, 0), fills the first team 3 portrait slot and makes its Position
        // child the camera's target.
        Send(Characters, "ChangeTeam", "3");
        Send(Characters, "ChangePlayMode", "2");
        Send(Characters, "AddCharacter", 2);
        Control fighter = Get<Control>(Fighter(2));
        Assert.Equal(3, fighter.team);
        Assert.Equal(2, fighter.PlayMode);
        Assert.Equal(new Vector3(-12, 0, 0), fighter.transform.position);
        GameObject portrait = Find("UI/Portraits/Team3_0/Image");
        Assert.True(portrait.activeSelf);
        Assert.Equal("Fighter2Portrait", portrait.GetComponent<Image>().sprite.name);
        Assert.Same(fighter.transform.Find("Position"), Get<CameraFollow>("GameController/CameraFollow").target);
    }

    [Fact]
    public void TeamsTakeTwoFightersAndTheBattleSixAFullTeamTakesNoMoreAndABadTeamIsIgnored()
    {
        Load("OneOnOneDeathBattle");
        Send(Selector, "AddMap", 0);
        SelectDefinitionForCharacters select = Get<SelectDefinitionForCharacters>(Characters);
        Send(Characters, "ChangeTeam", "9");
        // Team 9 is out of range, so the selected team stays at 0.
        Assert.Equal(0, select.team);
        Send(Characters, "ChangeTeam", "2");
        for (int i = 0; i < 3; i++) Send(Characters, "AddCharacter", 0);
        // The three adds went to team 2, so team 1 is still empty here.
        Assert.Null(select.CharacterInScenceTeam1[0]);
        foreach (string team in new[] { "1", "2", "3", "4" })
        {
            Send(Characters, "ChangeTeam", team);
            for (int i = 0; i < 3; i++) Send(Characters, "AddCharacter", 0);
        }
        // Trace: team 2 took two of its three adds, team 1 takes two more, team 2 refuses again as
        // full, team 3 brings the battle to six, and team 4 gets none.
        Assert.Equal(6, ChildrenOf(Characters).Count);
        Assert.NotNull(select.CharacterInScenceTeam3[1]);
        Assert.Null(select.CharacterInScenceTeam4[0]);
    }

    [Fact]
    public void TheCameraFollowsThePlayerInsideTheMapAndTheSoundsFollowTheCamerasTarget()
    {
        StartBattle();
        Run(1);
        Assert.Equal(new Vector3(-6, 1.5f, 0), Find("GameController/CameraFollow").transform.position);
        // At -29 the camera stops 8 units inside the map's left limit of -30, at -22, while the
        // SoundManager follows the fighter all the way to -29.
        Place(Fighter(0), -29, 0);
        Run(2);
        Assert.Equal(new Vector3(-30 + 8, 1.5f, 0), Find("GameController/CameraFollow").transform.position);
        Assert.Equal(new Vector3(-29, 1.5f, 0), Find("GameController/SoundManager").transform.position);
    }

    [Fact]
    public void OneOnOneSwitchesToTheEnemyPickScoresKillsAndEndsAtFour()
    {
        Load("OneOnOneDeathBattle");
        Send(Selector, "AddMap", 0);
        Run(1);
        Assert.Empty(Host.Errors);
        // Placing the first fighter moves the pick on to the enemy: team 2, play mode 3 and the
        // SelectEnemy panel in place of SelectYourCharacter.
        Send(Characters, "AddCharacter", 0);
        Run(1);
        SelectDefinitionForCharacters select = Get<SelectDefinitionForCharacters>(Characters);
        Assert.Equal(2, select.team);
        Assert.Equal(3, select.PlayMode);
        Assert.True(Find("UI/SelectEnemy").activeSelf);
        Assert.False(Find("UI/SelectYourCharacter").activeSelf);
        Send(Characters, "AddCharacter", 1);
        Send("Stage", "Resume");
        Run(1);

        Get<CharacterStatistic>(Fighter(0)).KillNum = 3;
        Get<CharacterStatistic>(Fighter(1)).KillNum = 2;
        Run(1);
        Assert.Equal("3", Get<Text>("UI/Score/t1/Text").text);
        Assert.Equal("2", Get<Text>("UI/Score/t2/Text").text);
        Assert.False(Find("UI/GameEnd").activeSelf);

        // Three kills leave the match running; a team reaching four ends it, shows team 2 as the
        // winner and stops time.
        Get<CharacterStatistic>(Fighter(1)).KillNum = 4;
        Run(1);
        Assert.True(Find("UI/GameEnd").activeSelf);
        Assert.Equal("2", Get<Text>("UI/GameEnd/WinTeam").text);
        Assert.Equal(0f, Time.timeScale);
    }
}
