/*
 * Checks a fighter's own rules in a battle where the enemy stays quiet: movement from keys and
 * buttons, jumps, walls and floors, skill charges and cooldowns, mana limits, hits, shields,
 * pushes, projectiles, death and rebirth. Battle starts that battle and returns the first
 * fighter's Control, and Playing asks a fighter's Control whether a state plays. Run steps frames
 * at sixty to a second, so times in seconds appear multiplied by 60.
 */
using UnityEngine;
using Xunit;

public class FighterTests : BattlePlay
{
    static string You => Fighter(0);
    static string Enemy => Fighter(1);

    /// <summary>The battle with a quiet enemy, so only the test moves it.</summary>
    static Control Battle()
    {
        StartBattle(quietEnemy: true);
        return Get<Control>(You);
    }

    /// <summary>
    /// CheckAnimationIsPlaying answers 1 when the state is playing; any other value counts as not
    /// playing.
    /// </summary>
    static bool Playing(string path, string state) => Get<Control>(path).CheckAnimationIsPlaying(state) == 1;

    [Fact]
    public void KeysAndButtonsRunTurnJumpAndDropThroughAFloor()
    {
        Control you = Battle();
        Host.Axes["Horizontal"] = -1;
        Run(30);
        Assert.Equal(-1, you.Direction1);
        // The fighter starts at -6 and runs at 8 units a second; the expected -6 - 8 * 29 / 60,
        // about -9.87, counts 29 moving frames out of the 30 run.
        Assert.Equal(-6 - 8 * 29 / 60f, you.transform.position.x, 1);
        // Facing left is a rotation: the fighter's local x axis then points to -1 in world space.
        Assert.Equal(-1f, (you.transform.rotation * new Vector3(1, 0, 0)).x, 3);
        Host.Axes["Horizontal"] = 0;
        Send(You, "DoButtonD", 1);
        Run(2);
        Assert.Equal(1, you.Direction1);
        Assert.Equal(8f, you.GetComponent<Rigidbody2D>().velocity.x);
        Send(You, "DoButtonD", 0);

        Host.Buttons.Add("Jump");
        Run(1);
        Assert.True(Playing(You, "jump"));
        Assert.Equal(20f, you.GetComponent<Rigidbody2D>().velocity.y);
        Run(5);
        Assert.False(you.isGround);
        // While Jump is held, a zeroed velocity in the air is set back to 20 once more as a second
        // jump, but the time after that it stays 0.
        you.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Run(1);
        Assert.Equal(20f, you.GetComponent<Rigidbody2D>().velocity.y);
        you.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Run(1);
        Assert.Equal(0f, you.GetComponent<Rigidbody2D>().velocity.y);
        Host.Buttons.Remove("Jump");

        // At (-14, 6) the fighter stands on a floor it can drop through: down with jump plays
        // downstairs, and set at height 0 it lands into JumpStop.
        Place(You, -14, 6);
        you.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Send(You, "GotoAndPlay", "idle");
        Run(1);
        Host.Axes["Vertical"] = -1;
        Host.Buttons.Add("Jump");
        Run(1);
        Assert.True(Playing(You, "downstairs"));
        Place(You, -14, 0);
        Run(1);
        Assert.True(Playing(You, "JumpStop"));
    }

    [Fact]
    public void AFighterHeldOnAWallJumpsOffAfterFourSeconds()
    {
        Control you = Battle();
        Place(You, 29.6f, 5);
        // Held on the wall at x 29.6 it stays idle for 239 frames; within three more, at four
        // seconds, it jumps off at jumpSpeed and leaves JumpDust.
        Run(239);
        Assert.True(you.isBodyWall);
        Assert.True(Playing(You, "idle"));
        Run(3);
        Assert.True(Playing(You, "jump"));
        Assert.Equal(you.jumpSpeed, you.GetComponent<Rigidbody2D>().velocity.y);
        Assert.NotNull(Find("JumpDust(Clone)"));
    }

