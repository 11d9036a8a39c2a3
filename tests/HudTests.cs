/*
 * Checks that the first fighter's on-screen HUD mirrors its CharacterStatistic and Control values
 * once a battle runs. Each test starts a battle through BattlePlay, writes statistics directly,
 * then runs frames so the HUD's per-frame refresh can pick them up. The tests check bar scales,
 * image fills, counter texts, skill icon tints and visibility. They expect values to be clamped,
 * and a skill to grey out until mana exceeds its cost.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : BattlePlay
{
    /// <summary>
    /// Root of the HUD under the player's fighter, which is Fighter0(Clone) in the characters
    /// container.
    /// </summary>
    static string Ui => Fighter(0) + "/UIComponent/UI";
    /// <summary>
    /// Tint a skill icon is expected to take when it cannot be used.
    /// </summary>
    static Color Grey => new Color(0.4f, 0.4f, 0.4f, 1);

    [Fact]
    public void TheHudFollowsTheFightersStatistics()
    {
        StartBattle();
        CharacterStatistic stats = Get<CharacterStatistic>(Fighter(0));
        Control you = Get<Control>(Fighter(0));
        stats.health = 250;
        stats.Mp = 40;
        stats.FireMp = 30;
        stats.KillNum = 2;
        stats.DeathNum = 1;
        you.K1Num = 0;
        // The checks read the screen only after frames have run, because the HUD is expected to
        // refresh during frame updates.
        Run(2);
        // Each bar is expected to show a fraction of its maximum: 250 health is a quarter and 40
        // mana is 0.4.
        Assert.Equal(0.25f, Find(Ui + "/Hp").transform.localScale.x);
        Assert.Equal(0.4f, Find(Ui + "/Mp").transform.localScale.x);
        Assert.Equal(0.25f, Get<Image>(Ui + "/HpFill").fillAmount);
        Assert.Equal(0.4f, Get<Image>(Ui + "/MpFill").fillAmount);
        Assert.Equal("2", Get<Text>(Ui + "/KD/Kill/num").text);
        Assert.Equal("1", Get<Text>(Ui + "/KD/Death/num").text);
        // With K1Num at 0, the counter reads "0" and the icon turns grey.
        Assert.Equal("0", Get<Text>(Ui + "/Skills/K1/num/Text").text);
        Assert.Equal(Grey, Get<Image>(Ui + "/Skills/K1/Image").color);
        Assert.Equal(you.KJ1NumSum.ToString(), Get<Text>(Ui + "/Skills/KJ1/num/Text").text);
        Assert.Equal(Color.white, Get<Image>(Ui + "/Skills/KJ1/Image").color);
        Assert.Equal(0.3f, Get<Image>(Ui + "/Skills/I1/FireMp").fillAmount);
        // Reflection reads the Control field "<icon>Num" for every listed icon and compares it
        // with that icon's counter text.
        foreach (string icon in Example.Scenes.SkillIcons)
            Assert.Equal(you.GetType().GetField(icon + "Num").GetValue(you).ToString(), Get<Text>(Ui + "/Skills/" + icon + "/num/Text").text);
        Assert.True(Find(Ui + "/TeamSign/Team1").activeSelf);
        Assert.False(Find(Ui + "/TeamSign/Team2").activeSelf);
        Assert.Equal(Quaternion.identity, Find(Ui + "/HeadPortrait").transform.rotation);
    }

    [Fact]
    public void BarsAndFillsStayBetweenZeroAndOne()
    {
        StartBattle();
        CharacterStatistic stats = Get<CharacterStatistic>(Fighter(0));
        // Out-of-range values: the bars and fills should clamp to 0 for negative health and to 1
        // for oversized mana.
        stats.health = -50;
        stats.Mp = 500;
        stats.FireMp = 500;
        Run(1);
        Assert.Equal(0f, Find(Ui + "/Hp").transform.localScale.x);
        Assert.Equal(0f, Get<Image>(Ui + "/HpFill").fillAmount);
        Assert.Equal(1f, Find(Ui + "/Mp").transform.localScale.x);
        Assert.Equal(1f, Get<Image>(Ui + "/MpFill").fillAmount);
        Assert.Equal(1f, Get<Image>(Ui + "/Skills/TI/FireMp").fillAmount);
    }

    [Fact]
    public void ManaSkillsGreyOutUnlessManaIsAboveTheirCost()
    {
        StartBattle();
        Control you = Get<Control>(Fighter(0));
        CharacterStatistic stats = Get<CharacterStatistic>(Fighter(0));
        stats.FireMp = 1000;
        // Mana exactly equal to L1's cost still greys L1, so the cost must be strictly exceeded.
        stats.Mp = you.L1Mp;
        Run(1);
        Assert.Equal(Grey, Get<Image>(Ui + "/Skills/L1/Image").color);
        stats.Mp = you.I1Mp + 1;
        Run(1);
        Assert.Equal(Color.white, Get<Image>(Ui + "/Skills/L1/Image").color);
        Assert.Equal(Color.white, Get<Image>(Ui + "/Skills/I1/Image").color);
        // Fire mana equal to I1's fire cost greys I1 even with plenty of ordinary mana.
        stats.FireMp = you.I1FireMp;
        Run(1);
        Assert.Equal(Grey, Get<Image>(Ui + "/Skills/I1/Image").color);
    }

    [Fact]
    public void TheHudIsHiddenWhilePausedAndForAComputerFighter()
    {
        StartBattle();
        Assert.True(Find(Ui).activeSelf);
        // Fighter1 is the computer's fighter, so its HUD stays inactive.
        Assert.False(Find(Fighter(1) + "/UIComponent/UI").activeSelf);
        Send("PauseUI", "DoPause");
        Run(1);
        Assert.False(Find(Ui).activeSelf);
    }
}
