/*
 * Checks how the computer-driven enemy steers itself through the axes and buttons it sets on its
 * InputManagerCharacter: it chases a visible enemy, presses skills in range, walks to the map
 * target when no enemy is seen, drops or jumps to targets on other levels, and holds O1 to regain
 * mana.
 */
using UnityEngine;
using Xunit;

public class ComputerTests : BattlePlay
{
    static string Enemy => Fighter(1);

    [Fact]
    public void TheComputerSeesAnEnemyWalksToItPressesSkillsInRangeAndLetsGoWhenItLeaves()
    {
        StartBattle();
        Control enemy = Get<Control>(Enemy);
        InputManagerCharacter input = Get<InputManagerCharacter>(Enemy);
        Assert.Same(Find(Fighter(0) + "/Position").transform, enemy.targetCharacter);
        Assert.Equal(-1, input.Horizontal);
        Run(10);
        Assert.True(enemy.transform.position.x < 6);

        Place(Fighter(0), enemy.transform.position.x - 2, 0);
        // The loop waits up to 30 frames for K1, so the exact frame of the press is not fixed.
        for (int i = 0; i < 30 && input.K1 == 0; i++) Run(1);
        Assert.Equal(1, input.K1);
        // Moved to -28, the player is out of sight: within one frame K1 is released and the target
        // cleared.
        Place(Fighter(0), -28, 0);
        Run(1);
        Assert.Equal(0, input.K1);
        Assert.Null(enemy.targetCharacter);
    }

    [Fact]
    public void WithNoEnemyInSightTheComputerWalksToTheMapTarget()
    {
        StartBattle();
        Place(Fighter(0), 25, 0);
        Place(Enemy, -12, 0);
        Run(2);
        Assert.Null(Get<Control>(Enemy).targetCharacter);
        Assert.Equal(1, Get<InputManagerCharacter>(Enemy).Horizontal);
        Place(Enemy, -4, 0);
        Run(1);
        // At -4 the enemy stands at the map target, so Horizontal falls to 0.
        Assert.Equal(0, Get<InputManagerCharacter>(Enemy).Horizontal);
    }

    [Fact]
    public void CloseToItsTargetTheComputerStepsInAndKeepsItsLastDirection()
    {
        StartBattle();
        InputManagerCharacter input = Get<InputManagerCharacter>(Enemy);
        Place(Enemy, 0, 0);
        Place(Fighter(0), 1.5f, 0);
        Run(1);
        Assert.Equal(1, input.Horizontal);
        Place(Enemy, 0, 0);
        // Half a unit behind it, the enemy is too close to turn and keeps Horizontal 1 from the
        // step before.
        Place(Fighter(0), -0.5f, 0);
        Run(1);
        Assert.Equal(1, input.Horizontal);
    }

    [Fact]
    public void LinedUpWithItsTargetTheComputerDropsToItBelowAndJumpsToItAbove()
    {
        StartBattle();
        InputManagerCharacter input = Get<InputManagerCharacter>(Enemy);
        Place(Enemy, 0, 0);
        Place(Fighter(0), 0, -5.25f);
        Run(1);
        // With the target 5.25 below, it presses down with jump to drop through; with it 5.25
        // above, jump alone.
        Assert.Equal((-1, 1), (input.Vertical, input.Jump));
        Place(Enemy, 0, 0);
        Place(Fighter(0), 0, 5.25f);
        Run(1);
        Assert.Same(Find(Fighter(0) + "/Position").transform, Get<Control>(Enemy).targetCharacter);
        Assert.Equal((0, 1), (input.Vertical, input.Jump));
    }

    [Fact]
    public void LowManaMakesTheComputerHoldO1ForLongerTheLessItHas()
    {
        StartBattle();
        CharacterStatistic stats = Get<CharacterStatistic>(Enemy);
        InputManagerCharacter input = Get<InputManagerCharacter>(Enemy);
        Place(Fighter(0), 25, 0);
        stats.Mp = stats.MpSum * 0.9f;
        Run(60);
        Assert.Equal(0, input.O1);

        stats.Mp = stats.MpSum * 0.5f;
        for (int i = 0; i < 30 && input.O1 == 0; i++) Run(1);
        Assert.Equal(1, input.O1);
        stats.Mp = stats.MpSum;
        // Refilling after half mana started the hold does not end it early: O1 stays down for 5 *
        // 60 - 2 more frames and is up two frames later, about five seconds in all.
        Run(5 * 60 - 2);
        Assert.Equal(1, input.O1);
        Run(2);
        Assert.Equal(0, input.O1);
    }
}