    [Fact]
    public void TheSecondPlayersKeysDriveAPlayMode2Fighter()
    {
        Battle();
        // A PlayMode 2 fighter reads the HorizontalP2 axis, so the two fighters run in opposite
        // directions at the same speed of 8.
        Get<Control>(Enemy).PlayMode = 2;
        Host.Axes["Horizontal"] = 1;
        Host.Axes["HorizontalP2"] = -1;
        Run(2);
        Assert.Equal(-8f, Get<Rigidbody2D>(Enemy).velocity.x);
        Assert.Equal(8f, Get<Rigidbody2D>(You).velocity.x);
    }

    [Fact]
    public void ASkillKeySetsItsFlagTheEventSpendsAChargeTheCooldownGivesItBackAndHurtClearsIt()
    {
        Control you = Battle();
        Animator animator = you.GetComponent<Animator>();
        Host.Buttons.Add("K1");
        Run(1);
        Assert.True(animator.GetBool("K1"));
        Host.Buttons.Remove("K1");
        // The key only sets the animator flag; the K1NumSubstract event spends the charge, 3 to 2,
        // and K1CD * 60 + 1 frames later it is back at 3.
        Send(You, "K1NumSubstract", 1);
        Assert.Equal(2, you.K1Num);
        Run((int)(you.K1CD * 60) + 1);
        Assert.Equal(3, you.K1Num);

        Host.Buttons.Add("L1");
        // L1 needs mana of at least L1Mp: one short, the flag stays off; at exactly L1Mp it is
        // set.
        you.GetComponent<CharacterStatistic>().Mp = you.L1Mp - 1;
        Run(1);
        Assert.False(animator.GetBool("L1"));
        you.GetComponent<CharacterStatistic>().Mp = you.L1Mp;
        Run(1);
        Assert.True(animator.GetBool("L1"));

        you.K1Num = 0;
        Send(You, "GotoAndPlay", "K1");
        // Spending with no charge left cancels the skill back to idle and leaves K1Num at 0, not
        // -1.
        Send(You, "K1NumSubstract", 1);
        Assert.True(Playing(You, "idle"));
        Assert.Equal(0, you.K1Num);

        you.GetComponent<CharacterStatistic>().Stamina = 0;
        you.GetComponent<CharacterStatistic>().BeenHurt(1, 50, 1, 1, 0.5f, 0, 0, 5, 0);
        Place(You, -6, 6);
        Run(1);
        Assert.False(animator.GetBool("TL"));
    }

    [Fact]
    public void TooLittleManaStopsTheSkillAndManaStaysInItsBounds()
    {
        Control you = Battle();
        CharacterStatistic stats = you.GetComponent<CharacterStatistic>();
        stats.Mp = 20;
        stats.FireMp = 20;
        Send(You, "GotoAndPlay", "L1");
        you.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        // A cost above the current mana is refused: mana stays 20, the fighter goes to idle and
        // its horizontal speed is zeroed.
        Send(You, "CostMp", 30);
        Assert.Equal(20, stats.Mp);
        Assert.True(Playing(You, "idle"));
        Assert.Equal(0f, you.GetComponent<Rigidbody2D>().velocity.x);

        Send(You, "GotoAndPlay", "I1");
        Send(You, "CostFireMp", 30);
        Assert.Equal(20, stats.FireMp);
        Assert.True(Playing(You, "idle"));
        Send(You, "CostFireMp", 20);
        Assert.Equal(0, stats.FireMp);

        Send(You, "RecoverMp", 70);
        Assert.Equal(90, stats.Mp);
        // Recovery adds and clamps: 20 + 70 = 90, and another 70 stops at MpSum.
        Send(You, "RecoverMp", 70);
        Assert.Equal(stats.MpSum, stats.Mp);
    }

