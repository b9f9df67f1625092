/*
 * Runs the game headless through the Play helpers: every test first calls Play.Start with a save
 * built by Play.Save, then moves time on with Wait or with Until, whose result the tests assert as
 * the condition having come true within the given seconds. State is read back from the scene by
 * path and from static lists and tables such as BossController.AllMonster and
 * UIManager.HeroLvelUpGold. Some tests edit those tables right after Play.Start to take chance out
 * of a hit. Boss and BossWave both work on the boss slot "Canvas/Boss/7".
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 5, 6, 7, 16 and 19: battle, waves and bosses, retreat and re-challenge, sound, MiniMonster.</summary>
public class BattleTests
{
    /// <summary>
    /// Tests compare the result with null to tell whether that boss has come or has gone.
    /// </summary>
    static GameObject Boss(string name) => Play.Find("Canvas/Boss/7/" + name + "(Clone)");

    /// <summary>Runs until the boss has slid in and can be hit.</summary>
    static bool BossIn(string name, float seconds) => Play.Until(() => BossController.AllMonster.Exists(m => m.name == name + "(Clone)"), seconds);

    /// <summary>
    /// This is the bar's fraction from 0 to 1, as the Slider clamps it, not hit points; 0 means the
    /// monster is dead.
    /// </summary>
    static float Hp(GameObject monster) => monster.GetComponent<Moster>().HpBar.GetComponent<Slider>().value;

    /// <summary>Brings on the boss wave at once.</summary>
    static void BossWave()
    {
        // WaveTime is set and BossGetAgin called only after this wait; the boss counts as in once
        // the newest child of slot 7 carries the Wall tag, which Until allows 1.1 s for.
        Play.Wait(0.7f);
        UIManager.WaveTime = 9;
        BossController.Instance.BossGetAgin();
        var slot = Play.Find("Canvas/Boss/7").transform;
        Play.Until(() => slot.childCount > 0 && slot.GetChild(slot.childCount - 1).tag == "Wall", 1.1f);
    }

    [Fact]
    public void HeroesHitMonstersForGoldAndTheDeadFadeAway()
    {
        // A level-2 shooter deals 30 (70 on a crit); wave monsters at checkpoint 1 have 30 HP.
        Play.Start(Play.Save(0, 1, (7, 1, 2, 1)));
        Assert.True(Play.Until(() => BossController.AllMonster.Count == 3, 1));
        var monsters = BossController.AllMonster.ToList();
        // A normal hit of 30 and a crit of 70 both kill a 30 HP monster, and either way the test
        // expects the first payout to be 30.
        Assert.True(Play.Until(() => Play.Gold != "0", 3));
        Assert.Equal("30", Play.Gold);
        var dead = monsters.Single(m => Hp(m) == 0);
        // The damage number is taken as the second-to-last child of the dead monster.
        var number = dead.transform.GetChild(dead.transform.childCount - 2).GetComponent<Text>();
        // The @ suffix marks a crit, as the interval test below also expects.
        Assert.Contains(number.text, new[] { "-30", "-70@" });
        var arrow = Play.Find("Canvas/AllButtle/arrow(Clone)");
        // The arrow's huo child turning active is the burst.
        Assert.True(Play.Until(() => arrow.transform.Find("huo").gameObject.activeSelf, 1));
        Play.Wait(1);
        // One second on, the number is expected to have risen 100 units above the monster and
        // faded to alpha 0.
        Assert.Equal(dead.transform.position.y + 100, number.transform.position.y, 2);
        Assert.Equal(0, number.color.a);
        Play.Wait(0.6f);
        // Another 0.6 s finds the monster's image partway through its fade, alpha strictly between
        // 0 and 1.
        Assert.InRange(dead.GetComponent<Image>().color.a, 0.01f, 0.99f);
        // The test relies on destroyed objects comparing equal to null, as Unity objects do.
        Assert.True(Play.Until(() => dead == null && arrow == null, 2));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachHeroTypeAttacksAtItsTablesIntervalAndCritChance(int type)
    {
        // The test expects 7 or 8 animator triggers in 4 s, one about every 0.5 s with this type's
        // _s at 50, and _v at 100 makes every hit a crit, so every hit text is "-50@". The other
        // types' columns get 0 and 100, so reading the wrong column would show neither crits nor
        // that pace.
        Play.Start(Play.Save(0, 100, (7, type, 1, 1)));
        var row = UIManager.HeroLvelUpGold[1];
        (row.swordsmen_v, row.shoter_v, row.mage_v, row.alchemist_v, row.thieves_v) = (0, 0, 0, 0, 0);
        (row.swordmen_s, row.shoter_s, row.mage_s, row.alchemist_s, row.thieves_s) = (100, 100, 100, 100, 100);
        // The arrays follow the type order 0 to 4, and GetField needs the names exactly as
        // HeroLevel declares them.
        var v = new[] { "swordsmen_v", "shoter_v", "mage_v", "alchemist_v", "thieves_v" }[type];
        var s = new[] { "swordmen_s", "shoter_s", "mage_s", "alchemist_s", "thieves_s" }[type];
        typeof(HeroLevel).GetField(v).SetValue(row, 100);
        typeof(HeroLevel).GetField(s).SetValue(row, 50);
        Assert.True(Play.Until(() => BossController.AllMonster.Count > 0, 1));
        var model = Play.Find("Canvas/Player/7").transform.GetChild(0);
        Play.Wait(4);
        Assert.InRange(model.Find("look1").GetComponent<Animator>().triggers.Count, 7, 8);
        // Crit damage at level 1 is 50.
        var hits = Play.Texts("Canvas/Boss");
        Assert.NotEmpty(hits);
        Assert.All(hits, t => Assert.Equal("-50@", t));
    }

    [Fact]
    public void WavesLeadToABossWhoseKillRaisesTheCheckpointAndAllowsAnotherHero()
    {
        Play.Start(Play.Save(0, 1, (7, 1, 30, 1)));
        Assert.True(Play.Until(() => Boss("treeSpirit_Boss") != null, 90));
        Assert.Equal("0/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
        // 300 at checkpoint 1, in line with the 300 × checkpoint the next theory checks.
        Assert.Equal(300, Boss("treeSpirit_Boss").GetComponent<Moster>().MosterHp);
        Play.Wait(0.1f);
        // 0.1 s after the boss appears the countdown shows 00:14, matching the test below, where
        // the boss is still there at 14.5 s and gone by 15.1 s.
        Assert.Equal("00:14", Play.Text("Canvas/Boss/7/treeSpirit_Boss(Clone)/BossTomeTxt"));
        Assert.True(Play.Until(() => Play.Prompt() != null, 3));
        Assert.Equal("哟！你那么快就帮我找到第二个伙伴啦！好开心！！！ps：但愿不要是那糟老头。", Play.Prompt());
        // The new checkpoint is written to the save file as soon as the prompt shows.
        Assert.Contains("\"CheckPoint\":2", System.IO.File.ReadAllText(Play.SavePath));
        Assert.True(Play.Until(() => Play.Text("Canvas/UI/monsterlevel") == "2", 2));
        Assert.Equal("9/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
    }

    [Theory]
    [InlineData(3, "werewolf_Boss")]
    [InlineData(4, "treeSpirit_Boss")]
    [InlineData(5, "wildboar_Boss")]
    public void WavesFollowTheTableAndTheBossFollowsTheCheckpoint(int checkPoint, string boss)
    {
        Play.Start(Play.Save(0, checkPoint));
        // The first wave of a checkpoint comes from the row whose checkout is checkPoint % 6 and
        // whose id is 1; for 3, 4 and 5 that key equals the checkpoint.
        var row = UIManager.mosterPosDic.Values.Single(r => r.checkout == checkPoint % 6 && r.id == 1);
        for (int j = 0; j < 15; j++)
        {
            var slot = Play.Find("Canvas/Boss/" + j).transform;
            // Each of the 15 slots holds one clone of the row's monster, or nothing where the row
            // says "0".
            Assert.Equal(row.moster[j] == "0" ? 0 : 1, slot.childCount);
            if (row.moster[j] != "0") Assert.Equal(row.moster[j] + "(Clone)", slot.GetChild(0).name);
        }
        BossWave();
        // For example, the werewolf at checkpoint 3 should have 900 HP.
        Assert.Equal(300 * checkPoint, Boss(boss).GetComponent<Moster>().MosterHp);
    }

    [Fact]
    public void BossLeavesWhenItsCountdownRunsOutAndTheWavesStartAgain()
    {
        // The save has no heroes, so nothing can damage the boss before its time runs out.
        Play.Start(Play.Save(0, 3));
        BossWave();
        var boss = Boss("werewolf_Boss");
        Play.Wait(14.5f);
        Assert.Contains(boss, BossController.AllMonster);
        Play.Wait(0.6f);
        Assert.DoesNotContain(boss, BossController.AllMonster);
        Assert.True(Play.Until(() => boss == null, 3));
        // Having failed, the player is set back to wave 9 of 10 and the checkpoint stays 3.
        Assert.Equal("9/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
        Assert.Equal("3", Play.Text("Canvas/UI/monsterlevel"));
    }

    [Fact]
    public void RetreatShowsTheBossButtonWhichClearsTheFieldAndBringsTheBossBack()
    {
        // Checkpoint 10 brings the tree spirit, the same boss the theory above expects at
        // checkpoint 4.
        Play.Start(Play.Save(0, 10, (7, 1, 30, 1)));
        Assert.True(BossIn("treeSpirit_Boss", 90));
        var boss = Boss("treeSpirit_Boss");
        Play.Click("Canvas/UI/BossGo");
        Assert.True(Play.Find("Canvas/Boss/BossGet").activeSelf);
        Assert.True(Play.Find("Canvas/Boss/BossIdImg").activeSelf);
        Assert.Equal("1/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
        Play.Click("Canvas/Boss/BossGet");
        Play.Wait(0.1f);
        Assert.True(boss == null);
        Assert.False(Play.Find("Canvas/Boss/BossGet").activeSelf);
        Assert.True(Play.Until(() => Boss("treeSpirit_Boss") != null, 1.5f));
        Assert.Equal("0/10 波", Play.Text("Canvas/UI/levelSlider/Text"));
    }

    [Theory]
    [InlineData("MoreGoldImg")]
    [InlineData("AtteckImg")]
    public void MoreGoldAndTheAttackBuffDoubleWhatHitsPay(string buff)
    {
        // The attack buff doubles the hit itself: 60 of the monster's 90 HP.
        Play.Start(Play.Save(0, 3, (7, 1, 2, 1)));
        // Zeroing the level-2 shooter's _v takes crits out, so each hit is 30 and either buff must
        // turn the first payout into 60.
        UIManager.HeroLvelUpGold[2].shoter_v = 0;
        Play.Click("Canvas/UI/" + buff);
        Assert.True(Play.Until(() => Play.Gold != "0", 3));
        Assert.Equal("60", Play.Gold);
    }

    [Fact]
    public void ProjectilesBurstWhereTheyWereAimedAndOneWithoutATargetGoesQuietly()
    {
        Play.Start(Play.Save(0, 1));
        Assert.True(Play.Until(() => BossController.AllMonster.Count > 0, 1));
        var monster = BossController.AllMonster[0].transform;
        var arrow = Shoot<ButtleRun>("arrow");
        var bottle = Shoot<bottlerun>("bottle");
        arrow.MonsterPos = bottle.MonsterPos = monster;
        var stray = Shoot<ButtleRun>("arrow");
        // Script exceptions are reported on Console.Error, so capturing it lets the test assert
        // that none was thrown; finally restores the stream even when Wait fails.
        var errors = new System.IO.StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(errors);
        try
        {
            Play.Wait(0.1f);
            // The monster moves off while they fly, as a boss does when its time runs out.
            monster.DOLocalMoveY(1500, 0.3f);
            Play.Wait(0.5f);
        }
        finally { System.Console.SetError(stderr); }
        Assert.True(arrow.huo.activeSelf);
        Assert.True(bottle.huo.activeSelf);
        // The stray shot, with no MonsterPos, is expected to be destroyed without logging any
        // error.
        Assert.True(stray == null);
        Assert.Equal("", errors.ToString());
    }

    /// <summary>
    /// The prefab is registered as a GameObject, so Instantiate returns the cloned GameObject and
    /// the cast holds.
    /// </summary>
    static T Shoot<T>(string name) where T : Component
    {
        var shot = (GameObject)Object.Instantiate(Resources.Load("Prefabs/buttle/" + name));
        shot.transform.SetParent(PlayerController.Instance.AllButtle);
        return shot.GetComponent<T>();
    }

    [Fact]
    public void EachEventPlaysItsClip()
    {
        Play.Start(Play.Save(1000, 1, (3, 0, 1, 1)));
        var played = Play.Find("AudioManger").GetComponent<AudioSource>().played;
        Assert.True(Play.Until(() => played.Count >= 2, 3));
        // Within 3 s the first two clips played are expected to be "0" and then "5".
        Assert.Equal(new[] { "0", "5" }, played.Select(c => c.name).Take(2));
        Play.Drag("Canvas/UI/sword", "Canvas/Player/3/swordsmen(Clone)/look1");
        Assert.Equal("6", played.Last().name);
    }

    [Fact]
    public void MiniMonsterTakesHitsAfterHalfASecondPaysGoldAndFadesOutAtZero()
    {
        Play.Start(Play.Save(0, 1));
        // A MiniMonster is built by hand with the children it uses: HP bar, damage number,
        // background and animator.
        var go = Scene.Make(Play.Find("Canvas/Boss/0").transform, "mini", 0, 0, typeof(Image));
        var mini = go.AddComponent<MiniMonster>();
        mini.HpBar = Scene.Make(go.transform, "HpBar", 0, 0, typeof(Slider));
        mini.ReduceHp = Scene.Make(go.transform, "ReduceHp", 0, 0, typeof(Text)).GetComponent<Text>();
        mini.HPBg = Scene.Make(go.transform, "HPBg", 0, 0, typeof(Image)).GetComponent<Image>();
        var anim = Scene.Make(go.transform, "anim", 0, 0, typeof(Animator)).GetComponent<Animator>();
        mini.MosterHp = 50;
        Play.Wait(0.1f);
        mini.Damage(30);
        Play.Wait(0.4f);
        // 0.4 s after Damage nothing has been paid; by 0.55 s the 30 is paid, so the hit lands at
        // about half a second.
        Assert.Equal("0", Play.Gold);
        Play.Wait(0.15f);
        Assert.Equal("30", Play.Gold);
        // The bar reads (50 − 30) / 50 = 0.4.
        Assert.Equal(0.4f, mini.HpBar.GetComponent<Slider>().value, 3);
        Play.Wait(0.25f);
        Assert.Contains("-30", Play.Texts("Canvas/Boss/0/mini"));
        mini.Damage(30);
        Play.Wait(0.6f);
        // Only 20 HP remain, so the second hit pays 20 and brings the gold to 30 + 20 = 50.
        Assert.Equal("50", Play.Gold);
        Assert.Equal(0, mini.HpBar.GetComponent<Slider>().value);
        Assert.Contains("Death", anim.triggers);
        Assert.True(Play.Until(() => go == null, 2.5f));
    }
}
