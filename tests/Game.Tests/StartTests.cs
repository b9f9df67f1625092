/*
 * Checks how a game starts with and without a save, the newbie guide's timed and gated steps, a
 * save carried into a new game, the quit button, Android's back key, and the tip and banner
 * popups. Each test begins with Play.Start, so statics and the save folder start fresh. The guide
 * appears only when no save is given. Hero prices shown here follow 100 × the hero's level, passed
 * through the gold formatter.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1, 2, 13 and 14: the start, the newbie guide, save and quit, and the tips.</summary>
public class StartTests
{
    /// <summary>
    /// Card names of the five hero types, used to walk every card's price and level.
    /// </summary>
    static readonly string[] Heroes = { "sword", "shoter", "mage", "alchemist", "assassin" };
    /// <summary>
    /// Path of the guide instance under the UI, which is gone once the guide finishes.
    /// </summary>
    const string Guide = "Canvas/UI/NewbieGuide(Clone)";

    [Fact]
    public void WithoutASaveEveryHeroIsLevel1AndTheGuideShows()
    {
        // With no save there are 500 gold, every card is at level 1 priced 100, and the wave
        // counter is held at 10/10 while the guide shows.
        Play.Start();
        Assert.Equal("500", Play.Gold);
        foreach (var hero in Heroes)
        {
            Assert.Equal("100", Play.Text($"Canvas/UI/{hero}/price"));
            Assert.Equal("Lv 1", Play.Text($"Canvas/UI/{hero}/messagePanel/heroLevel"));
        }
        Assert.Equal("10/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
        Assert.StartsWith("欢迎来到", Play.Text(Guide + "/Promt/Text"));
    }

    [Fact]
    public void ASaveBringsBackItsHeroesGoldAndCheckpointWithWavesRunning()
    {
        // Sword level 12 sits in slot 7 and hero type 2, the mage, at level 40 in slot 3. Prices
        // therefore read 1.2K and 4K, and level 40 puts the mage's look in its second stage.
        Play.Start(Play.Save(2500, 4, (7, 0, 12, 1), (3, 2, 40, 1)));
        Assert.NotNull(Play.Find("Canvas/Player/7/swordsmen(Clone)"));
        Assert.Equal("mage_2", Play.Find("Canvas/Player/3/mage(Clone)/look1").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal("Lv 12", Play.Text("Canvas/UI/sword/messagePanel/heroLevel"));
        Assert.Equal("1.2K", Play.Text("Canvas/UI/sword/price"));
        Assert.Equal("4K", Play.Text("Canvas/UI/mage/price"));
        Assert.Equal("100", Play.Text("Canvas/UI/shoter/price"));
        Assert.Equal("2.5K", Play.Gold);
        Assert.Equal("4", Play.Text("Canvas/UI/monsterlevel"));
        Assert.Null(Play.Find(Guide));
        // With no guide the waves start at once, so the counter has moved to 9/10 and a monster
        // appears within a second.
        Assert.Equal("9/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
        Assert.True(Play.Until(() => BossController.AllMonster.Count > 0, 1));
    }

    [Fact]
    public void GuidePlaysThroughItsGatedStepsToTheWaves()
    {
        Play.Start();
        // Each wait below lands just past a guide step: a monster in Boss/8, then the drag prompt,
        // then the sword card unlocked and slot 0 fully opaque.
        Play.Wait(4.1f);
        Assert.NotNull(Play.Find("Canvas/Boss/8/5(Clone)"));
        Play.Wait(2);
        Assert.Contains("拖拽", Play.Text(Guide + "/Promt/Text"));
        Play.Wait(4.6f);
        Assert.False(Play.Find("Canvas/UI/sword/lock").activeSelf);
        Assert.Equal(1, Play.Find("Canvas/Player/0").GetComponent<Image>().color.a);
        // After ten seconds with no drag, the halo hint shows and glides onto halo_1 within 1.2 s.
        Play.Wait(10);
        Assert.True(Play.Find(Guide + "/halo_1").activeSelf);
        // The halo glides all the way to halo_1, over and over.
        var halo = Play.Find(Guide + "/halo").transform;
        Assert.True(Play.Until(() => halo.position == Play.Find(Guide + "/halo_1").transform.position, 1.2f));
        // The guided deploy takes 100 of the starting 500.
        Play.Drag("Canvas/UI/sword", "Canvas/Player/7");
        Play.Wait(0.6f);
        Assert.Equal("400", Play.Gold);
        Assert.StartsWith("恭喜！今晚有烤乳猪吃了", Play.Text(Guide + "/Promt/Text"));
        Play.Wait(4.1f);
        Assert.Contains("合并", Play.Text(Guide + "/Promt/Text"));
        // The merge step also waits, and the waves are still held at 10/10.
        Play.Wait(10);
        Assert.True(Play.Find(Guide + "/halo_1").activeSelf);
        Assert.Equal("10/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
        // The guided merge costs the level-1 price of 100, leaving 300. The guide then closes and
        // the waves begin.
        Play.Drag("Canvas/UI/sword", "Canvas/Player/7/swordsmen(Clone)/look1");
        Assert.Equal("300", Play.Gold);
        Play.Wait(0.1f);
        Assert.StartsWith("哇！太棒了！", Play.Text(Guide + "/Promt/Text"));
        Play.Wait(2.2f);
        Assert.Null(Play.Find(Guide));
        Assert.Equal("9/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
    }

    [Fact]
    public void SaveFileRoundTripsThroughANewGame()
    {
        // 1000 gold minus 200 to deploy and 100 to merge from level 1 leaves 700. The reloaded
        // game must restore that gold along with the hero, its level and checkpoint 5.
        Play.Start(Play.Save(1000, 5));
        Play.Drag("Canvas/UI/shoter", "Canvas/Player/4");
        Play.Drag("Canvas/UI/shoter", "Canvas/Player/4/shoter(Clone)/look1");
        var saved = File.ReadAllText(Play.SavePath);
        // Starting again resets every static, so everything that survives comes from the save
        // text.
        Play.Start(saved);
        Assert.NotNull(Play.Find("Canvas/Player/4/shoter(Clone)"));
        Assert.Equal("Lv 2", Play.Text("Canvas/UI/shoter/messagePanel/heroLevel"));
        Assert.Equal("700", Play.Gold);
        Assert.Equal("5", Play.Text("Canvas/UI/monsterlevel"));
        Assert.False(Play.Find("Canvas/UI/shoter/lock").activeSelf);
    }

    [Fact]
    public void QuitButtonSavesAndQuits()
    {
        Play.Start(Play.Save(1000, 2));
        Play.Drag("Canvas/UI/mage", "Canvas/Player/4");
        // Deleting the file shows that the button itself writes the save.
        File.Delete(Play.SavePath);
        Play.Click("Canvas/UI/SaveGame");
        Assert.True(Application.isQuitting);
        Assert.Contains("\"pos\":4,\"ismen\":2", File.ReadAllText(Play.SavePath));
    }

    [Fact]
    public void OnAndroidTheBackKeySavesAndQuits()
    {
        Play.Start(Play.Save(1000, 2));
        // On the default platform Escape does nothing. Only after the platform is set to Android
        // does it save and quit.
        EventSystem.Key(KeyCode.Escape);
        Assert.False(Application.isQuitting);
        Application.platform = RuntimePlatform.Android;
        EventSystem.Key(KeyCode.Escape);
        Assert.True(Application.isQuitting);
        Assert.Contains("\"CheckPoint\":2", File.ReadAllText(Play.SavePath));
    }

    [Fact]
    public void TipsShowAndAnyClickClosesTipAndBanner()
    {
        Play.Start(Play.Save(10000, 1, (3, 0, 24, 1)));
        // Clicking empty slot 5 shows a tip that hides by itself within 2.1 s.
        Play.Click("Canvas/Player/5");
        Assert.Equal("碰到了", Play.Prompt());
        Play.Wait(2.1f);
        Assert.Null(Play.Prompt());
        // Btn_6 opens the sword's first skill text.
        Play.Click("Canvas/UI/sword/messagePanel/Btn_6");
        Assert.True(Play.Find("Canvas/UI/SkillShow").activeSelf);
        Assert.Equal(UIManager.HeroSkill[0].oneSkill, Play.Text("Canvas/UI/SkillShow/Text"));
        // The merge to level 25 closes the skill text and shows the first-stage banner, which a
        // click on Cards then closes.
        Play.Drag("Canvas/UI/sword", "Canvas/Player/3/swordsmen(Clone)/look1");
        Assert.False(Play.Find("Canvas/UI/SkillShow").activeSelf);
        Assert.True(Play.Find("Canvas/UI/HeroUp").activeSelf);
        Assert.Equal("00", Play.Find("Canvas/UI/HeroUp").GetComponent<Image>().sprite.name);
        Play.Click("Canvas/Cards");
        Assert.False(Play.Find("Canvas/UI/HeroUp").activeSelf);
    }
}