    [Fact]
    public void ChargesComeBackOneACooldownAndNeverPassTheirSum()
    {
        Control you = Battle();
        Send(You, "KJ1NumSubstract", 2);
        Assert.Equal(0, you.KJ1Num);
        // With both charges spent, each cooldown gives one back; three further cooldowns bring
        // KJ1Num up to KJ1NumSum and no higher.
        Run((int)(you.KJ1CD * 60) + 1);
        Assert.Equal(1, you.KJ1Num);
        Run((int)(you.KJ1CD * 60 * 3));
        Assert.Equal(you.KJ1NumSum, you.KJ1Num);
    }

    [Fact]
    public void AHitboxHurtsAnEnemyButNotATeammate()
    {
        Control you = Battle();
        Send(Characters, "ChangeTeam", "1");
        // The third fighter joins team 1, the attacker's team, and is placed on the enemy's spot
        // so the one hitbox covers both.
        Send(Characters, "AddCharacter", 2);
        Run(1);
        Place(Enemy, -4, 0);
        Place(Fighter(2), -4, 0);
        CharacterStatistic enemy = Get<CharacterStatistic>(Enemy);
        enemy.Stamina = 0;
        enemy.weight = 50;
        Find(You + "/AttackComponent/Hit").SetActive(true);
        Run(1);
        // The hit takes 50 health from the enemy and gives the attacker 50 FireMp; weight 50 and
        // no stamina give a push of 20 and the hurt state, while the teammate keeps 1000.
        Assert.Equal(950, enemy.health);
        Assert.Equal(50, you.GetComponent<CharacterStatistic>().FireMp);
        Assert.Same(you.gameObject, Get<Control>(Enemy).BeenAttackedCharacter);
        Assert.Equal(20f, Get<Rigidbody2D>(Enemy).velocity.x);
        Assert.True(Playing(Enemy, "hurt"));
        Assert.Equal(1000, Get<CharacterStatistic>(Fighter(2)).health);
        Assert.Equal(1, Host.Impulses);
        Assert.NotNull(Host.Find("Blood(Clone)"));
    }

    [Fact]
    public void AShieldTakesTheHitFirstAndStaminaDecidesBetweenBreakAndHurt()
    {
        Battle();
        CharacterStatistic enemy = Get<CharacterStatistic>(Enemy);
        Rigidbody2D body = Get<Rigidbody2D>(Enemy);

        enemy.SuperShield = 100;
        // A 50 hit takes the shield from 100 to 50, health drops by 10 to 990, and the enemy only
        // slides at 5 without leaving idle.
        enemy.BeenHurt(200, 50, 1, 1, 0.5f, 30, 0, 5, 0);
        Assert.Equal(50, enemy.SuperShield);
        Assert.Equal(990, enemy.health);
        Assert.Equal(5f, body.velocity.x);
        Assert.True(Playing(Enemy, "idle"));

        // An 80 hit finds 50 of shield: the other 30 reaches health along with the same 10, 990 -
        // 10 - 30 = 950, and the enemy is hurt.
        enemy.BeenHurt(0, 80, 1, 1, 0.5f, 30, 0, 5, 0);
        Assert.Equal(0, enemy.SuperShield);
        Assert.Equal(990 - 10 - 30, enemy.health);
        Assert.True(Playing(Enemy, "hurt"));

        Send(Enemy, "GotoAndPlay", "idle");
        enemy.health = 1000;
        enemy.Stamina = 20;
        // With 20 stamina, a hit passing 20 first costs 50 health but leaves the enemy standing
        // with the push of 5; the next hit, passing 1, turns into hurt with the full push of 30.
        enemy.BeenHurt(20, 50, 1, 1, 0.5f, 30, 0, 5, 0);
        Assert.Equal(950, enemy.health);
        Assert.Equal(5f, body.velocity.x);
        Assert.True(Playing(Enemy, "idle"));

        enemy.BeenHurt(1, 50, 1, 1, 0.5f, 30, 0, 5, 0);
        Assert.Equal(30f, body.velocity.x);
        Assert.True(Playing(Enemy, "hurt"));
        Assert.Equal(0, Get<Control>(Enemy).IsHurtFastFly);
        enemy.BeenHurt(1, 50, 1, 2, 0.5f, 90, -60, 5, 0);
        Assert.True(Playing(Enemy, "HittenDown"));
        Assert.Equal(1, Get<Control>(Enemy).IsHurtFastFly);
        Assert.Equal(1, Get<Control>(Enemy).IsHurtFastFall);
    }

