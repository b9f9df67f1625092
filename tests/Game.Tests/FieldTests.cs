/*
 * Checks deploying a hero card onto a field slot, merging a card into its deployed hero and moving
 * a deployed hero between slots, along with each refusal. Every test starts a fresh game from a
 * save built by Play.Save and acts by dragging from a card or hero path onto a slot or hero path.
 * It then reads gold, prompts, slot child counts, UI texts or the save file. A deploy here costs
 * 200, and a merge at level n costs the card's shown price of 100 × n.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 3, 4 and 12: deploying, merging and moving heroes, with their refusals.</summary>
public class FieldTests
{
    /// <summary>
    /// Path of the swordsman in slot 3. The merge tests' saves put hero type 0 there, and each
    /// merge targets its look1 child.
    /// </summary>
    const string Sword = "Canvas/Player/3/swordsmen(Clone)";

    [Fact]
    public void CardDroppedOnAnEmptySlotDeploysTheHeroFor200()
    {
        // Checkpoint 2 with 1000 gold and no heroes. 1000 minus the 200 deploy cost leaves 800,
        // shown plainly because it is under 1000.
        Play.Start(Play.Save(1000, 2));
        Play.Drag("Canvas/UI/shoter", "Canvas/Player/4");
        Assert.NotNull(Play.Find("Canvas/Player/4/shoter(Clone)"));
        Assert.Equal("800", Play.Gold);
        // Deploying clears that card's lock, while the mage card, still undeployed, stays locked.
        Assert.False(Play.Find("Canvas/UI/shoter/lock").activeSelf);
        Assert.True(Play.Find("Canvas/UI/mage/lock").activeSelf);
    }

    [Fact]
    public void DeployIsRefusedWithoutChargeForADeployedCardATakenSlotNoTargetAFullFieldOrGoldBelow200()
    {
        // Hero type 0 already stands in slot 3, so each refusal below is checked against an
        // unchanged field and 1000 gold, which the display shows as 1K.
        Play.Start(Play.Save(1000, 2, (3, 0, 1, 1)));
        // Deploying a card whose hero is already on the field is refused with a prompt.
        Play.Drag("Canvas/UI/sword", "Canvas/Player/5");
        Assert.Equal("这个英雄已经为你在拼命了。", Play.Prompt());
        Play.Drag("Canvas/UI/mage", "Canvas/Player/3");
        // A drag released at a bare screen point over no slot must also leave everything as it
        // was.
        EventSystem.Drag(Play.Find("Canvas/UI/mage"), new Vector2(10, 10));
        Assert.Equal(1, Play.Find("Canvas/Player/3").transform.childCount);
        Assert.Equal(0, Play.Find("Canvas/Player/5").transform.childCount);
        Assert.Equal("1K", Play.Gold);
        // This deploy succeeds and charges 200, so the next refusal is judged against 800 gold
        // with two heroes placed.
        Play.Drag("Canvas/UI/mage", "Canvas/Player/5");
        // A third hero at checkpoint 2 is refused with a checkpoint prompt and no charge.
        Play.Drag("Canvas/UI/shoter", "Canvas/Player/6");
        Assert.Equal("通过第10关。可以让他帮你战斗哦！", Play.Prompt());
        Assert.Equal(0, Play.Find("Canvas/Player/6").transform.childCount);
        Assert.Equal("800", Play.Gold);
        // A fresh game with 199 gold, one short of the deploy cost.
        Play.Start(Play.Save(199, 2));
        Play.Drag("Canvas/UI/sword", "Canvas/Player/5");
        Assert.Equal("金币不足", Play.Prompt());
        Assert.Equal(0, Play.Find("Canvas/Player/5").transform.childCount);
        Assert.Equal("199", Play.Gold);
    }

    [Fact]
    public void CardDroppedOnItsHeroMergesItOneLevelUp()
    {
        // Level 4 at 1000 gold: the merge costs 4 × 100 = 400, leaving 600, and the next price
        // becomes 5 × 100 = 500.
        Play.Start(Play.Save(1000, 1, (3, 0, 4, 1)));
        Play.Drag("Canvas/UI/sword", Sword + "/look1");
        Assert.Equal("600", Play.Gold);
        Assert.Equal("Lv 5", Play.Text("Canvas/UI/sword/messagePanel/heroLevel"));
        Assert.Equal("500", Play.Text("Canvas/UI/sword/price"));
        // Attack: damage upgrade 5 + percent damage upgrade 5 + the table's 50 at level 5.
        Assert.Equal("60", Play.Text("Canvas/UI/sword/messagePanel/baseDamageTxt"));
        // Level 5 uncovers the flat damage upgrade, while the percent damage upgrade, which opens
        // at 10, stays covered.
        Assert.False(Play.Find("Canvas/UI/sword/messagePanel/damageBtn/BgBtn").activeSelf);
        Assert.True(Play.Find("Canvas/UI/sword/messagePanel/PctDamageBtn/BgBtn").activeSelf);
        Assert.Equal("恭喜<color=#FF0000>战士</color>解锁<color=#FF0000>5</color>级属性加成功能", Play.Prompt());
        // The merge is written to the save file at once.
        Assert.Contains("\"level\":5", File.ReadAllText(Play.SavePath));
    }

    /// <summary>
    /// 300 gold is short of the 1000 a level-10 merge costs, and level 100 is refused as the cap
    /// even with 20000 gold.
    /// </summary>
    [Theory]
    [InlineData(300, 10, "金币不足")]
    [InlineData(20000, 100, "等级已最高")]
    public void MergeIsRefusedWithoutChargeForTooLittleGoldOrLevel100(int gold, int level, string prompt)
    {
        Play.Start(Play.Save(gold, 1, (3, 0, level, 1)));
        // The gold text is captured so the refusal can be shown to charge nothing.
        var before = Play.Gold;
        Play.Drag("Canvas/UI/sword", Sword + "/look1");
        Assert.Equal(prompt, Play.Prompt());
        Assert.Equal(before, Play.Gold);
        Assert.Equal("Lv " + level, Play.Text("Canvas/UI/sword/messagePanel/heroLevel"));
    }

    [Fact]
    public void AnotherHerosCardDroppedOnAHeroDoesNothing()
    {
        Play.Start(Play.Save(1000, 2, (3, 0, 1, 1)));
        // Dropping the mage card on the sword hero must neither charge, level the mage nor put a
        // second hero into slot 3.
        Play.Drag("Canvas/UI/mage", Sword + "/look1");
        Assert.Equal("1K", Play.Gold);
        Assert.Equal("Lv 1", Play.Text("Canvas/UI/mage/messagePanel/heroLevel"));
        Assert.Equal(1, Play.Find("Canvas/Player/3").transform.childCount);
    }

    [Fact]
    public void Level25And50ChangeTheHerosLookAndShowABanner()
    {
        // Level 24 with gold for all 26 merges: 2400 for the first plus 100 × (25 + … + 49) =
        // 92500, so 94900 in all.
        Play.Start(Play.Save(100000, 1, (3, 0, 24, 1)));
        Play.Drag("Canvas/UI/sword", Sword + "/look1");
        Assert.Equal("swordsmen_2", Play.Find(Sword + "/look1").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal("00", Play.Find("Canvas/UI/HeroUp").GetComponent<Image>().sprite.name);
        Assert.Equal("sword_2", Play.Find("Canvas/UI/sword").GetComponent<Image>().sprite.name);
        // Twenty-five more merges carry the hero from 25 to 50, where its look, the banner and the
        // card sprite move to their third stage.
        for (int level = 25; level < 50; level++) Play.Drag("Canvas/UI/sword", Sword + "/look1");
        Assert.Equal("swordsmen_3", Play.Find(Sword + "/look1").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal("01", Play.Find("Canvas/UI/HeroUp").GetComponent<Image>().sprite.name);
        Assert.Equal("sword_3", Play.Find("Canvas/UI/sword").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void HeroDraggedToAnotherSlotMovesThereAndIsSaved()
    {
        Play.Start(Play.Save(1000, 2, (3, 0, 2, 1), (8, 1, 2, 1)));
        // Slot 8 holds hero type 1, so this drop is refused: slot 8 keeps one child and the sword
        // stays in slot 3.
        Play.Drag(Sword, "Canvas/Player/8");
        Assert.Equal(1, Play.Find("Canvas/Player/8").transform.childCount);
        Assert.NotNull(Play.Find(Sword));
        Play.Drag(Sword, "Canvas/Player/9");
        Assert.NotNull(Play.Find("Canvas/Player/9/swordsmen(Clone)"));
        Assert.Equal(0, Play.Find("Canvas/Player/3").transform.childCount);
        // The save records the sword, type 0, at its new slot 9.
        Assert.Contains("\"pos\":9,\"ismen\":0", File.ReadAllText(Play.SavePath));
    }
}
