/*
 * Checks the effects a battle spawns: prefabs at a fighter's named points, camera impulses, the
 * fire of an elemental hit, blood, one-shot and hurt sounds, and the timed freeing of unused
 * assets, with Run counting frames at sixty to a second.
 */
using UnityEngine;
using Xunit;

public class EffectTests : BattlePlay
{
    static string You => Fighter(0);

    [Fact]
    public void EachEffectSpawnsAtItsPointAndImpulsesReachTheCamera()
    {
        StartBattle(quietEnemy: true);
        string[] prefabs = { "JumpDust", "AirRing", "LandDust", "FloorHit1", "FloorHit2", "FloorHitHeavy", "WallHit" };
        // The prefab names line up index by index with Example.Scenes.EffectPoints; sending Do
        // plus a point name spawns that prefab at the point's position.
        for (int i = 0; i < prefabs.Length; i++)
        {
            Send(You, "Do" + Example.Scenes.EffectPoints[i]);
            Assert.Equal(Find(You + "/EffectComponent/CommonPosition/" + Example.Scenes.EffectPoints[i]).transform.position,
                Find(prefabs[i] + "(Clone)").transform.position);
        }
        Send(You, "DoImpulse", "Shake");
        Assert.Equal(1, Host.Impulses);
        Run(1);
        // The spawned heavy floor hit raises its own impulse, bringing Host.Impulses from 1 to 2.
        Send("FloorHitHeavy(Clone)", "Impulse", "Shake");
        Send("FloorHitHeavy(Clone)", "ChangeAnimSpeed", 0.5f);
        Assert.Equal(0.5f, Get<Animator>("FloorHitHeavy(Clone)").speed);
        Assert.Equal(2, Host.Impulses);
        Send("FloorHitHeavy(Clone)", "Destroy");
        // Destroy takes effect by the next frame, so the check follows a Run.
        Run(1);
        Assert.Null(Find("FloorHitHeavy(Clone)"));

        Send(You, "WalkEffectGround");
        Assert.Equal(Find(You + "/BodyComponent/RunFeet").transform.position, Find("WalkDust(Clone)").transform.position);
    }

    [Fact]
    public void AnElementalHitBurnsTheFighterAndFadesWhenTheHurtEnds()
    {
        StartBattle(quietEnemy: true);
        CharacterStatistic enemy = Get<CharacterStatistic>(Fighter(1));
        enemy.BeenHurt(200, 57.9f, 7, 1, 0.5f, 10, 0, 5, 0);
        string fire = Fighter(1) + "/bdComponent/bdEffect/Fire";
        Assert.True(Find(fire).activeSelf);
        Assert.Equal(5, Get<SpecialHitEffect>(fire).damage);
        Run(1);
        Assert.False(Get<Animator>(fire).GetBool("fade"));
        float health = enemy.health;
        Send(fire, "TakeDamage");
        Assert.Equal(health - 5, enemy.health);
        // Each colour call sets one channel of the fighter's SpriteRenderer from white: after R
        // was 0.5, setting A to 0.2 gives (1, 1, 1, 0.2), not (0.5, 1, 1, 0.2).
        Send(fire, "changeParentColorR", 0.5f);
        Assert.Equal(new Color(0.5f, 1, 1, 1), Get<SpriteRenderer>(Fighter(1)).color);
        Send(fire, "changeParentColorA", 0.2f);
        Assert.Equal(new Color(1, 1, 1, 0.2f), Get<SpriteRenderer>(Fighter(1)).color);
        // The fade flag is off one frame in and on 31 frames later; IsActive 0 then hides the fire
        // object.
        Run(31);
        Assert.True(Get<Animator>(fire).GetBool("fade"));
        Send(fire, "IsActive", 0);
        Assert.False(Find(fire).activeSelf);
    }

    [Fact]
    public void BloodFromAHitIsGoneAfterItsTime()
    {
        StartBattle(quietEnemy: true);
        Place(Fighter(1), -4, 0);
        Find(You + "/AttackComponent/Hit").SetActive(true);
        Run(1);
        GameObject blood = Find("Blood(Clone)");
        Assert.NotNull(blood);
        Run(29);
        Assert.NotNull(Find("Blood(Clone)"));
        Run(2);
        // A destroyed engine object compares equal to null through == while the reference stays
        // set, which Assert.Null would not see; the blood outlasts 30 frames and is gone by 32.
        Assert.True(blood == null);
    }

    [Fact]
    public void SoundsPlayAtThePointFromTheirSourceAndWhenFightersAreHurt()
    {
        StartBattle(quietEnemy: true);
        Send("AudioDefinition", "PlayAudioClip", 1);
        GameObject shot = Find("One shot audio");
        Assert.Equal(Find("AudioDefinition/Position").transform.position, shot.transform.position);
        Assert.Equal("Win", shot.GetComponent<AudioSource>().clip.name);
        Assert.True(shot.GetComponent<AudioSource>().isPlaying);
        // The one-shot object carrying the Win clip is gone after 121 frames.
        Run(121);
        Assert.True(shot == null);

        Send("AudioDefinition", "PlayAudioSource", "Cheer");
        Assert.Equal(("Cheer", "Cheer"), (Host.OneShots[0].source.name, Host.OneShots[0].clip.name));

        CharacterStatistic enemy = Get<CharacterStatistic>(Fighter(1));
        // Twenty hits are sent for each case, and the test only asks that Hurt1, then Hurt2,
        // appears among Host.OneShots.
        for (int i = 0; i < 20; i++) enemy.BeenHurt(200, 1, 1, 1, 0.5f, 0, 0, 0, 0);
        Assert.Contains(Host.OneShots, s => s.clip.name == "Hurt1");
        for (int i = 0; i < 20; i++) enemy.BeenHurt(200, 1, 1, 3, 0.5f, 0, 0, 0, 0);
        Assert.Contains(Host.OneShots, s => s.clip.name == "Hurt2");
    }

    [Fact]
    public void UnusedAssetsAreFreedEveryTwoSecondsOfGameTimeAndNotWhilePaused()
    {
        Load("OneOnOneDeathBattle");
        Run(300);
        Assert.Equal(0, Host.Unloads);
        Send("Stage", "Resume");
        // Nothing is freed over 300 paused frames; once resumed, the first unload comes on frame
        // 120 and the second on frame 240.
        Run(119);
        Assert.Equal(0, Host.Unloads);
        Run(1);
        Assert.Equal(1, Host.Unloads);
        Run(120);
        Assert.Equal(2, Host.Unloads);
    }
}
