/*
 * Drives one hero's card and its upgrade panel. Five upgrade levels and the hero level are turned
 * into a base damage and a crit damage through the UIManager lookup tables. Those numbers and the
 * next costs are shown on the panel, and the results are written to the PlayerController members
 * of the hero type chosen by IsMen. Start binds every panel child by path and wires the buttons.
 * Each purchase checks a level gate and gold, raises one level, recomputes through ChageAttack and
 * calls SaveByJson. HeroLevelChange reruns attack, unlocks and prompts for each hero level gained,
 * while Update only toggles notification dots from gold and level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One instance per hero card: messagePanel and IsMen come from the Inspector, and the public
/// levels are the starting values that Start turns into labels and totals.
/// </summary>
public class swordsmen : MonoBehaviour
{
    /// <summary>
    /// Hero level, used as the row index into UIManager.HeroLvelUpGold. The upgrade rows open at 5,
    /// 10, 15, 20 and 35, the exclusive skill lock lifts at 30, and the sprites switch at 25 and
    /// 50.
    /// </summary>
    public int level = 1;

    /// <summary>
    /// Upgrade level of the flat damage row, used as the row index into UIManager.SkilllevelUpGold
    /// for both its cost and its effect. The click handler stops raising it at 50, so the table
    /// needs a row at index 50.
    /// </summary>
    public int damage = 1;

    /// <summary>
    /// Upgrade level of the percentage damage row. The label shows "+N%", but BaseDamage adds the
    /// table's PctDamageNum at this index rather than a percentage of anything.
    /// </summary>
    public int PctDamage = 1;

    /// <summary>
    /// Upgrade level of the flat crit row. It indexes the crit cost and critNum columns of
    /// SkilllevelUpGold and is capped at 50 like the other rows.
    /// </summary>
    public int crit = 1;

    /// <summary>
    /// Upgrade level of the percentage crit row. Its PctCritNum table value is added straight into
    /// CritDamage.
    /// </summary>
    public int PctCrit = 1;

    /// <summary>
    /// Upgrade level of the skill row. Its skillNum value only feeds the SkillUp member that
    /// ChageAttack writes to PlayerController; it does not enter either damage total.
    /// </summary>
    public int PctSkill = 1;
    // 0 战士  1弓箭 2法师 3炼金 4刺客
    public int IsMen;

    /// <summary>
    /// Base attack taken from the hero level table for this hero type. ChageAttack refreshes it
    /// before BaseDamage adds it in, so it always reflects the current level once that chain has
    /// run.
    /// </summary>
    int attecknumber;

    /// <summary>
    /// Must be assigned before Start runs. Every label, button and dot below is looked up by child
    /// path under this panel, and a missing child makes Find return null, so the next member access
    /// throws.
    /// </summary>
    public GameObject messagePanel;

    Text levelTxt;
    Text baseDamageTxt;//基础伤害

    /// <summary>
    /// Recomputed by BaseDamage and then doubled inside CritDamage, so BaseDamage has to run first
    /// on every change.
    /// </summary>
    int baseDamage;  //总伤害

    Text critDamageTxt;//暴击伤害

    /// <summary>
    /// Holds the last value from CritDamage, which is only valid after BaseDamage has refreshed
    /// baseDamage.
    /// </summary>
    int critDamage;   //暴击伤害

    Button damageBtn;
    Text damageTxt; //          伤害    
    Text damageGoldTxt;
    Button PctDamageBtn;
    Text PctDamageTxt;
    Text PctdamageGoldTxt;

    //暴击展示物体
    Button critBtn;
    Text critTxt; //          暴击   
    Text critGoldTxt;
    Button PctCritBtn;
    Text PctCritTxt;
    Text PctCritGoldTxt;


    Button PctSkillBtn;
    Text PctSkillTxt;
    Text PctSkillGoldTxt;


    /// <summary>
    /// The BgBtn children of the five upgrade rows, one per row in the same order. They are never
    /// given a listener; Unlock shows each one while its row is below its level requirement and
    /// hides it once the level is reached.
    /// </summary>
    Button Btn_1;
    Button Btn_2;
    Button Btn_3;
    Button Btn_4;
    Button Btn_5;

    /// <summary>
    /// Notification dots, one per upgrade row, set every frame by Update. remind_6 is the card's
    /// own "remind" child and turns on when any row dot is on.
    /// </summary>
    GameObject remind_1;
    GameObject remind_2;
    GameObject remind_3;
    GameObject remind_4;
    GameObject remind_5;
    GameObject remind_6;
    Button Btn_6;//主动技能
    Button Btn_7;//专属技能
    Button Btn_8;//技能树
    Button Btn_9;
    //锁
    GameObject lockImg;

    /// <summary>
    /// Level counters shown on each upgrade row; each click handler rewrites its own counter after
    /// the increment.
    /// </summary>
    Text damageLevelTxt;
    Text critLevelTxt;
    Text PctDamageLevelTxt;
    Text PctCritLevelTxt;
    Text PctSkillLevelTxt;

    /// <summary>
    /// Binds the panel children, fills the labels from the current levels, wires the click
    /// listeners, then computes attack and lock state. ChageAttack and Unlock read the texts and
    /// buttons found here, so they must stay at the end.
    /// </summary>
    void Start()
    {
        // These two are looked up under the card's own transform, not the message panel.
        lockImg = transform.Find("lock").gameObject;
        remind_6 = transform.Find("remind").gameObject;
        levelTxt = messagePanel.transform.Find("heroLevel").GetComponent<Text>();
        levelTxt.text = "Lv " + level;
        baseDamageTxt = messagePanel.transform.Find("baseDamageTxt").GetComponent<Text>();
        critDamageTxt = messagePanel.transform.Find("critDamageTxt").GetComponent<Text>();

        damageBtn = messagePanel.transform.Find("damageBtn").GetComponent<Button>();
        remind_1 = messagePanel.transform.Find("damageBtn/remind").gameObject;
        damageTxt = messagePanel.transform.Find("damageBtn/damageTxt").GetComponent<Text>();
        damageGoldTxt = messagePanel.transform.Find("damageBtn/damageGoldTxt").GetComponent<Text>();
        damageLevelTxt = messagePanel.transform.Find("damageBtn/level").GetComponent<Text>();
        damageLevelTxt.text = string.Empty + damage;


        // Effect and cost labels read the table row at the current level; after a purchase the
        // handlers read the row at the new level instead.
        damageTxt.text = "+" + UIManager.SkilllevelUpGold[damage].damageNum;
        damageGoldTxt.text = string.Empty + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[damage].damage);
        // Each lambda only forwards to the handler, so the handler always reads the live field
        // values at click time.
        damageBtn.onClick.AddListener(() =>
        {
            damageBtnOnClick();
        });
        // Looked up here only so that Unlock can show or hide it; clicks on it are not handled in
        // this class.
        Btn_1 = messagePanel.transform.Find("damageBtn/BgBtn").GetComponent<Button>();

        PctDamageBtn = messagePanel.transform.Find("PctDamageBtn").GetComponent<Button>();
        remind_2 = messagePanel.transform.Find("PctDamageBtn/remind").gameObject;
        PctDamageTxt = messagePanel.transform.Find("PctDamageBtn/PctDamageTxt").GetComponent<Text>();
        PctdamageGoldTxt = messagePanel.transform.Find("PctDamageBtn/PctdamageGoldTxt").GetComponent<Text>();
        PctDamageLevelTxt = messagePanel.transform.Find("PctDamageBtn/level").GetComponent<Text>();
        PctDamageLevelTxt.text = PctDamage + string.Empty;
        PctDamageTxt.text = "+" + PctDamage + "%";
        PctdamageGoldTxt.text = string.Empty + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[PctDamage].PctDamage);
        PctDamageBtn.onClick.AddListener(() =>
        {
            PctDamageBtnOnClick();
        });
        Btn_2 = messagePanel.transform.Find("PctDamageBtn/BgBtn").GetComponent<Button>();

        //暴击
        critBtn = messagePanel.transform.Find("critBtn").GetComponent<Button>();
        remind_3 = messagePanel.transform.Find("critBtn/remind").gameObject;
        critTxt = messagePanel.transform.Find("critBtn/critTxt").GetComponent<Text>();
        critGoldTxt = messagePanel.transform.Find("critBtn/critGoldTxt").GetComponent<Text>();
        critLevelTxt = messagePanel.transform.Find("critBtn/level").GetComponent<Text>();
        critLevelTxt.text = string.Empty + crit;
        critTxt.text = "+" + UIManager.SkilllevelUpGold[crit].critNum;
        critGoldTxt.text = string.Empty + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[crit].crit);
        critBtn.onClick.AddListener(() =>
        {
            critBtnBtnOnClick();
        });
        Btn_3 = messagePanel.transform.Find("critBtn/BgBtn").GetComponent<Button>();

        PctCritBtn = messagePanel.transform.Find("PctCritBtn").GetComponent<Button>();
        remind_4 = messagePanel.transform.Find("PctCritBtn/remind").gameObject;
        PctCritTxt = messagePanel.transform.Find("PctCritBtn/PctCritTxt").GetComponent<Text>();
        PctCritGoldTxt = messagePanel.transform.Find("PctCritBtn/PctCritGoldTxt").GetComponent<Text>();
        PctCritLevelTxt = messagePanel.transform.Find("PctCritBtn/level").GetComponent<Text>();
        PctCritLevelTxt.text = PctCrit + string.Empty;
        PctCritTxt.text = "+" + PctCrit + "%";
        PctCritGoldTxt.text = string.Empty + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[PctCrit].PctCrit);
        PctCritBtn.onClick.AddListener(() =>
        {
            PctCritBtnOnClick();
        });
        Btn_4 = messagePanel.transform.Find("PctCritBtn/BgBtn").GetComponent<Button>();
        PctSkillBtn = messagePanel.transform.Find("PctSkillBtn").GetComponent<Button>();
        remind_5 = messagePanel.transform.Find("PctSkillBtn/remind").gameObject;
        PctSkillTxt = messagePanel.transform.Find("PctSkillBtn/PctSkillTxt").GetComponent<Text>();
        PctSkillGoldTxt = messagePanel.transform.Find("PctSkillBtn/PctSkillGoldTxt").GetComponent<Text>();
        PctSkillLevelTxt = messagePanel.transform.Find("PctSkillBtn/level").GetComponent<Text>();
        PctSkillLevelTxt.text = PctSkill + string.Empty;
        PctSkillTxt.text = "+" + PctSkill + "%";
        PctSkillGoldTxt.text = string.Empty + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[PctSkill].skill);
        PctSkillBtn.onClick.AddListener(() =>
        {
            PctSkillBtnOnClick();
        });
        Btn_5 = messagePanel.transform.Find("PctSkillBtn/BgBtn").GetComponent<Button>();
        // Buttons 6 to 9 all route to Prompt with their own number, which picks the skill entry to
        // show.
        Btn_6 = messagePanel.transform.Find("Btn_6").GetComponent<Button>();
        Btn_6.onClick.AddListener(() =>
        {
            Prompt(6);
        });
        Btn_7 = messagePanel.transform.Find("Btn_7").GetComponent<Button>();
        Btn_7.onClick.AddListener(() =>
        {
            Prompt(7);
        });
        Btn_8 = messagePanel.transform.Find("Btn_8").GetComponent<Button>();
        Btn_8.onClick.AddListener(() =>
        {
            Prompt(8);
        });
        Btn_9 = messagePanel.transform.Find("Btn_9").GetComponent<Button>();
        Btn_9.onClick.AddListener(() =>
        {
            Prompt(9);
        });
        // Syncs the totals, the PlayerController members and the sprites with the starting levels,
        // then sets the row covers and the exclusive skill lock for the starting hero level.
        ChageAttack();
        Unlock();
    }

    /// <summary>
    /// Runs every frame, so the dots follow gold changes made anywhere without any event from
    /// UIManager.
    /// </summary>
    void Update()
    {
        // A dot shows when gold covers the cost, as the click handler requires, and the unlock
        // level is reached.
        if (UIManager.Gold >= UIManager.SkilllevelUpGold[damage].damage && level >= 5)
        {
            remind_1.SetActive(true);
        }
        else
        {
            remind_1.SetActive(false);

        }
        // Rows two to five repeat the same test with their own cost column and the 10, 15, 20 and
        // 35 gates used by their click handlers.
        if (UIManager.Gold >= UIManager.SkilllevelUpGold[PctDamage].PctDamage && level >= 10)
        {
            remind_2.SetActive(true);

        }
        else
        {
            remind_2.SetActive(false);

        }
        if (UIManager.Gold >= UIManager.SkilllevelUpGold[crit].crit && level >= 15)
        {
            remind_3.SetActive(true);

        }
        else
        {
            remind_3.SetActive(false);
        }
        if (UIManager.Gold >= UIManager.SkilllevelUpGold[PctCrit].PctCrit && level >= 20)
        {
            remind_4.SetActive(true);

        }
        else
        {
            remind_4.SetActive(false);

        }
        if (UIManager.Gold >= UIManager.SkilllevelUpGold[PctSkill].skill && level >= 35)
        {
            remind_5.SetActive(true);

        }
        else
        {

            remind_5.SetActive(false);

        }

        // Reads the row dots as they were just set in this frame, so this check has to stay after
        // the five row checks.
        if (remind_1.activeSelf || remind_2.activeSelf || remind_3.activeSelf || remind_4.activeSelf || remind_5.activeSelf)
        {
            remind_6.SetActive(true);

        }
        else
        {
            remind_6.SetActive(false);
        }


    }
    /// <summary>
    /// 加攻击力
    /// </summary>
    void damageBtnOnClick()
    {
        // Below the gate only the unlock hint is shown and nothing is charged or saved.
        if (level < 5)
        {
            UIManager.Instance.PromptTxt("需要英雄达到<color=#FF0000>5</color>级，自动解锁该功能！增加高额的基础伤害哦！！！");
            return;
        }
        // The cost to buy the next level is the row for the current level, e.g. at damage 3 the
        // price is SkilllevelUpGold[3].damage.
        int gold = UIManager.SkilllevelUpGold[damage].damage;
        // The cap test and the gold test are combined so that a purchase needs both; the two
        // else-if branches below split the failures.
        if (damage < 50 && gold <= UIManager.Gold)
        {
            // Passes the cost to UIManager.MyGold with mode 1 before the level is raised, so the
            // amount charged matches the price that was checked.
            UIManager.Instance.MyGold(1, gold);
            damage++;
            damageLevelTxt.text = damage + string.Empty;
            // After the increment, the labels show the effect and price of the next level, e.g. at
            // damage 4 they read row 4.
            damageTxt.text = "+" + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[damage].damageNum);
            damageGoldTxt.text = UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[damage].damage) + string.Empty;
            // Recomputes both damage totals and publishes them before the save, so the saved state
            // includes the new level.
            ChageAttack();
            UIManager.Instance.SaveByJson();
        }
        else if (damage >= 50 && gold <= UIManager.Gold)
        {
            // Reached only when the row is capped and the player can afford the stored price. A
            // capped row with too little gold matches neither branch, so nothing is shown.
            UIManager.Instance.PromptTxt("最高等级");

        }
        else if (damage < 50 && gold > UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("金币不足");
        }
    }

    /// <summary>
    /// 加攻击比例
    /// </summary>
    void PctDamageBtnOnClick()
    {

        // Same flow as the flat damage row, gated at hero level 10 and priced from the PctDamage
        // cost column.
        if (level < 10)
        {
            UIManager.Instance.PromptTxt("需要英雄达到<color=#FF0000>10</color>级，自动解锁该功能！百分比的伤害加成！杀人越货，必备良药。");
            return;
        }
        int gold = UIManager.SkilllevelUpGold[PctDamage].PctDamage;
        if (PctDamage < 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.MyGold(1, gold);
            PctDamage++;
            PctDamageLevelTxt.text = PctDamage + string.Empty;
            // The label is built from the level itself, e.g. level 7 shows "+7%", not from the
            // PctDamageNum value that is actually added to damage.
            PctDamageTxt.text = "+" + PctDamage + "%";
            PctdamageGoldTxt.text = UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[PctDamage].PctDamage) + string.Empty;
            ChageAttack();
            UIManager.Instance.SaveByJson();
        }
        else if (PctDamage >= 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("最高等级");

        }
        else if (PctDamage < 50 && gold > UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("金币不足");
        }
    }
    /// <summary>
    /// 算数值
    /// </summary>
    void BaseDamage()
    {
        // Sum of three table values, e.g. a damageNum of 10, a PctDamageNum of 5 and an
        // attecknumber of 20 give 35. Any of the three levels changing requires a call through
        // ChageAttack to refresh it.
        baseDamage = UIManager.SkilllevelUpGold[damage].damageNum + UIManager.SkilllevelUpGold[PctDamage].PctDamageNum + attecknumber;
        // The label shows the GoldShow formatting of the total rather than the raw integer.
        baseDamageTxt.text = UIManager.Instance.GoldShow(baseDamage) + string.Empty;
    }
    /// <summary>
    /// 基础暴击
    /// </summary>
    void critBtnBtnOnClick()
    {
        // Crit row, gated at hero level 15; the flow matches the damage rows, with the crit cost
        // column.
        if (level < 15)
        {
            UIManager.Instance.PromptTxt("需要英雄达到<color=#FF0000>15</color>级，自动解锁该功能！暴击伤害加成！刀刀爆。爽......");
            return;
        }
        int gold = UIManager.SkilllevelUpGold[crit].crit;
        if (crit < 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.MyGold(1, gold);
            crit++;
            critLevelTxt.text = string.Empty + crit;
            critTxt.text = "+" + UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[crit].critNum);
            // Blanked here, but ChageAttack two lines later reaches CritDamage, which writes the
            // new value back, so the blank is never left on screen.
            critDamageTxt.text = string.Empty;
            critGoldTxt.text = UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[crit].crit) + string.Empty;
            ChageAttack();
          
            UIManager.Instance.SaveByJson();
        }
        else if (crit >= 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("最高等级");

        }
        else if (crit < 50 && gold > UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("金币不足");
        }
    }
    /// <summary>
    /// 百分比暴击
    /// </summary>
    void PctCritBtnOnClick()
    {
        // Percentage crit row, gated at hero level 20, following the same charge, increment,
        // refresh and save order.
        if (level < 20)
        {
            UIManager.Instance.PromptTxt("需要英雄达到<color=#FF0000>20</color>级，自动解锁该功能！百分比的暴击伤害加成！数值跳的.....");
            return;
        }
        int gold = UIManager.SkilllevelUpGold[PctCrit].PctCrit;
        if (PctCrit < 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.MyGold(1, gold);
            PctCrit++;
            PctCritLevelTxt.text = PctCrit + string.Empty;
            PctCritTxt.text = "+" + PctCrit + "%";
            PctCritGoldTxt.text = UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[PctCrit].PctCrit) + string.Empty;
            ChageAttack();

            UIManager.Instance.SaveByJson();
        }
        else if (PctCrit >= 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("最高等级");

        }
        else if (PctCrit < 50 && gold > UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("金币不足");
        }
    }
    /// <summary>
    /// 算数
    /// </summary>
    void CritDamage()
    {
        // Double the base damage plus two flat table bonuses, e.g. a base of 35, a PctCritNum of 3
        // and a critNum of 4 give 70 + 3 + 4 = 77. It reads baseDamage, so BaseDamage must run
        // first.
        critDamage = baseDamage * 2 + UIManager.SkilllevelUpGold[PctCrit].PctCritNum + UIManager.SkilllevelUpGold[crit].critNum;
        critDamageTxt.text = UIManager.Instance.GoldShow(critDamage) + string.Empty;
    }
    /// <summary>
    /// 技能加强
    /// </summary>
    void PctSkillBtnOnClick()
    {
        // Skill row, gated at hero level 35. It only changes the SkillUp value that ChageAttack
        // writes to PlayerController.
        if (level < 35)
        {
            UIManager.Instance.PromptTxt("需要英雄达到<color=#FF0000>35</color>级，自动解锁该功能！ 技能伤害不够看！点我就是了......");
            return;
        }
        int gold = UIManager.SkilllevelUpGold[PctSkill].skill;
        if (PctSkill < 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.MyGold(1, gold);
            PctSkill++;
            PctSkillLevelTxt.text = PctSkill + string.Empty;
            PctSkillTxt.text = "+" + PctSkill + "%";
            PctSkillGoldTxt.text = UIManager.Instance.GoldShow(UIManager.SkilllevelUpGold[PctSkill].skill) + string.Empty;
            ChageAttack();

            UIManager.Instance.SaveByJson();
        }
        else if (PctSkill >= 50 && gold <= UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("最高等级");

        }
        else if (PctSkill < 50 && gold > UIManager.Gold)
        {
            UIManager.Instance.PromptTxt("金币不足");
        }
    }

    /// <summary>
    /// Called once per hero level gained. Because UnlockPrompt matches exact levels, raising level
    /// by any other route skips the unlock messages.
    /// </summary>
    public void HeroLevelChange()
    {
        level++;
        levelTxt.text = "Lv " + level;
        // Attack is refreshed before Unlock and UnlockPrompt, so the new level's stats and sprite
        // are in place when the covers drop and the message appears.
        ChageAttack();
        Unlock();
        UnlockPrompt();
        AudioManger.Instance.AudioPlay(6);
    }
    //更换攻击力数值
    public void ChageAttack()
    {
        // Picks the attack column for this hero type from the row at the current hero level, so
        // the table needs a row for every level the hero can reach.
        if (IsMen == 0)
        {
            attecknumber = UIManager.HeroLvelUpGold[level].swordmen_atk;
        }
        else if (IsMen == 1)
        {
            attecknumber = UIManager.HeroLvelUpGold[level].shoter_atk;
        }
        else if (IsMen == 2)
        {
            attecknumber = UIManager.HeroLvelUpGold[level].mage_atk;
        }
        else if (IsMen == 3)
        {
            attecknumber = UIManager.HeroLvelUpGold[level].alchemist_atk;
        }
        else if (IsMen == 4)
        {
            attecknumber = UIManager.HeroLvelUpGold[level].thieves_atk;
        }
        // Order matters: attecknumber feeds BaseDamage, and baseDamage feeds CritDamage.
        BaseDamage();
        CritDamage();
        // Both images are fetched on every call, and sprites are loaded from Resources each time,
        // so this runs the same on the first and on later calls.
        Image image = transform.GetComponent<Image>();
        Image iconImage = messagePanel.transform.Find("icon").GetComponent<Image>();
        // Writes level, base damage, crit damage and skill bonus into the PlayerController members
        // for this hero type, then swaps the card and panel sprites.
        if (IsMen == 0)
        {
            PlayerController.SwordTop = level;
            PlayerController.SwordTopAttack = baseDamage;
            PlayerController.SwordTopCrit = critDamage;
            PlayerController.SwordSkillUp = UIManager.SkilllevelUpGold[PctSkill].skillNum;
            // Three sprite tiers: levels 1 to 24 use _1, 25 to 49 use _2, and 50 or higher use _3,
            // e.g. level 30 loads sword_2 and swordIcon_2.
            if (level < 25)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/sword_1");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/swordIcon_1");
            }
            else if (level >= 25 && level < 50)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/sword_2");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/swordIcon_2");
            }
            else
            {
                image.sprite = Resources.Load<Sprite>("Sprite/sword_3");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/swordIcon_3");
            }
        }
        else if (IsMen == 1)
        {
            PlayerController.ShoterTop = level;
            PlayerController.ShotertTopAttack = baseDamage;
            PlayerController.ShoterTopCrit = critDamage;
            PlayerController.ShoterSkillUp = UIManager.SkilllevelUpGold[PctSkill].skillNum;
            if (level < 25)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/shoter_1");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/shoterIcon_1");
            }
            else if (level >= 25 && level < 50)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/shoter_2");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/shoterIcon_2");
            }
            else
            {
                image.sprite = Resources.Load<Sprite>("Sprite/shoter_3");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/shoterIcon_3");
            }
        }
        else if (IsMen == 2)
        {
            PlayerController.MageTop = level;
            PlayerController.MageTopAttack = baseDamage;
            PlayerController.MageTopCrit = critDamage;
            PlayerController.MageSkillUp = UIManager.SkilllevelUpGold[PctSkill].skillNum;
            if (level < 25)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/mage_1");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/mageIcon_1");
            }
            else if (level >= 25 && level < 50)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/mage_2");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/mageIcon_2");
            }
            else
            {
                image.sprite = Resources.Load<Sprite>("Sprite/mage_3");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/mageIcon_3");
            }
        }
        else if (IsMen == 3)
        {
            PlayerController.AlchemistTop = level;
            PlayerController.AlchemistAttack = baseDamage;
            PlayerController.AlchemistTopCrit = critDamage;
            PlayerController.AlchemistSkillUp = UIManager.SkilllevelUpGold[PctSkill].skillNum;
            if (level < 25)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/alchemist_1");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/alchemistIcon_1");
            }
            else if (level >= 25 && level < 50)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/alchemist_2");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/alchemistIcon_2");
            }
            else
            {
                image.sprite = Resources.Load<Sprite>("Sprite/alchemist_3");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/alchemistIcon_3");
            }
        }
        else if (IsMen == 4)
        {
            PlayerController.AssassinTop = level;
            PlayerController.AssassinAttack = baseDamage;
            PlayerController.AssassinTopCrit = critDamage;
            PlayerController.AssassinSkillUp = UIManager.SkilllevelUpGold[PctSkill].skillNum;
            if (level < 25)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/assassin_1");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/assassinIcon_1");
            }
            else if (level >= 25 && level < 50)
            {
                image.sprite = Resources.Load<Sprite>("Sprite/assassin_2");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/assassinIcon_2");
            }
            else
            {
                image.sprite = Resources.Load<Sprite>("Sprite/assassin_3");
                iconImage.sprite = Resources.Load<Sprite>("Sprite/assassinIcon_3");
            }
        }
    }
    /// <summary>
    /// 解锁
    /// </summary>
    public void Unlock()
    {
        // Safe to call at any level because it first shows all five covers and then hides exactly
        // those whose rows are open. The Btn_6 lock is only ever hidden here, never shown again.
        if (level >= 30)
        {
            Btn_6.transform.Find("lock").gameObject.SetActive(false);

        }
        // Resetting every cover first means each band below only has to hide the covers that
        // apply, without tracking the previous state.
        Btn_1.gameObject.SetActive(true);
        Btn_2.gameObject.SetActive(true);
        Btn_3.gameObject.SetActive(true);
        Btn_4.gameObject.SetActive(true);
        Btn_5.gameObject.SetActive(true);

        // Cumulative bands: for example, level 22 falls in the 20 to 34 band, so covers 1 to 4 are
        // hidden and cover 5 stays. Below 5, all five stay visible.
        if (level >= 5 && level < 10)
        {
            Btn_1.gameObject.SetActive(false);
        }
        else if (level >= 10 && level < 15)
        {
            Btn_1.gameObject.SetActive(false);
            Btn_2.gameObject.SetActive(false);
        }
        else if (level >= 15 && level < 20)
        {
            Btn_1.gameObject.SetActive(false);
            Btn_2.gameObject.SetActive(false);
            Btn_3.gameObject.SetActive(false);
        }
        else if (level >= 20 && level < 35)
        {
            Btn_1.gameObject.SetActive(false);
            Btn_2.gameObject.SetActive(false);
            Btn_3.gameObject.SetActive(false);
            Btn_4.gameObject.SetActive(false);
        }
        else if (level >= 35)
        {
            Btn_1.gameObject.SetActive(false);
            Btn_2.gameObject.SetActive(false);
            Btn_3.gameObject.SetActive(false);
            Btn_4.gameObject.SetActive(false);
            Btn_5.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 解锁提示
    /// </summary>
    void UnlockPrompt()
    {
        // Fires only on exact levels, so each message appears once as the hero passes that level
        // through HeroLevelChange. Levels 5, 10, 15, 20, 30 and 35 show a text naming the hero,
        // while 25 and 50 call HeroUpPrompt.
        if (IsMen == 0)
        {
            if (level == 5)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>战士</color>解锁<color=#FF0000>5</color>级属性加成功能");

            }
            else if (level == 10)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>战士</color>解锁<color=#FF0000>10</color>级属性加成功能");

            }
            else if (level == 15)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>战士</color>解锁<color=#FF0000>15</color>级属性加成功能");

            }
            else if (level == 20)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>战士</color>解锁<color=#FF0000>20</color>级属性加成功能");

            }
            else if (level == 25)
            {

                // The code's first character matches the IsMen branch and the second is 0 at level
                // 25 and 1 at level 50, the same levels at which ChageAttack changes sprite tier.
                UIManager.Instance.HeroUpPrompt("00");

            }
            else if (level == 30)
            {
                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>战士</color>开启专属技能");

            }
            else if (level == 35)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>战士</color>解锁<color=#FF0000>35</color>级技能增强功能");

            }
            else if (level == 50)
            {

                UIManager.Instance.HeroUpPrompt("01");
            }
        }
        else if (IsMen == 1)
        {
            // Same ladder of messages for hero type 1, differing only in the name in the text and
            // the HeroUpPrompt codes.
            if (level == 5)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>弓手</color>解锁<color=#FF0000>5</color>级属性加成功能");

            }
            else if (level == 10)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>弓手</color>解锁<color=#FF0000>10</color>级属性加成功能");

            }
            else if (level == 15)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>弓手</color>解锁<color=#FF0000>15</color>级属性加成功能");

            }
            else if (level == 20)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>弓手</color>解锁<color=#FF0000>20</color>级属性加成功能");

            }
            else if (level == 25)
            {

                UIManager.Instance.HeroUpPrompt("10");

            }
            else if (level == 30)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>弓手</color>开启专属技能");

            }
            else if (level == 35)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>弓手</color>解锁<color=#FF0000>35</color>级技能增强功能");

            }
            else if (level == 50)
            {

                UIManager.Instance.HeroUpPrompt("11");
            }
        }
        else if (IsMen == 2)
        {
            // Hero type 2 follows the same ladder.
            if (level == 5)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>法师</color>解锁<color=#FF0000>5</color>级属性加成功能");

            }
            else if (level == 10)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>法师</color>解锁<color=#FF0000>10</color>级属性加成功能");

            }
            else if (level == 15)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>法师</color>解锁<color=#FF0000>15</color>级属性加成功能");

            }
            else if (level == 20)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>法师</color>解锁<color=#FF0000>20</color>级属性加成功能");

            }
            else if (level == 25)
            {

                UIManager.Instance.HeroUpPrompt("20");

            }
            else if (level == 30)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>法师</color>开启专属技能");

            }
            else if (level == 35)
            {

                UIManager.Instance.PromptTxt("恭喜法师解锁<color=#FF0000>35</color>级技能增强功能");

            }
            else if (level == 50)
            {

                UIManager.Instance.HeroUpPrompt("21");
            }
        }
        else if (IsMen == 3)
        {
            // Hero type 3 follows the same ladder.
            if (level == 5)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>炼金</color>解锁<color=#FF0000>5</color>级属性加成功能");

            }
            else if (level == 10)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>炼金</color>解锁<color=#FF0000>10</color>级属性加成功能");

            }
            else if (level == 15)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>炼金</color>解锁<color=#FF0000>15</color>级属性加成功能");

            }
            else if (level == 20)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>炼金</color>解锁<color=#FF0000>20</color>级属性加成功能");

            }
            else if (level == 25)
            {

                UIManager.Instance.HeroUpPrompt("30");

            }
            else if (level == 30)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>炼金</color>开启专属技能");

            }
            else if (level == 35)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>炼金</color>解锁<color=#FF0000>35</color>级技能增强功能");

            }
            else if (level == 50)
            {

                UIManager.Instance.HeroUpPrompt("31");
            }
        }
        else if (IsMen == 4)
        {
            // Hero type 4 follows the same ladder.
            if (level == 5)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>刺客</color>解锁<color=#FF0000>5</color>级属性加成功能");

            }
            else if (level == 10)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>刺客</color>解锁<color=#FF0000>10</color>级属性加成功能");

            }
            else if (level == 15)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>刺客</color>解锁<color=#FF0000>15</color>级属性加成功能");

            }
            else if (level == 20)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>刺客</color>解锁<color=#FF0000>20</color>级属性加成功能");

            }
            else if (level == 25)
            {

                UIManager.Instance.HeroUpPrompt("40");

            }
            else if (level == 30)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>刺客</color>开启专属技能");

            }
            else if (level == 35)
            {

                UIManager.Instance.PromptTxt("恭喜<color=#FF0000>刺客</color>解锁<color=#FF0000>35</color>级技能增强功能");

            }
            else if (level == 50)
            {

                UIManager.Instance.HeroUpPrompt("41");
            }
        }
    }

    /// <summary>
    /// Maps a button number to one of the three skill entries of this hero type in
    /// UIManager.HeroSkill. IsMen is the row index, so it must be a valid index into that table.
    /// </summary>
    public void Prompt(int button)
    {
        if (button == 6)
        {
            // 6, 7 and 8 select oneSkill, twoSkill and threeSkill in that order.
            UIManager.Instance.SkillShowOnClick(UIManager.HeroSkill[IsMen].oneSkill);

        }
        else if (button == 7)
        {
            UIManager.Instance.SkillShowOnClick(UIManager.HeroSkill[IsMen].twoSkill);

        }
        else if (button == 8)
        {
            UIManager.Instance.SkillShowOnClick(UIManager.HeroSkill[IsMen].threeSkill);

        }
        else
        {
            // Any other number, including the 9 sent by Btn_9, only shows a placeholder text.
            UIManager.Instance.PromptTxt("敬请期待");

        }
    }
}