    [Fact]
    public void ThePushFollowsTheWeightRatioAndFacingAndStrongHitsTurnTheVictim()
    {
        Battle();
        Control enemy = Get<Control>(Enemy);
        GameObject hitbox = Find(You + "/AttackComponent/Hit");
        Get<CharacterStatistic>(Enemy).weight = 25;
        // Stamina and its sum at -100 make every hit a hurt, and weight 25 with hitX 10 gives a
        // push of 40.
        Get<CharacterStatistic>(Enemy).StaminaSum = Get<CharacterStatistic>(Enemy).Stamina = -100;
        void Hit(int facing, float hitX)
        {
            // The hitbox is off for a frame before each hit, so switching it on again starts a new
            // contact.
            hitbox.SetActive(false);
            Run(1);
            enemy.Direction1 = facing;
            Place(Enemy, -4, 0);
            hitbox.GetComponent<AtmCharacter>().hitX = hitX;
            hitbox.SetActive(true);
            Run(1);
        }

        Hit(-1, 10);
        Assert.Equal(40f, Get<Rigidbody2D>(Enemy).velocity.x);
        Assert.Equal(-1, enemy.Direction1);
        // Facing away from the attacker, the enemy is turned round to -1 by a hitX of 12.5, while
        // 12 leaves it facing away.
        Hit(1, 12.5f);
        Assert.Equal(-1, enemy.Direction1);
        Hit(1, 12);
        Assert.Equal(1, enemy.Direction1);
    }

    [Fact]
    public void SpawnedAttacksAndProjectilesHitEnemiesAndProjectilesFade()
    {
        Control you = Battle();
        Place(Enemy, 0, 0);
        Send(You, "AddAttacker", Example.Scenes.CommonAttack);
        Attacker attack = you.Attacker1[Example.Scenes.CommonAttack].GetComponent<Attacker>();
        Assert.Same(you.gameObject, attack.ParentCharacter);
        Assert.Equal(1, attack.team);
        // The spawned attack belongs to the fighter, takes its team 1 and appears at (-4, 1.5, 0);
        // an attack spawned by that attack carries team 1 as well.
        Assert.Equal(new Vector3(-4, 1.5f, 0), attack.transform.position);
        Send("Attack(Clone)", "AddAttacker", 0);
        Assert.Equal(1, attack.newAttacker1[0].GetComponent<Attacker>().team);

        Send(You, "AddFire", 0);
        Fire fire = you.Fire1[0].GetComponent<Fire>();
        Run(1);
        // The projectile flies at 15 and within 20 frames hits the enemy at 0 for 30 damage,
        // setting its Hit flag.
        Assert.Equal(15f, fire.GetComponent<Rigidbody2D>().velocity.x);
        Run(20);
        Assert.Equal(1000 - 30, Get<CharacterStatistic>(Enemy).health);
        Assert.True(fire.GetComponent<Animator>().GetBool("Hit"));

        Send(You, "AddFire", 0);
        Fire second = you.Fire1[0].GetComponent<Fire>();
        Run(1);
        Assert.False(second.GetComponent<Animator>().GetBool("Hit"));
        Run(120);
        Assert.True(second.GetComponent<Animator>().GetBool("Hit"));
        second.Destroy();
        Run(1);
        Assert.True(second == null);
    }

