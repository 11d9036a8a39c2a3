/*
 * Exercises the fighters' special moves: the shadow clone spawned from the first fighter's smoke,
 * the second fighter's teleport marks, and the third fighter's fire gauge with its lightning. Most
 * tests set up an enemy with PlayMode 0 so the computer does not move it. They then drive moves by
 * sending method names, placing objects directly and stepping frames. The tests read results from
 * component fields, the Attacker1 slots and animator states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialTests : BattlePlay
{
    /// <summary>
    /// CheckAnimationIsPlaying reports a playing state by returning 1.
    /// </summary>
    static bool Playing(string path, string state) => Get<Control>(path).CheckAnimationIsPlaying(state) == 1;

    /// <summary>
    /// Fighter0 fires attacker 0, which is expected to leave a Smoke(Clone). The smoke's
    /// AddYfsAttacker then creates the ShadowClone(Clone) that this helper returns.
    /// </summary>
    static GameObject SpawnClone()
    {
        StartBattle(0, 1, quietEnemy: true);
        Send(Fighter(0), "AddAttacker", 0);
        Send("Smoke(Clone)", "AddYfsAttacker", 0);
        return Find("ShadowClone(Clone)");
    }

    [Fact]
    public void TheSmokeSpawnsACloneOfTheOwnersTeamThatChasesIsHurtAndVanishesOnTime()
    {
        GameObject clone = SpawnClone();
        Attacker attacker = clone.GetComponent<Attacker>();
        // The clone belongs to its owner: team 1, Fighter0 as parent, facing 1, at (-3, 0).
        Assert.Equal(1, attacker.team);
        Assert.Same(Find(Fighter(0)), attacker.ParentCharacter);
        Assert.Equal(1, attacker.Direction1);
        Assert.Equal(new Vector3(-3, 0, 0), clone.transform.position);
        Run(10);
        ControlNarutoYFS control = clone.GetComponent<ControlNarutoYFS>();
        Assert.Same(Find(Fighter(1) + "/Position").transform, control.targetCharacter);
        // After 80 more frames the clone should stop between 0 and 2 units short of the enemy,
        // with its horizontal input back at 0.
        Run(80);
        Assert.InRange(control.targetCharacter.position.x - clone.transform.position.x, 0, 2);
        Assert.Equal(0, clone.GetComponent<InputManagerNarutoYFS>().Horizontal);

        // The enemy turns to face the clone and is placed 1.5 units to its right with its hit box
        // on. The clone should lose 50 health and answer with K1.
        Get<Control>(Fighter(1)).Direction1 = -1;
        Run(1);
        Place(Fighter(1), clone.transform.position.x + 1.5f, 0);
        Find(Fighter(1) + "/AttackComponent/Hit").SetActive(true);
        Run(1);
        Assert.Equal(control.healthSum - 50, control.health);
        Assert.Equal(1, clone.GetComponent<InputManagerNarutoYFS>().K1);

        // StayTime is in seconds and is counted here as 60 frames each; once it runs out, the
        // clone should be in YFSDeath.
        Run((int)(control.StayTime * 60));
        Assert.Equal("YFSDeath", Host.StateOf(clone.GetComponent<Animator>()));
    }

    [Fact]
    public void WithNoEnemyInSightTheCloneWalksToTheMapTargetSlowsForAWhileAndDiesAtZeroHealth()
    {
        GameObject clone = SpawnClone();
        Run(1);
        // With the clone 50 units from the enemy, no target is chosen and the clone walks right
        // (Horizontal 1) toward the map target.
        clone.transform.position = new Vector3(-25, 1.5f, 0);
        Place(Fighter(1), 25, 0);
        Run(2);
        Assert.Null(clone.GetComponent<ControlNarutoYFS>().targetCharacter);
        Assert.Equal(1, clone.GetComponent<InputManagerNarutoYFS>().Horizontal);
        // Animator speed is set to 0 for one second and then restored to 1. Frame 59 still shows 0
        // and frame 60 shows 1.
        clone.GetComponent<ControlNarutoYFS>().ChangeAnimSpeedForSeconds(0, 1, 1);
        Run(59);
        Assert.Equal(0f, clone.GetComponent<Animator>().speed);
        Run(1);
        Assert.Equal(1f, clone.GetComponent<Animator>().speed);
        // Health at 0 should send the clone to YFSDeath on the next frame.
        clone.GetComponent<ControlNarutoYFS>().health = 0;
        Run(1);
        Assert.Equal("YFSDeath", Host.StateOf(clone.GetComponent<Animator>()));
    }

    [Fact]
    public void AFastFallingCloneLandsHardAndDropsToATargetBelowButJumpsToOneAbove()
    {
        GameObject clone = SpawnClone();
        ControlNarutoYFS control = clone.GetComponent<ControlNarutoYFS>();
        InputManagerNarutoYFS input = clone.GetComponent<InputManagerNarutoYFS>();
        Place(Fighter(1), 25, 0);
        Run(1);
        Send("ShadowClone(Clone)", "GotoAndPlay", "jumpfall");
        // Falling at 25 units per second is expected to turn the jump fall into the hard-landing
        // state jumpstop.
        clone.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -25);
        Run(1);
        Assert.Equal("jumpstop", Host.StateOf(clone.GetComponent<Animator>()));

        // A map target below makes the clone press down; a target above makes it jump with no down
        // input.
        control.targetMapPos.position = new Vector3(-3, -6, 0);
        Run(1);
        Assert.Equal(-1, input.Vertical);
        control.targetMapPos.position = new Vector3(-3, 8, 0);
        Run(1);
        Assert.Equal((0, 1), (input.Vertical, input.Jump));

        clone.transform.position = new Vector3(-3, 0, 0);
        clone.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Enemy targets follow the same rule: down for one 5.25 below, and a jump for one 5.25
        // above once it becomes targetCharacter.
        Place(Fighter(1), -3, -5.25f);
        Run(1);
        Assert.Equal(-1, input.Vertical);
        Place(Fighter(1), -3, 5.25f);
        Run(1);
        Assert.Same(Find(Fighter(1) + "/Position").transform, control.targetCharacter);
        Assert.Equal((0, 1), (input.Vertical, input.Jump));
    }

    [Fact]
    public void MarksAreHoppedToWithAStrikeAlongEachHop()
    {
        // Fighter1(Clone) is the player here and Fighter0 is the quiet enemy.
        StartBattle(1, 0, quietEnemy: true);
        string you = Fighter(1);
        Control control = Get<Control>(you);
        MinatoSpecial special = Get<MinatoSpecial>(you);

        Send(you, "L3AddKuWu");
        Send("L3KuWu(Clone)", "L3KuWuCome");
        Send(you, "GotoAndPlay", "L3");
        Place(Fighter(0), -4, 0);
        Run(2);
        Assert.True(special.L3SpecialAI.activeSelf);
        // The hop lands at (-4, 7.5) with the enemy at x -4, and clears L3KuWu. Returning to idle
        // then removes the mark and turns the AI off.
        Send(you, "L3KuWuShun");
        Assert.Equal(new Vector3(-4, 7.5f, 0), control.transform.position);
        Assert.Null(special.L3KuWu);
        Send(you, "GotoAndPlay", "idle");
        Run(1);
        Assert.Null(Find("L3KuWu(Clone)"));
        Assert.False(special.L3SpecialAI.activeSelf);

        Place(you, -6, 0);
        Send(you, "U1AddKuWu", 1);
        Send(you, "U1AddKuWu", 2);
        // U1 marks sit in Attacker1 slots 1 and 2, and the strike uses slot 5.
        control.Attacker1[1].transform.position = new Vector3(0, 1.5f, 0);
        control.Attacker1[2].transform.position = new Vector3(10, 11.5f, 0);
        Send("U1KuWu1(Clone)", "U1KuWuCome");
        Send("U1KuWu2(Clone)", "U1KuWuCome");
        Send(you, "U1KuWuShun", 1);
        Assert.Equal(new Vector3(0, 1.5f, 0), control.transform.position);
        Transform strike = control.Attacker1[5].transform;
        // The strike stays at the hop's start and is stretched to the hop. For (-6,0) to (0,1.5),
        // the distance is sqrt(36+2.25) ≈ 6.18, the scale is 6.18/33.75 ≈ 0.183, and the angle is
        // atan2(1.5, 6) ≈ 14.04°.
        Assert.Equal(new Vector3(-6, 0, 0), strike.position);
        Assert.Equal(Mathf.Sqrt(36 + 2.25f) / 33.75f, strike.Find("main").localScale.x, 4);
        Assert.Equal(Mathf.Atan2(1.5f, 6) * 180 / Mathf.PI, special.ToPointAngle, 3);
        Send(you, "U1KuWuShun", 2);
        Assert.Equal(new Vector3(10, 11.5f, 0), control.transform.position);
        // From (0,1.5) to (10,11.5), both offsets are 10, giving 45°. The AttackComponent scale is
        // sqrt(200)/34 ≈ 0.416.
        Assert.Equal(45f, special.ToPointAngle, 3);
        Assert.Equal(Mathf.Sqrt(200) / 34f, control.Attacker1[5].transform.Find("AttackComponent").localScale.x, 4);
    }

    [Fact]
    public void MarksFillTheFirstEmptySlotAMissingMarkEndsTheMoveAndHopsStayInsideTheMap()
    {
        StartBattle(1, 0, quietEnemy: true);
        string you = Fighter(1);
        Control control = Get<Control>(you);
        MinatoSpecial special = Get<MinatoSpecial>(you);
        for (int i = 0; i < 4; i++)
        {
            Send(you, "U2AddKuWu");
            Send($"U2KuWu{i + 1}(Clone)", "U2KuWuCome");
        }
        // Four U2 marks are expected in Attacker1 slots 10 to 13, in order.
        Assert.Equal(new[] { special.U2KuWu1, special.U2KuWu2, special.U2KuWu3, special.U2KuWu4 }, control.Attacker1.Skip(10).Take(4));
        Send(you, "U2AddKuWu");
        // A fifth request still leaves exactly one root named U2KuWu1(Clone).
        Assert.Single(Host.Roots, r => r.name == "U2KuWu1(Clone)");
        special.U2KuWu2.transform.position = new Vector3(8, 4, 0);
        Send(you, "U2KuWuShun", 1);
        Send(you, "U2KuWuShun", 2);
        Assert.Null(special.U2KuWu2);
        Assert.Equal(new Vector3(8, 4, 0), control.transform.position);
        // The second hop clears mark 2 and lands at (8, 4). The expected angle atan2(2.5, 12) ≈
        // 11.77° implies a start at (-4, 1.5).
        Assert.Equal(Mathf.Atan2(4 - 1.5f, 8 + 4) * 180 / Mathf.PI, special.ToPointAngle, 3);

        Send(you, "GotoAndPlay", "U1");
        Send(you, "U1KuWuShun", 1);
        // Hopping to a U1 mark that does not exist ends the move in idle.
        Assert.True(Playing(you, "idle"));

        Send(you, "L3AddKuWu");
        Send("L3KuWu(Clone)", "L3KuWuCome");
        special.L3KuWu.transform.position = new Vector3(40, 20, 0);
        Send(you, "L3KuWuShun");
        // A mark at (40, 20) is expected to clamp to (27, 22), three units inside the bounds of 30
        // and 25.
        Assert.Equal(new Vector3(30 - 3, 25 - 3, 0), control.transform.position);
    }

    [Fact]
    public void FireFillsTheGaugeAtAHundredItRainsWithOneLeiMingThatEndsBelowAHundred()
    {
        StartBattle(2, 1, quietEnemy: true);
        string you = Fighter(2);
        SasukeJfzSpecial special = Get<SasukeJfzSpecial>(you);
        Send(you, "AddFire", 0);
        // At 60 the gauge is too low for DoLeiMing. A second 60 gives 120, with no cap at 100.
        Send("Fireball(Clone)", "addFireToRain", 60);
        Send("Fireball(Clone)", "DoLeiMing");
        Assert.Null(special.LeiMing);
        Send("Fireball(Clone)", "addFireToRain", 60);
        Assert.Equal(120, special.FireToRain);
        Send("Fireball(Clone)", "DoLeiMing");
        // Repeated DoLeiMing calls should leave only one LeiMing, which the special records.
        Send("Fireball(Clone)", "DoLeiMing");
        Assert.Single(Host.Roots, r => r.name == "LeiMing(Clone)");
        Assert.Same(Find("LeiMing(Clone)"), special.LeiMing);
        Run(2);
        GameObject map = Get<GameControl>("GameController").Map;
        // The map switches to Weather 2 and its rain child turns on.
        Assert.Equal(2, map.GetComponent<MapControl>().Weather);
        Assert.True(map.transform.Find("rain").gameObject.activeSelf);

        Send(you, "QiLinCheck");
        Assert.True(Playing(you, "idle"));
        // QiLinCheck stays idle with LeiMing at its first spot and plays I10 once LeiMing is moved
        // to x 500.
        special.LeiMing.transform.position = new Vector3(500, 0, 0);
        Run(1);
        Send(you, "QiLinCheck");
        Assert.True(Playing(you, "I10"));

        Send(you, "UsingQiLin");
        // UsingQiLin takes 100, so 120 drops to 20. The first LeiDestroy leaves LeiMing in place
        // and the second removes it.
        Assert.Equal(20, special.FireToRain);
        Send("LeiMing(Clone)", "LeiDestroy");
        Run(1);
        Assert.NotNull(Find("LeiMing(Clone)"));
        Send("LeiMing(Clone)", "LeiDestroy");
        Run(1);
        Assert.Null(Find("LeiMing(Clone)"));
    }

    [Fact]
    public void TheGaugeDrainsFiveEveryFiveSecondsAndNeverBelowZero()
    {
        StartBattle(2, 1, quietEnemy: true);
        SasukeJfzSpecial special = Get<SasukeJfzSpecial>(Fighter(2));
        special.FireToRain = 12;
        // 300 frames, five seconds at 60 per second, drain 5 (12 to 7). Two more drains stop at 0
        // instead of reaching -3.
        Run(300);
        Assert.Equal(7, special.FireToRain);
        Run(600);
        Assert.Equal(0, special.FireToRain);
    }
}
