/*
 * Builds the game's scene and prefabs in code. Build first registers every prefab with Resources
 * under the path the scripts load it by. It then creates the Canvas hierarchy, fills each script's
 * public fields with the objects made for it, and wires buttons to script methods. Every object
 * goes through Make, and Off hides an object and hands it back. Find resolves the slash paths the
 * host's commands name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What Unity would load from its asset files: the scene and the prefabs, built in code with every
/// name, tag, component and inspector reference that the scripts look up. The art is left out.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Both arrays are indexed by the same hero number (isMen 0 to 4). Heroes names the hero panels
    /// under UI, and Models names the model prefabs and their animator controllers. The two differ
    /// only at index 0.
    /// </summary>
    static readonly string[] Heroes = { "sword", "shoter", "mage", "alchemist", "assassin" };
    static readonly string[] Models = { "swordsmen", "shoter", "mage", "alchemist", "assassin" };

    public static void Build()
    {
        BuildPrefabs();
        // The canvas is placed at half its 1080 by 1920 size, so a rect centred on it covers the
        // points from the origin to (1080, 1920).
        var canvas = Make(null, "Canvas", 540, 960).transform;
        ((RectTransform)canvas).sizeDelta = new Vector2(1080, 1920);

        // Make adds the AudioSource before AudioManger is added, so it is already on the object
        // when AudioManger arrives. The fifteen clips, named 0 to 14, fill allSourse in that
        // order.
        var audio = Make(null, "AudioManger", 0, 0, typeof(AudioSource)).AddComponent<AudioManger>();
        for (int i = 0; i < 15; i++) audio.allSourse.Add(new AudioClip { name = i.ToString() });

        var boss = Make(canvas, "Boss", 0, 450).AddComponent<BossController>();
        // Fifteen boss positions form a grid of five columns and three rows, with x = -360 + 180 *
        // (i % 5) and y = 200 - 150 * (i / 5). So i = 7 sits at (0, 50) and i = 14 at (360, -100).
        for (int i = 0; i < 15; i++) boss.bossPos.Add(Make(boss.transform, i.ToString(), -360 + 180 * (i % 5), 200 - 150 * (i / 5)).transform);
        boss.BossGet = Off(Make(boss.transform, "BossGet", 0, -300, typeof(Button))).GetComponent<Button>();
        boss.BossIdImg = Off(Make(boss.transform, "BossIdImg", 0, 300));

        // Clicking Player runs PlayerController.OnClick through its Button. EventSystem.Click
        // reaches that Button by walking up from any slot, since the slots carry only Images.
        var player = Make(canvas, "Player", 0, -250, typeof(Button)).AddComponent<PlayerController>();
        Wire(player.gameObject, player.OnClick);
        for (int i = 0; i < 15; i++)
        {
            // The slots use the same five-by-three grid, with rows at y 150, 0 and -150. Each slot
            // is 150 by 150, tagged Pos and has a fully transparent Image. Its name equals its
            // index in ShotPos, so Canvas/Player/3 is ShotPos[3].
            var slot = Make(player.transform, i.ToString(), -360 + 180 * (i % 5), 150 - 150 * (i / 5), typeof(Image));
            slot.tag = "Pos";
            ((RectTransform)slot.transform).sizeDelta = new Vector2(150, 150);
            slot.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            player.ShotPos.Add(slot.transform);
        }
        player.AllButtle = Make(canvas, "AllButtle", 0, 0).transform;

        // The hero panels come before UIManager, so that their Start sets each hero's level first.
        var ui = Make(canvas, "UI", 0, 0).transform;
        var panels = new List<GameObject>();
        var prices = new List<Text>();
        // HeroPanel appends each panel's price label to prices, so prices[i] belongs to hero i.
        // The five assignments below depend on the order of Heroes.
        for (int i = 0; i < 5; i++) panels.Add(HeroPanel(ui, i, prices));
        var m = ui.gameObject.AddComponent<UIManager>();
        m.HeroAttribute = panels;
        m.SwordSpriceTxt = prices[0];
        m.ShoterApriceTxt = prices[1];
        m.MageSpriceTxt = prices[2];
        m.AlchemistTxt = prices[3];
        m.AssassinTxt = prices[4];
        m.GoldText = Label(ui, "Gold", 0, 900);
        m.monsterlevel = Label(ui, "monsterlevel", -100, 850);
        m.nextmosterlevel = Label(ui, "nextmosterlevel", 100, 850);
        m.levelSlider = Make(ui, "levelSlider", 0, 800, typeof(Slider));
        Label(m.levelSlider.transform, "Text", 0, 0);
        var levels = Make(ui, "levelimg", 0, 760).transform;
        // Ten hidden level markers, named 0 to 9, sit 60 apart from x -270 to 270 and are added to
        // levelimg in the same order.
        for (int i = 0; i < 10; i++) m.levelimg.Add(Off(Make(levels, i.ToString(), -270 + 60 * i, 0)));
        m.AtteckImg = BuffButton(ui, "AtteckImg", -300);
        m.AtteckSpeedImg = BuffButton(ui, "AtteckSpeedImg", 0);
        m.MoreGoldImg = BuffButton(ui, "MoreGoldImg", 300);
        m.PromptImg = Off(Make(ui, "PromptImg", 0, 0));
        Label(m.PromptImg.transform, "Text", 0, 0);
        m.SkillShow = Off(Make(ui, "SkillShow", 0, 100));
        Label(m.SkillShow.transform, "Text", 0, 0);
        m.HeroUp = Off(Make(ui, "HeroUp", 1000, -500, typeof(Image)));
        Wire(Make(ui, "BossGo", 450, 850, typeof(Button)), boss.BossGo);
        Wire(Make(ui, "SaveGame", -450, 850, typeof(Button)), m.SaveGame);

        var cards = Make(canvas, "Cards", 0, -650);
        cards.tag = "collection";
        var cardManger = cards.AddComponent<CardManger>();
        Wire(Make(canvas, "Refreshcard", -450, -650, typeof(Button)), cardManger.Refreshcard);
        Wire(Make(canvas, "Refreshcard1", 450, -650, typeof(Button)), cardManger.Refreshcard1);

        var shot = Make(canvas, "Shot", 0, 0);
        // Shot and Mage each get a panel from StatPanel, so both panels have the same child names
        // under Canvas/Shot/messagePanel and Canvas/Mage/messagePanel.
        shot.AddComponent<Shot>().messagePanel = StatPanel(shot.transform);
        var magePanel = Make(canvas, "Mage", 0, 0);
        magePanel.AddComponent<mage>().messagePanel = StatPanel(magePanel.transform);
    }

    /// <summary>An object by its path, such as Canvas/Player/3; null when there is none.</summary>
    public static GameObject Find(string path)
    {
        // The path splits at the first slash only. The first name is looked up as a root with
        // GameObject.Find, and the rest goes whole to Transform.Find. So Canvas/Player/3 finds
        // Canvas and then its child path Player/3, and a path with no slash returns the root
        // itself.
        var parts = path.Split('/', 2);
        var root = GameObject.Find(parts[0]);
        if (root == null || parts.Length == 1) return root;
        var found = root.transform.Find(parts[1]);
        return found == null ? null : found.gameObject;
    }

    /// <summary>A named child with components, at a local position.</summary>
    public static GameObject Make(Transform parent, string name, float x, float y, params Type[] components)
    {
        // Each object gets a 100 by 100 sizeDelta unless the caller resizes it. Components are
        // added in the order given, which is the order EventSystem's Nearest searches them.
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 100);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Text Label(Transform parent, string name, float x, float y) => Make(parent, name, x, y, typeof(Text)).GetComponent<Text>();

    /// <summary>Wires a public method to the object's button, as the inspector does.</summary>
    static void Wire(GameObject button, UnityAction call) => button.GetComponent<Button>().onClick.AddPersistentListener(call);

    static GameObject HeroPanel(Transform ui, int isMen, List<Text> prices)
    {
        // Panels for heroes 0 to 4 stand in a row at x -400, -200, 0, 200 and 400, with y -820.
        // Each panel's messagePanel child sits 500 above it.
        var go = Make(ui, Heroes[isMen], -400 + 200 * isMen, -820, typeof(Image), typeof(CanvasGroup));
        Make(go.transform, "lock", 0, 0);
        Off(Make(go.transform, "remind", 40, 40));
        prices.Add(Label(go.transform, "price", 0, -60));
        var panel = Make(go.transform, "messagePanel", 0, 500).transform;
        foreach (var name in new[] { "heroLevel", "baseDamageTxt", "critDamageTxt" }) Label(panel, name, 0, 0);
        Make(panel, "icon", 0, 0, typeof(Image));
        // Each upgrade button holds a hidden remind marker, its text, gold and level labels, and
        // an inner BgBtn button. Clicking a BgBtn path uses BgBtn's own Button, since Nearest
        // stops at the first Button it finds.
        foreach (var (button, text, gold) in new[] { ("damageBtn", "damageTxt", "damageGoldTxt"), ("PctDamageBtn", "PctDamageTxt", "PctdamageGoldTxt"),
            ("critBtn", "critTxt", "critGoldTxt"), ("PctCritBtn", "PctCritTxt", "PctCritGoldTxt"), ("PctSkillBtn", "PctSkillTxt", "PctSkillGoldTxt") })
        {
            var b = Make(panel, button, 0, 0, typeof(Button)).transform;
            Off(Make(b, "remind", 0, 0));
            Label(b, text, 0, 0);
            Label(b, gold, 0, 0);
            Label(b, "level", 0, 0);
            Make(b, "BgBtn", 0, 0, typeof(Button));
        }
        for (int i = 6; i <= 9; i++)
        {
            var b = Make(panel, "Btn_" + i, 0, 0, typeof(Button));
            if (i == 6) Make(b.transform, "lock", 0, 0);
        }
        // Every panel gets a swordsmen and a UGUIDrag component, each told its hero number, only
        // after all the panel's children exist.
        var s = go.AddComponent<swordsmen>();
        s.IsMen = isMen;
        s.messagePanel = panel.gameObject;
        go.AddComponent<UGUIDrag>().isMen = isMen;
        return go;
    }

    static Button BuffButton(Transform ui, string name, float x)
    {
        var go = Make(ui, name, x, -550, typeof(Button));
        Off(Make(go.transform, "Time", 0, 0, typeof(Text)));
        Off(Make(go.transform, "blackImg", 0, 0, typeof(Image)));
        return go.GetComponent<Button>();
    }

    /// <summary>The Shot and mage panels' labels and buttons.</summary>
    static GameObject StatPanel(Transform parent)
    {
        var panel = Make(parent, "messagePanel", 0, 0).transform;
        Label(panel, "heroLevel", 0, 0);
        Label(panel, "growUp", 0, 0);
        foreach (var (button, text) in new[] { ("damageBtn", "damageTxt"), ("PctDamageBtn", "PctDamageTxt"), ("critBtn", "critTxt"), ("PctCritBtn", "PctCritTxt") })
            Label(Make(panel, button, 0, 0, typeof(Button)).transform, text, 0, 0);
        return panel.gameObject;
    }

    static void BuildPrefabs()
    {
        // Resources.Register makes each object loadable by its path. The model prefabs go under
        // the Models names and monsters 1 to 5 are plain monsters, while the three boss monsters
        // carry the Wall tag.
        for (int i = 0; i < 5; i++) Resources.Register("Prefabs/model/" + Models[i], Model(i));
        for (int i = 1; i <= 5; i++) Resources.Register("Prefabs/monster/" + i, Monster(false));
        foreach (var name in new[] { "werewolf_Boss", "treeSpirit_Boss", "wildboar_Boss" }) Resources.Register("Prefabs/monster/" + name, Monster(true));
        // Each projectile has a child named arrow and a hidden child named huo. These are handed
        // to bottlerun for bottle and to ButtleRun for the rest.
        foreach (var name in new[] { "arrow", "mageButtle", "fire", "bottle" })
        {
            var go = Make(null, name, 0, 0);
            var arrow = Make(go.transform, "arrow", 0, 0);
            var huo = Off(Make(go.transform, "huo", 0, 0));
            if (name == "bottle")
            {
                var run = go.AddComponent<bottlerun>();
                (run.arrow, run.huo) = (arrow, huo);
            }
            else
            {
                var run = go.AddComponent<ButtleRun>();
                (run.arrow, run.huo) = (arrow, huo);
            }
            Resources.Register("Prefabs/buttle/" + name, go);
        }

        var heroCard = Make(null, "hero", 0, 0);
        heroCard.AddComponent<HeroCard>().hero = Make(heroCard.transform, "hero", 0, 0, typeof(Image));
        Off(Make(heroCard.transform, "shoter", 0, 0));
        Resources.Register("Prefabs/card/hero", heroCard);
        var medicine = Make(null, "Medicine", 0, 0);
        Off(Make(medicine.transform, "Exp", 0, 0));
        Off(Make(medicine.transform, "power", 0, 0));
        Resources.Register("Prefabs/card/Medicine", medicine);
        var skill = Make(null, "Skill", 0, 0, typeof(CanvasGroup));
        var drag = skill.AddComponent<SkillDrag>();
        // SkillIdex is fixed at 1 on the prefab. The five skill markers and the buy button start
        // hidden, and the buy button calls SkillDrag.BuyOnClick.
        drag.SkillIdex = 1;
        foreach (var name in new[] { "MoreGold", "violent", "wild", "ShoterSkill", "SwordSkill" }) Off(Make(skill.transform, name, 0, 0));
        drag.buyBtn = Off(Make(skill.transform, "buyBtn", 0, -60, typeof(Button)));
        Wire(drag.buyBtn, drag.BuyOnClick);
        Resources.Register("Prefabs/card/Skill", skill);

        var guide = Make(null, "NewbieGuide", 0, 0).AddComponent<NewbieGuide>();
        guide.BlackBg = Off(Make(guide.transform, "BlackBg", 0, 0, typeof(Image)));
        guide.BlackBg.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        guide.ChoseBlack = Off(Make(guide.transform, "ChoseBlack", 0, 0));
        guide.Promt = Off(Make(guide.transform, "Promt", 0, 200));
        Label(guide.Promt.transform, "Text", 0, 0);
        // The halos share offsets with scene objects measured from the canvas centre. halo at
        // (-400, -820) matches the first hero panel. halo_1 at (-360, -100) matches Player's slot
        // 0, since Player's -250 plus the slot's 150 gives -100.
        guide.halo = Off(Make(guide.transform, "halo", -400, -820));
        guide.halo_1 = Off(Make(guide.transform, "halo_1", -360, -100));
        Resources.Register("Prefabs/NewbieGuide", guide.gameObject);

        // Each hero name gives two prefabs. NameEffect carries a windEffect, whose Img starts at x
        // -1000 and whose Img_1 to Img_3 start at zero scale. Name carries a fireEffect, whose
        // down child sits 600 above and whose huo and yan start hidden.
        foreach (var name in new[] { "Sword", "Shoter", "mage", "Alchemist", "Assassin" })
        {
            var cut = Make(null, name + "Effect", 0, 0).AddComponent<windEffect>();
            cut.bg = Make(cut.transform, "bg", 0, 0, typeof(Image)).GetComponent<Image>();
            cut.bg.color = new Color(0, 0, 0, 0);
            cut.Img = Make(cut.transform, "Img", -1000, 0, typeof(Image)).GetComponent<Image>();
            cut.Img_1 = Make(cut.transform, "Img_1", 0, 0, typeof(Image)).GetComponent<Image>();
            cut.Img_2 = Make(cut.transform, "Img_2", 0, 0, typeof(Image)).GetComponent<Image>();
            cut.Img_3 = Make(cut.transform, "Img_3", 0, 0, typeof(Image)).GetComponent<Image>();
            foreach (var img in new[] { cut.Img_1, cut.Img_2, cut.Img_3 }) img.transform.localScale = Vector3.zero;
            Resources.Register("Prefabs/effects/heroeffect/" + name + "Effect", cut.gameObject);
            var blast = Make(null, name, 0, 0).AddComponent<fireEffect>();
            blast.down = Make(blast.transform, "down", 0, 600);
            blast.huo = Off(Make(blast.transform, "huo", 0, 0));
            blast.yan = Off(Make(blast.transform, "yan", 0, 0));
            Resources.Register("Prefabs/effects/heroeffect/" + name, blast.gameObject);
        }
        // The remaining prefabs are empty objects named by their own path, so loading them gives
        // no components.
        foreach (var path in new[] { "effects/violent", "effects/wild", "effects/synthetic", "effects/Levelup", "effects/CardDisappear",
            "effects/BossCome", "buttle/SwordMenAtteck", "buttle/AssassinAtteck", "buttle/goldDrop" })
            Resources.Register("Prefabs/" + path, Make(null, path, 0, 0));
    }

    static GameObject Model(int isMen)
    {
        var go = Make(null, Models[isMen], 0, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(150, 150);
        go.AddComponent<hero>().IsMen = isMen;
        go.AddComponent<ChangeEquip>();
        go.AddComponent<CanvasGroup>();
        // Three looks stack 10 apart and grow by 25 a step, giving 125, 150 and 175 square. Only
        // look1 stays active and is tagged Player. Each animator controller is named after the
        // model and step, such as mage_2.
        for (int k = 1; k <= 3; k++)
        {
            var look = Make(go.transform, "look" + k, 0, 10 * k, typeof(Animator));
            ((RectTransform)look.transform).sizeDelta = new Vector2(100 + 25 * k, 100 + 25 * k);
            look.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = Models[isMen] + "_" + k };
            if (k == 1) look.tag = "Player";
            else Off(look);
        }
        Make(go.transform, "heroquality", 0, -80, typeof(Slider));
        Off(Make(go.transform, "Image", 0, 0, typeof(Image), typeof(CanvasGroup)));
        ((RectTransform)Make(go.transform, "drag", 0, 0).transform).sizeDelta = new Vector2(150, 150);
        return go;
    }

    static GameObject Monster(bool boss)
    {
        var go = Make(null, "monster", 0, 0, typeof(Image));
        // All eight monster prefabs share this layout and the name monster; only the bosses are
        // tagged Wall.
        if (boss) go.tag = "Wall";
        var m = go.AddComponent<Moster>();
        m.HpBar = Make(go.transform, "HpBar", 0, 80, typeof(Slider));
        m.HpBar.GetComponent<Slider>().value = 1;
        m.HPBg = Make(go.transform, "HPBg", 0, 80, typeof(Image)).GetComponent<Image>();
        m.ReduceHp = Label(go.transform, "ReduceHp", 0, 0);
        m.CritReduceHp = Label(go.transform, "CritReduceHp", 0, 0);
        m.BossTomeTxt = Label(go.transform, "BossTomeTxt", 0, 120);
        Make(go.transform, "anim", 0, 0, typeof(Animator));
        return go;
    }
}