    [Fact]
    public void AProjectileLosesHealthToEnemyHitsAndACatchingHitboxPullsTheEnemy()
    {
        Control you = Battle();
        Send(You, "AddFire", 0);
        GameObject fire = you.Fire1[0];
        fire.GetComponent<Fire>().startX = 0;
        Run(1);
        Place(Enemy, fire.transform.position.x - 1.5f, 0);
        Get<Control>(Enemy).Direction1 = 1;
        Find(Enemy + "/AttackComponent/Hit").SetActive(true);
        // An enemy hitbox 1.5 in front of the projectile and facing it strikes the projectile,
        // which shows Hit, and its owner keeps full health.
        Run(2);
        Assert.True(fire.GetComponent<Animator>().GetBool("Hit"));
        Assert.Equal(1000, Get<CharacterStatistic>(You).health);
        Find(Enemy + "/AttackComponent/Hit").SetActive(false);

        Place(Enemy, -4, 0);
        AtmCharacter hit = Find(You + "/AttackComponent/Hit").GetComponent<AtmCharacter>();
        hit.isCatching = true;
        hit.transform.Find("CatchPosition").localPosition = new Vector3(2, -1.5f, 0);
        Find(You + "/AttackComponent/Hit").SetActive(true);
        Run(1);
        // The catching hitbox moves the enemy 25 / 60, about 0.42, to the right in its first
        // frame.
        Assert.Equal(-4 + 25 / 60f, Get<Control>(Enemy).transform.position.x, 3);
    }

    [Fact]
    public void ADeadFighterCreditsTheKillOnceAndComesBackAtItsSpawn()
    {
        Control you = Battle();
        CharacterStatistic enemy = Get<CharacterStatistic>(Enemy);
        enemy.health = 10;
        enemy.Mp = 0;
        Place(Enemy, -4, 0);
        Find(You + "/AttackComponent/Hit").SetActive(true);
        Run(1);
        Find(You + "/AttackComponent/Hit").SetActive(false);
        Run(2);
        Assert.True(Playing(Enemy, "LieDown"));
        // Ten health goes in one hit; after LieDown, DeathDetection and 30 frames the enemy plays
        // die, one death and one kill are counted and the Death sound plays.
        Send(Enemy, "DeathDetection");
        Run(30);
        Assert.Equal(1, enemy.DeathNum);
        Assert.Equal(1, you.GetComponent<CharacterStatistic>().KillNum);
        Assert.True(Playing(Enemy, "die"));
        Assert.Contains(Host.OneShots, s => s.clip.name == "Death");

        Run((int)(enemy.RebornTime * 60));
        // After RebornTime the counts are unchanged, so the kill is credited once, and the enemy
        // is back at its spawn x 6 with full health, mana and stamina.
        Assert.Equal(1, enemy.DeathNum);
        Assert.Equal(1, you.GetComponent<CharacterStatistic>().KillNum);
        Assert.Equal(enemy.healthSum, enemy.health);
        Assert.Equal(enemy.MpSum, enemy.Mp);
        Assert.Equal(enemy.StaminaSum, enemy.Stamina);
        Assert.Equal(6f, enemy.transform.position.x, 1);
        Assert.True(Playing(Enemy, "idle"));
    }

    [Fact]
    public void AHurtFlightEndsLyingDownGetsUpAndBouncesOffAWall()
    {
        Control you = Battle();
        Send(You, "GotoAndPlay", "HurtFly1");
        Run(1);
        Assert.True(Playing(You, "LieDown"));
        Send(You, "GoToIdle");
        Assert.True(Playing(You, "GetUp"));

        Place(You, 29.6f, 0);
        Send(You, "GotoAndPlay", "idle");
        Run(1);
        Send(You, "GotoAndPlay", "HurtFly2");
        you.IsHurtFastFly = 1;
        you.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 5);
        Run(1);
        // Thrown fast into the wall at 10, the fighter loses 50 health, bounces back at -25 and
        // leaves a WallHit effect.
        Assert.Equal(950, you.GetComponent<CharacterStatistic>().health);
        Assert.Equal(-25f, you.GetComponent<Rigidbody2D>().velocity.x);
        Assert.NotNull(Host.Find("WallHit(Clone)"));
    }
}
