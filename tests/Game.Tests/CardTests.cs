/*
 * Deals cards by clicking a refresh button until the newest card under Canvas/Cards fits, then
 * drags it with EventSystem.Drag onto a hero slot and checks the buff flags, icons and prompts
 * that follow. Deal seeds UnityEngine.Random with 7 first, so the clicks repeat the same sequence
 * of draws from that generator on every run, and it gives up with null after 500 clicks. The hero
 * card test checks the portrait chosen for the hero level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 11, the cards, and the hero card's portrait.</summary>
public class CardTests
{
    static Transform Cards => Play.Find("Canvas/Cards").transform;

    /// <summary>Clicks the refresh button until it deals a card that fits.</summary>
    static GameObject Deal(string button, System.Func<GameObject, bool> fits)
    {
        Random.InitState(7);
        for (int i = 0; i < 500; i++)
        {
            int before = Cards.childCount;
            Play.Click(button);
            // A card only counts when the click added one, and the newest card is the last child.
            if (Cards.childCount > before && fits(Cards.GetChild(Cards.childCount - 1).gameObject)) return Cards.GetChild(Cards.childCount - 1).gameObject;
        }
        return null;
    }

    [Fact]
    public void MoreGoldCardFiresItsBuffOnceAndItsBuyButtonBringsItBack()
    {
        Play.Start(Play.Save(1000, 2));
        var card = Deal("Canvas/Refreshcard", c => c.GetComponent<SkillDrag>()?.SkillIdex == 3);
        Play.Wait(0.1f);
        Assert.True(card.transform.Find("MoreGold").gameObject.activeSelf);
        // Dropping the card back on Cards must not fire the buff.
        EventSystem.Drag(card, Cards.gameObject);
        Assert.False(UIManager.IsMoreGold);
        EventSystem.Drag(card, Play.Find("Canvas/Player/3"));
        Assert.True(UIManager.IsMoreGold);
        Assert.False(card.transform.Find("MoreGold").gameObject.activeSelf);
        // A second drop while the buff is running gives the "请稍后使用" prompt instead.
        EventSystem.Drag(card, Play.Find("Canvas/Player/3"));
        Assert.Equal("请稍后使用", Play.Prompt());
        Play.Click("Canvas/Cards/" + card.name + "/buyBtn");
        Assert.True(card.transform.Find("MoreGold").gameObject.activeSelf);
        Assert.False(card.transform.Find("buyBtn").gameObject.activeSelf);
        // 15.1 s later the gold buff has ended.
        Play.Wait(15.1f);
        Assert.False(UIManager.IsMoreGold);
    }

    [Fact]
    public void SkillCardLeftAtThePrefabValueIsTheViolentCardAndStartsTheSpeedBuffOnce()
    {
        Play.Start(Play.Save(1000, 2, (3, 0, 1, 1)));
        var card = Deal("Canvas/Refreshcard1", c => c.GetComponent<SkillDrag>() != null);
        Play.Wait(0.1f);
        Assert.True(card.transform.Find("violent").gameObject.activeSelf);
        EventSystem.Drag(card, Play.Find("Canvas/Player/3"));
        Assert.True(UIManager.IsAttackSpeed);
        // Firing the violent card also puts a violent(Clone) effect under the hero model on slot
        // 3.
        Assert.NotNull(Play.Find("Canvas/Player/3").transform.GetChild(0).Find("violent(Clone)"));
        EventSystem.Drag(card, Play.Find("Canvas/Player/3"));
        Assert.Equal("请稍后使用", Play.Prompt());
    }

    [Fact]
    public void HeroCardPortraitFollowsTheHeroLevel()
    {
        Play.Start(Play.Save(1000, 2, (2, 0, 25, 1)));
        var card = Deal("Canvas/Refreshcard1", c => c.GetComponent<HeroCard>()?.HeroId == 0);
        Play.Wait(0.1f);
        // A type-0 hero at level 25 is expected to get the sword_3 portrait.
        Assert.Equal("sword_3", card.transform.Find("hero").GetComponent<Image>().sprite.name);
    }
}
