/*
 * Drives the hero skill from charge to hit, along with the cut-in and blast effects it spawns. A
 * deployed hero's heroquality slider fills over time. Once it is full, pressing the hero's drag
 * handle and moving the pointer tints its Image green over a valid target area or red elsewhere.
 * Releasing then either launches the skill effect or cancels it. Damage checks rest on each hit
 * being the skill upgrade's value plus the hero's crit damage, read from the floating numbers
 * under Canvas/Boss or from a monster's HP bar.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 10, the hero skill, and the skill damage it rests on; job 20, the effects.</summary>
public class SkillTests
{
    const string Sword = "Canvas/Player/2/swordsmen(Clone)";

    /// <summary>
    /// The skill counts as charged once this slider reaches 1.
    /// </summary>
    static Slider Charge => Play.Find(Sword + "/heroquality").GetComponent<Slider>();

    [Fact]
    public void ChargedSkillDraggedToTheUpperRightHitsEveryMonster()
    {
        // Checkpoint 100: three wave monsters of 3000 HP outlast the charge.
        Play.Start(Play.Save(0, 100, (2, 0, 30, 10)));
        // Waits up to 40 seconds, which is 1200 frames at Until's 30 per second.
        Assert.True(Play.Until(() => Charge.value >= 1, 40));
        EventSystem.Press(Play.Find(Sword + "/drag").transform.position);
        // The upper right of the screen is a valid target, which the green tint confirms before
        // release.
        EventSystem.Move(new Vector2(900, 1700));
        Assert.Equal(Color.green, Play.Find(Sword + "/Image").GetComponent<Image>().color);
        EventSystem.Release();
        Assert.NotNull(Play.Find("Canvas/SwordEffect(Clone)"));
        Play.Wait(2.1f);
        // Each of the five hits: the skill upgrade's 50 plus the level-30 crit damage of 630.
        Assert.Contains("-680@", Play.Texts("Canvas/Boss"));
    }

    [Fact]
    public void SkillNeedsLevel30AndIsCancelledWhenReleasedElsewhere()
    {
        // The sword at level 29 shows no charge bar, so the level-30 hero type 1 in slot 7 is the
        // one that charges.
        Play.Start(Play.Save(0, 100, (2, 0, 29, 1), (7, 1, 30, 1)));
        const string shoter = "Canvas/Player/7/shoter(Clone)";
        Assert.True(Play.Until(() => Play.Find(shoter + "/heroquality").GetComponent<Slider>().value >= 1, 40));
        Assert.False(Play.Find(Sword + "/heroquality").activeSelf);
        EventSystem.Press(Play.Find(shoter + "/drag").transform.position);
        // A point lower on the screen is not a target, as the red tint shows. Releasing there
        // spawns no effect and hides the Image.
        EventSystem.Move(new Vector2(900, 500));
        Assert.Equal(Color.red, Play.Find(shoter + "/Image").GetComponent<Image>().color);
        EventSystem.Release();
        // A short wait lets any effect that was launched appear before the check.
        Play.Wait(0.1f);
        Assert.Null(Play.Find("Canvas/ShoterEffect(Clone)"));
        Assert.False(Play.Find(shoter + "/Image").activeSelf);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 15)]
    [InlineData(2, 3)]
    [InlineData(3, 10)]
    [InlineData(4, 35)]
    public void EachHeroTypesSkillDealsItsShareOfSkillUpgradePlusCritDamage(int type, int times)
    {
        // No hero on the field; each panel at level 1 hands on crit damage 50 and skill upgrade 5.
        Play.Start(Play.Save(0, 100));
        // One second passes so that the first wave monster exists.
        Play.Wait(1);
        var monster = BossController.AllMonster[0];
        var pc = PlayerController.Instance;
        // Calls the skill method for the hero type directly, indexed 0 to 4 in card order, with no
        // charge or drag.
        new Action<Transform>[] { pc.Sword, pc.Shoter, pc.mage, pc.Alchemist, pc.Assassin }[type](monster.transform);
        Play.Wait(0.6f);
        // Each hit takes 55 from 3000 HP. For example, type 1's 15 hits leave 1 − 825/3000 =
        // 0.725, checked to 4 decimals.
        Assert.Equal(1 - 55f * times / 3000, monster.GetComponent<Moster>().HpBar.GetComponent<Slider>().value, 4);
    }

    [Fact]
    public void BoughtSkillUpgradeReachesTheNextSkill()
    {
        // Level 35 opens the skill upgrade button, and 1000 gold pays for its first step.
        Play.Start(Play.Save(1000, 90, (2, 0, 35, 1)));
        Play.Wait(1);
        Play.Click("Canvas/UI/sword/messagePanel/PctSkillBtn");
        Assert.Equal("2", Play.Text("Canvas/UI/sword/messagePanel/PctSkillBtn/level"));
        // Aims the sword skill at the boss area directly, with no charge needed.
        PlayerController.Instance.Sword(Play.Find("Canvas/Boss").transform);
        Play.Wait(0.6f);
        // Skill upgrade level 2 gives 10; crit damage at level 35 is 730.
        Assert.Contains("-740@", Play.Texts("Canvas/Boss"));
    }

    [Fact]
    public void CutInAndBlastAnimateAndAreRemoved()
    {
        Play.Start(Play.Save(0, 1));
        PlayerController.Instance.SwordEffect(Play.Find("Canvas/Boss/7").transform);
        // At 1.2 s the cut-in's backdrop is half transparent, its picture is centred and its
        // second picture is scaled to 0.8.
        Play.Wait(1.2f);
        var cutIn = Play.Find("Canvas/SwordEffect(Clone)");
        Assert.Equal(0.5f, cutIn.transform.Find("bg").GetComponent<Image>().color.a, 3);
        Assert.Equal(0, cutIn.transform.Find("Img").localPosition.x);
        Assert.Equal(0.8f, cutIn.transform.Find("Img_1").localScale.x, 3);
        // By 2.1 s the cut-in is gone and the blast has replaced it, with its down part hidden and
        // its huo part showing. The blast is removed 1.6 s later.
        Play.Wait(0.9f);
        Assert.Null(Play.Find("Canvas/SwordEffect(Clone)"));
        var blast = Play.Find("Canvas/Sword(Clone)");
        Assert.False(blast.transform.Find("down").gameObject.activeSelf);
        Assert.True(blast.transform.Find("huo").gameObject.activeSelf);
        Play.Wait(1.6f);
        Assert.Null(Play.Find("Canvas/Sword(Clone)"));
    }
}
