/*
 * Checks the per-hero upgrade buttons on the sword's panel, the three timed buff buttons, and the
 * separate Shot and Mage panels. Each upgrade button charges gold, raises its level and the hero's
 * shown damage, and saves at once. It shows a reminder when it is open and affordable, opens at
 * its own hero level and stops at level 50. Buffs run for a set time and then a cooldown, and the
 * blackImg fill shows what is left. Every test starts from a save through Play, then clicks by
 * path and reads texts, prompts and statics.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 8, 9 and 18: hero upgrades, buff buttons, and the Shot and mage panels.</summary>
public class UpgradeTests
{
    /// <summary>
    /// Path prefix of the sword card's panel.
    /// </summary>
    const string Panel = "Canvas/UI/sword/messagePanel/";

    [Fact]
    public void UpgradeIsChargedRaisesItsValueAndIsRemindedOf()
    {
        // Level 5 with 1000 gold: flat damage is open and affordable, so it shows a reminder,
        // while percent damage opens at 10 and shows none.
        Play.Start(Play.Save(1000, 1, (3, 0, 5, 1)));
        Assert.True(Play.Find(Panel + "damageBtn/remind").activeSelf);
        Assert.False(Play.Find(Panel + "PctDamageBtn/remind").activeSelf);
        Assert.True(Play.Find("Canvas/UI/sword/remind").activeSelf);
        // The first step costs 100, leaving 900, and raises the bonus from 5 to 10, so base damage
        // becomes 10 + 5 + 50 = 65.
        Play.Click(Panel + "damageBtn");
        Assert.Equal("900", Play.Gold);
        Assert.Equal("2", Play.Text(Panel + "damageBtn/level"));
        Assert.Equal("+10", Play.Text(Panel + "damageBtn/damageTxt"));
        Assert.Equal("200", Play.Text(Panel + "damageBtn/damageGoldTxt"));
        Assert.Equal("65", Play.Text(Panel + "baseDamageTxt"));
        Assert.Contains("\"damage\":2", System.IO.File.ReadAllText(Play.SavePath));
        // Btn_8 shows the third skill text, and Btn_9 shows a placeholder prompt.
        Play.Click(Panel + "Btn_8");
        Assert.Equal(UIManager.HeroSkill[0].threeSkill, Play.Text("Canvas/UI/SkillShow/Text"));
        Play.Click(Panel + "Btn_9");
        Assert.Equal("敬请期待", Play.Prompt());
    }

    [Theory]
    [InlineData("damageBtn", 5)]
    [InlineData("PctDamageBtn", 10)]
    [InlineData("critBtn", 15)]
    [InlineData("PctCritBtn", 20)]
    [InlineData("PctSkillBtn", 35)]
    public void EachUpgradeOpensAtItsLevel(string button, int level)
    {
        // The hero is one level short of the button's opening level, with gold to spare so gold
        // never decides the refusal.
        Play.Start(Play.Save(100000, 1, (3, 0, level - 1, 1)));
        Play.Click(Panel + button);
        Assert.StartsWith($"需要英雄达到<color=#FF0000>{level}</color>级", Play.Prompt());
        Assert.Equal("1", Play.Text(Panel + button + "/level"));
        Assert.True(Play.Find(Panel + button + "/BgBtn").activeSelf);
        // One merge reaches the opening level and uncovers the button, so the same click now
        // succeeds.
        Play.Drag("Canvas/UI/sword", "Canvas/Player/3/swordsmen(Clone)/look1");
        Assert.False(Play.Find(Panel + button + "/BgBtn").activeSelf);
        Play.Click(Panel + button);
        Assert.Equal("2", Play.Text(Panel + button + "/level"));
    }

    [Fact]
    public void UpgradeNeedsTheGoldAndStopsAt50()
    {
        // 50 gold is below the first crit step's price of 100.
        Play.Start(Play.Save(50, 1, (3, 0, 35, 1)));
        Play.Click(Panel + "critBtn");
        Assert.Equal("金币不足", Play.Prompt());
        Assert.Equal("1", Play.Text(Panel + "critBtn/level"));
        // The 49 prices 100..4900 add up to 122500; the sword's kills add a little meanwhile.
        Play.Start(Play.Save(127500, 1, (3, 0, 35, 1)));
        // 127500 leaves 5000 over the 122500 total.
        for (int i = 0; i < 49; i++) Play.Click(Panel + "critBtn");
        Assert.Equal("50", Play.Text(Panel + "critBtn/level"));
        // Gold is captured before the click at the cap, and it may only grow from kills.
        var gold = UIManager.Gold;
        Play.Click(Panel + "critBtn");
        Assert.Equal("最高等级", Play.Prompt());
        Assert.True(UIManager.Gold >= gold);
    }

    [Fact]
    public void BuffButtonsRunTheirTimeAndCooldownInRealSeconds()
    {
        // A level-10 sword at checkpoint 90 with no gold, so monsters take hits whose doubling can
        // be seen.
        Play.Start(Play.Save(0, 90, (3, 0, 10, 1)));
        UIManager.HeroLvelUpGold[10].swordsmen_v = 0;
        Play.Click("Canvas/UI/AtteckImg");
        Play.Click("Canvas/UI/AtteckSpeedImg");
        Play.Click("Canvas/UI/MoreGoldImg");
        // The speed buff doubles Time.timeScale.
        Assert.Equal(2, Time.timeScale);
        // At 10.5 s the 30 s buffs show 19 left and the 120 s gold buff shows 109. The attack
        // cover holds about 55.4 of its 66 s of buff plus cooldown.
        Play.Wait(10.5f);
        Assert.Equal("19", Play.Text("Canvas/UI/AtteckImg/Time"));
        Assert.Equal("19", Play.Text("Canvas/UI/AtteckSpeedImg/Time"));
        Assert.Equal("109", Play.Text("Canvas/UI/MoreGoldImg/Time"));
        Assert.Equal(55.4f / 66, Play.Find("Canvas/UI/AtteckImg/blackImg").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);
        // The attack buff shows every hit doubled: the level-10 sword's 110 as 220.
        Assert.Contains("-220@", Play.Texts("Canvas/Boss"));
        // Clicking a buff while it runs is refused with a wait prompt.
        Play.Click("Canvas/UI/AtteckImg");
        Assert.Equal("请稍等", Play.Prompt());
        // At 30.5 s both 30 s buffs have ended and the cooldown cover shows. At 66.5 s the cover
        // is gone, while the gold buff still runs.
        Play.Wait(20);
        Assert.False(Play.Find("Canvas/UI/AtteckImg/Time").activeSelf);
        Assert.False(Play.Find("Canvas/UI/AtteckSpeedImg/Time").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Find("Canvas/UI/AtteckImg/blackImg").activeSelf);
        Play.Wait(36);
        Assert.False(Play.Find("Canvas/UI/AtteckImg/blackImg").activeSelf);
        Assert.True(UIManager.IsMoreGold);
        // The gold buff ends by 120.5 s and its cooldown by 150.5 s.
        Play.Wait(54);
        Assert.False(UIManager.IsMoreGold);
        Assert.True(Play.Find("Canvas/UI/MoreGoldImg/blackImg").activeSelf);
        Play.Wait(30);
        Assert.False(Play.Find("Canvas/UI/MoreGoldImg/blackImg").activeSelf);
    }

    [Fact]
    public void ShotAndMagePanelButtonsRaiseTheirValues()
    {
        // With zero gold these panels still raise each value one step from level 1.
        Play.Start(Play.Save(0, 1));
        foreach (var panel in new[] { "Canvas/Shot/messagePanel/", "Canvas/Mage/messagePanel/" })
        {
            Assert.Equal("1", Play.Text(panel + "heroLevel"));
            Play.Click(panel + "damageBtn");
            Play.Click(panel + "PctDamageBtn");
            Play.Click(panel + "critBtn");
            Play.Click(panel + "PctCritBtn");
            Assert.Equal("4", Play.Text(panel + "damageBtn/damageTxt"));
            Assert.Equal("2%", Play.Text(panel + "PctDamageBtn/PctDamageTxt"));
            Assert.Equal("51", Play.Text(panel + "critBtn/critTxt"));
            Assert.Equal("2%", Play.Text(panel + "PctCritBtn/PctCritTxt"));
        }
    }
}
