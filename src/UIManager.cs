/*
 * Runs the in-game HUD and the game state kept in static fields: gold, checkpoint, wave count,
 * hero upgrade prices, and config tables loaded from JSON resources. Awake first restores a save
 * from persistentDataPath, or with no save resets hero levels to 1 and shows a guide, and then
 * fills the static lookup dictionaries. Start then wires the three buff buttons and refreshes
 * prices, the wave bar, the gold label and hero unlocks from that state. Update counts down each
 * buff's duration and cooldown in unscaled time, hides transient prompts, and on Android saves and
 * quits on Escape. Saving records every occupied hero slot plus gold and checkpoint in one JSON
 * file.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.IO;
using LitJson;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the Instance getter, not by Awake, so it stays null until something reads
    /// Instance.
    /// </summary>
    public static UIManager _instance;
    /// <summary>
    /// Keyed by hero level starting at 1, in the row order of Json/gold. ChangeSprice looks up each
    /// hero type's current level here, so every level a hero can reach needs a row.
    /// </summary>
    public static Dictionary<int, HeroLevel> HeroLvelUpGold = new Dictionary<int, HeroLevel>();
    /// <summary>
    /// Keyed from 1 in the row order of Json/needGold.
    /// </summary>
    public static Dictionary<int, SkillLevel> SkilllevelUpGold = new Dictionary<int, SkillLevel>();
    /// <summary>
    /// Keyed from 0 in the row order of Json/Skill, unlike the level tables, which start at 1.
    /// </summary>
    public static Dictionary<int, Skill> HeroSkill = new Dictionary<int, Skill>();
    /// <summary>
    /// Keyed by each row's bossLevel rather than by position, so bossLevel values must be unique in
    /// the file.
    /// </summary>
    public static Dictionary<int, int> BossHpDic = new Dictionary<int, int>();
    public static Dictionary<int, mosterPos> mosterPosDic = new Dictionary<int, mosterPos>();
    /// <summary>
    /// WaveTime counts waves cleared at this checkpoint (0 to 10 by ChangeLevelImg's display).
    /// CheckPoint starts at 1 and decides how many heroes are unlocked.
    /// </summary>
    public static int ResfreshCardTimes = 0;
    public static int WaveTime = 0;
    public static int CheckPoint = 1;
    /// <summary>
    /// Stored as a double so very large totals still format through GoldShow's K/W/E tiers. A
    /// loaded save overwrites this default.
    /// </summary>
    public static double Gold = 500;
    /// <summary>
    /// Stays 1 until CheckPoint reaches 2, because HeroUpNumber has no branch for CheckPoint 1.
    /// </summary>
    public static int HeroUpnmber = 1;

    //自动攻击
    public static float AttackCutTimr;
    /// <summary>
    /// True while the auto-attack buff is running; AttackCutTimr holds its remaining seconds.
    /// </summary>
    public static bool IsAttack;
    /// <summary>
    /// True while the button is on cooldown. The cooldown runs on its own timer and outlasts the
    /// buff.
    /// </summary>
    private bool IsAttackBlack;
    /// <summary>
    /// Cooldown is counted from the click: 66 s total, so after the 30 s buff ends the button stays
    /// dark another 36 s. Update divides by the same 66 for the fill amount.
    /// </summary>
    private float attackCd = 30 + 36;

    //加速攻击
    public static float AttackSpeedCutTimr;
    public static bool IsAttackSpeed;
    private bool IsAttackSpeedBlack;
    /// <summary>
    /// Same 66 s cooldown as auto-attack, covering the 30 s speed buff plus 36 s.
    /// </summary>
    private float attackSpeedCd = 30 + 36;

    //获得的金币翻倍
    public static float MoreGoldTimr;
    public static bool IsMoreGold;
    private bool IsMoreGoldBlack;
    /// <summary>
    /// 150 s cooldown against a 120 s buff, so the button reopens 30 s after the doubling ends.
    /// </summary>
    private float moreGoldCd = 30 + 120;

    public Text GoldText;
    public Button AtteckImg;
    public Button AtteckSpeedImg;
    public Button MoreGoldImg;
    public GameObject PromptImg;
    public GameObject SkillShow;
    public GameObject HeroUp;

    public Text monsterlevel;
    public Text nextmosterlevel;
    public GameObject levelSlider;
    public List<Transform> AllHeroPos = new List<Transform>();
    public List<GameObject> HeroAttribute = new List<GameObject>();
    private bool IsPromptImg;
    /// <summary>
    /// Reset to 1 after a prompt hides, but PromptTxt sets it to 2 before each showing, so prompts
    /// last 2 s.
    /// </summary>
    private float PromptImgTime = 1;
    public Text SwordSpriceTxt;
    public Text ShoterApriceTxt;
    public Text MageSpriceTxt;
    public Text AlchemistTxt;
    public Text AssassinTxt;
    /// <summary>
    /// Current upgrade price for each hero type, copied from HeroLvelUpGold by ChangeSprice.
    /// </summary>
    public static int SwordSprice;
    public static int ShoterAprice;
    public static int MageSprice;
    public static int AlchemistSprice;
    public static int AssassinSprice;

    private List<HeroLevel> allCard;
    private List<SkillLevel> allSkillLevel;
    private List<BossHp> bossHp;
    private List<Skill> heroskill;
    private List<mosterPos> mosterPosList;

    public static UIManager Instance
    {
        get
        {
            // Lazy lookup: the first read searches the scene for a UIManager and caches it; later
            // reads reuse the cached one.
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(UIManager)) as UIManager;
            }
            return _instance;
        }

    }

    /// <summary>
    /// 英雄解锁数量
    /// </summary>
    public void HeroUpNumber()
    {
        // Checkpoint bands: 2–10 unlock 2 heroes, 11–25 unlock 3, 26–50 unlock 4, and 51+ unlock
        // 5. For example, CheckPoint 30 falls in the third branch and sets HeroUpnmber to 4.
        if (CheckPoint >= 2 && CheckPoint < 3 + 8)
        {
            HeroUpnmber = 2;
            // The unlock UI and message only show when fewer heroes are fielded than the band
            // allows. Once the player fills the slots, later calls change only HeroUpnmber.
            if (PlayerController.Instance.players.Count < HeroUpnmber)
            {
                for (int i = 0; i < HeroAttribute.Count; i++)
                {
                    // Each HeroAttribute entry needs a child named "lock"; Find returns null
                    // otherwise and this line throws.
                    HeroAttribute[i].transform.Find("lock").gameObject.SetActive(false);
                }
                PromptTxt("哟！你那么快就帮我找到第二个伙伴啦！好开心！！！ps：但愿不要是那糟老头。");
            }
        }
        else if (CheckPoint >= 3 + 8 && CheckPoint < 5 + 21)
        {
            HeroUpnmber = 3;
            if (PlayerController.Instance.players.Count < HeroUpnmber)
            {
                for (int i = 0; i < HeroAttribute.Count; i++)
                {
                    HeroAttribute[i].transform.Find("lock").gameObject.SetActive(false);
                }
                PromptTxt("我要新的伙伴.....");
            }
        }
        else if (CheckPoint >= 5 + 21 && CheckPoint < 10 + 41)
        {
            HeroUpnmber = 4;
            if (PlayerController.Instance.players.Count < HeroUpnmber)
            {
                for (int i = 0; i < HeroAttribute.Count; i++)
                {
                    HeroAttribute[i].transform.Find("lock").gameObject.SetActive(false);
                }
                PromptTxt("后面怪有点强啊.....我们需要支援......");
            }
        }
        else if (CheckPoint >= 10 + 41)
        {
            HeroUpnmber = 5;
            if (PlayerController.Instance.players.Count < HeroUpnmber)
            {
                for (int i = 0; i < HeroAttribute.Count; i++)
                {
                    HeroAttribute[i].transform.Find("lock").gameObject.SetActive(false);
                }
                PromptTxt("那糟老头的武器。是我们现在的必须品......");
            }
        }
    }

    //英雄脚下UI显示
    public void HeroUpPrompt(string spriteName)
    {
        // spriteName picks a sprite under Resources/heroUp. The panel then slides to local x 0
        // over half a second, from wherever Update's click handler last put it.
        HeroUp.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("heroUp/" + spriteName);
        HeroUp.SetActive(true);
        HeroUp.transform.DOLocalMoveX(0, 0.5f);
    }

    //技能提示信息
    public void SkillShowOnClick(string str)
    {
        SkillShow.SetActive(true);
        // Snaps scale to 0.8 with a zero-length tween, so each punch starts from the same size
        // even when the panel was already showing.
        SkillShow.transform.DOScale(0.8f, 0f);
        SkillShow.transform.DOPunchScale(new Vector2(0.7f, 0.7f), 0.3f, 10, 1f);
        SkillShow.transform.Find("Text").GetComponent<Text>().text = str;
    }

    //金币数值更改
    public void MyGold(int operation, int numbr)
    {
        // operation 0 adds and any other value subtracts. Nothing here checks that Gold stays above
        // zero.
        if (operation == 0)
            Gold += numbr;
        else
            Gold -= numbr;
        // Refreshes the label after every change, so callers never update GoldText themselves.
        // MyGold(0, 0) in Start uses this just to reformat the current total.
        GoldText.GetComponent<Text>().text = GoldShow(Gold);
    }

    void Awake()
    {
        // Order matters: LoadByJson runs first and sets the per-type hero levels and Gold. The
        // loaders below fill the tables that Start's ChangeSprice needs, so all must finish before
        // Start.
        LoadByJson();
        LoadGoldJson();
        LoadNeedGoldJson();
        LoadBossHpJson();
        LoadHeroSkillJson();
        LoadMosterJson();
    }

    // Use this for initialization
    void Start()
    {
        AtteckImg.onClick.AddListener(() => { AttackOnClick(); });
        AtteckSpeedImg.onClick.AddListener(() => { AttackSpeedOnClick(); });
        MoreGoldImg.onClick.AddListener(() => { MoreGoldOnClick(); });
        // Needs HeroLvelUpGold filled and every PlayerController level set, which Awake guarantees
        // through either the save or the default-to-1 branch.
        ChangeSprice();
        ChangeLevelImg();
        // Replaces the unformatted gold text SetGame may have written with GoldShow's formatting.
        MyGold(0, 0);
        HeroUpNumber();
    }

    // Update is called once per frame
    void Update()
    {
        //关闭提示
        if (Input.GetMouseButtonDown(0))
        {
            // Any left click closes both popups. HeroUp is snapped to x 1000 so the next
            // HeroUpPrompt slides in from there.
            SkillShow.SetActive(false);
            HeroUp.SetActive(false);
            HeroUp.transform.DOMoveX(1000f, 0f);
        }

        //自动战斗buff持续时间
        if (IsAttack)
        {
            // All timers use unscaled time so the speed buff's timeScale of 2 does not halve their
            // real-time length.
            AttackCutTimr -= Time.unscaledDeltaTime;
            if (AttackCutTimr <= 0)
            {
                IsAttack = false;
                AtteckImg.transform.Find("Time").gameObject.SetActive(false);
            }
            else
            {
                // Truncates toward zero, so 29.7 s left shows "29".
                AtteckImg.transform.Find("Time").GetComponent<Text>().text = (int)AttackCutTimr + string.Empty;
            }
        }

        //自动战斗buffCD时间
        if (IsAttackBlack)
        {
            attackCd -= Time.unscaledDeltaTime;
            if (attackCd <= 0)
            {
                IsAttackBlack = false;
                AtteckImg.transform.Find("blackImg").gameObject.SetActive(false);
            }
            else
            {
                // Fill shrinks with the cooldown: 33 s left of 66 gives 0.5.
                AtteckImg.transform.Find("blackImg").GetComponent<Image>().fillAmount = attackCd / (30 + 36);
            }
        }

        //加速战斗buff持续时间
        if (IsAttackSpeed)
        {
            AttackSpeedCutTimr -= Time.unscaledDeltaTime;
            if (AttackSpeedCutTimr <= 0)
            {
                IsAttackSpeed = false;
                // Restores normal game speed only when the speed buff ends; AttackSpeedOnClick is
                // where it was doubled.
                Time.timeScale = 1;
                AtteckSpeedImg.transform.Find("Time").gameObject.SetActive(false);
            }
            else
            {
                AtteckSpeedImg.transform.Find("Time").GetComponent<Text>().text = (int)AttackSpeedCutTimr + string.Empty;
            }
        }

        //加速战斗buffCD时间
        if (IsAttackSpeedBlack)
        {
            attackSpeedCd -= Time.unscaledDeltaTime;
            if (attackSpeedCd <= 0)
            {
                IsAttackSpeedBlack = false;
                AtteckSpeedImg.transform.Find("blackImg").gameObject.SetActive(false);
            }
            else
            {
                AtteckSpeedImg.transform.Find("blackImg").GetComponent<Image>().fillAmount = attackSpeedCd / (30 + 36);
            }
        }

        //获得金币更多时间翻倍
        if (IsMoreGold)
        {
            MoreGoldTimr -= Time.unscaledDeltaTime;
            if (MoreGoldTimr <= 0)
            {
                IsMoreGold = false;
                MoreGoldImg.transform.Find("Time").gameObject.SetActive(false);
            }
            else
            {
                MoreGoldImg.transform.Find("Time").GetComponent<Text>().text = (int)MoreGoldTimr + string.Empty;
            }
        }

        //获得金币更多CD时间
        if (IsMoreGoldBlack)
        {
            moreGoldCd -= Time.unscaledDeltaTime;
            if (moreGoldCd <= 0)
            {
                IsMoreGoldBlack = false;
                MoreGoldImg.transform.Find("blackImg").gameObject.SetActive(false);
            }
            else
            {
                // Divides by 150, the full gold cooldown: 75 s left gives 0.5.
                MoreGoldImg.transform.Find("blackImg").GetComponent<Image>().fillAmount = moreGoldCd / (30 + 120);
            }
        }

        //提示消失时间
        if (IsPromptImg)
        {
            // Each PromptTxt call resets this to 2, so a new prompt restarts the 2 s countdown.
            PromptImgTime -= Time.unscaledDeltaTime;
            if (PromptImgTime <= 0)
            {
                PromptImg.SetActive(false);
                PromptImgTime = 1;
                IsPromptImg = false;
            }
        }
        // 安卓android app退出
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // Saves before quitting because this is the Android back-button exit.
            SaveByJson();
            Application.Quit();
        }
    }

    /// <summary>
    /// 获得物品时间翻倍按钮点击事件
    /// </summary>
    void MoreGoldOnClick()
    {
        // The cooldown flag alone gates the click. Since the cooldown outlasts the buff, a second
        // buff can never overlap the first.
        if (!IsMoreGoldBlack)
        {
            // 120 s of doubled gold. The flag only marks the buff active; code reading IsMoreGold
            // would apply the doubling.
            MoreGoldTimr = 120;
            IsMoreGold = true;
            IsMoreGoldBlack = true;
            moreGoldCd = 30 + 120;
            MoreGoldImg.transform.Find("Time").gameObject.SetActive(true);
            MoreGoldImg.transform.Find("blackImg").gameObject.SetActive(true);
        }
        else
        {
            PromptTxt("请稍等");
        }

    }

    /// <summary>
    /// 攻击按钮点击事件
    /// </summary>
    void AttackOnClick()
    {
        if (!IsAttackBlack)
        {
            // The PlayerController call comes first, then the 30 s timer and the 66 s cooldown
            // start together.
            PlayerController.Instance.wildBuff();
            AttackCutTimr = 30;
            IsAttack = true;
            IsAttackBlack = true;
            attackCd = 30 + 36;
            AtteckImg.transform.Find("Time").gameObject.SetActive(true);
            AtteckImg.transform.Find("blackImg").gameObject.SetActive(true);
        }
        else
        {
            PromptTxt("请稍等");
        }

    }

    /// <summary>
    /// 攻速按钮点击事件
    /// </summary>
    void AttackSpeedOnClick()
    {
        if (!IsAttackSpeedBlack)
        {
            PlayerController.Instance.violentBuff();
            AttackSpeedCutTimr = 30;
            // Doubles game speed for 30 s. Update resets timeScale to 1 when AttackSpeedCutTimr
            // runs out.
            Time.timeScale = 2;
            IsAttackSpeed = true;
            IsAttackSpeedBlack = true;
            attackSpeedCd = 30 + 36;
            AtteckSpeedImg.transform.Find("Time").gameObject.SetActive(true);
            AtteckSpeedImg.transform.Find("blackImg").gameObject.SetActive(true);
        }
        else
        {
            PromptTxt("请稍等");
        }
    }

    //改变价格
    public void ChangeSprice()
    {
        // Each hero type's current level is the key into the 1-based price table. A level of 0, or
        // one beyond the last row of Json/gold, throws KeyNotFoundException.
        SwordSprice = HeroLvelUpGold[PlayerController.SwordTop].gold;
        SwordSpriceTxt.text = GoldShow(SwordSprice) + string.Empty;
        ShoterAprice = HeroLvelUpGold[PlayerController.ShoterTop].gold;
        ShoterApriceTxt.text = GoldShow(ShoterAprice) + string.Empty;
        MageSprice = HeroLvelUpGold[PlayerController.MageTop].gold;
        MageSpriceTxt.text = GoldShow(MageSprice) + string.Empty;
        AlchemistSprice = HeroLvelUpGold[PlayerController.AlchemistTop].gold;
        AlchemistTxt.text = GoldShow(AlchemistSprice) + string.Empty;
        AssassinSprice = HeroLvelUpGold[PlayerController.AssassinTop].gold;
        AssassinTxt.text = GoldShow(AssassinSprice) + string.Empty;
    }

    /// <summary>
    /// 金币显示更改
    /// </summary>
    /// <param name="goldNumber"></param>
    /// <returns></returns>
    public string GoldShow(double goldNumber)
    {
        string GoldStr = string.Empty;
        // Tiers use thresholds of 1,000, 1,000,000 and 1,000,000,000, each rounded to two
        // decimals. For example, 999 gives "999", 1500 gives "1.5K", 2,345,678 gives "2.35W" and
        // 3,000,000,000 gives "3E".
        if (goldNumber < 1000)
        {
            GoldStr = goldNumber + string.Empty;
        }
        else if (goldNumber >= 1000 && goldNumber < 1000000)
        {
            GoldStr = Math.Round(goldNumber / 1000, 2) + "K";
        }
        else if (goldNumber >= 1000000 && goldNumber < 1000000000)
        {
            GoldStr = Math.Round(goldNumber / 1000000, 2) + "W";
        }
        else
        {
            GoldStr = Math.Round(goldNumber / 1000000000, 2) + "E";
        }
        return GoldStr;
    }

    /// <summary>
    /// 加载英雄升级价格
    /// </summary>
    public void LoadGoldJson()
    {
        allCard = new List<HeroLevel>();
        TextAsset textAsset = Resources.Load<TextAsset>("Json/gold");
        // Parses into a JsonData tree and serializes it again before the typed parse. The file
        // must hold a top-level array whose entries map onto HeroLevel.
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        allCard = JsonMapper.ToObject<List<HeroLevel>>(jsonData.ToJson());
        for (int i = 0; i < allCard.Count; i++)
        {
            // Key i + 1 makes row 0 the price for level 1.
            HeroLvelUpGold.Add(i + 1, allCard[i]);
        }
    }

    /// <summary>
    /// 加载级数价格
    /// </summary>
    public void LoadNeedGoldJson()
    {
        allSkillLevel = new List<SkillLevel>();
        TextAsset textAsset = Resources.Load<TextAsset>("Json/needGold");
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        allSkillLevel = JsonMapper.ToObject<List<SkillLevel>>(jsonData.ToJson());
        for (int i = 0; i < allSkillLevel.Count; i++)
        {
            // Also 1-based, matching HeroLvelUpGold.
            SkilllevelUpGold.Add(i + 1, allSkillLevel[i]);
        }
    }

    /// <summary>
    /// boss血量
    /// </summary>
    public void LoadBossHpJson()
    {
        bossHp = new List<BossHp>();
        TextAsset textAsset = Resources.Load<TextAsset>("Json/BossHp");
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        bossHp = JsonMapper.ToObject<List<BossHp>>(jsonData.ToJson());
        foreach (var item in bossHp)
        {
            // Dictionary.Add throws on a repeated bossLevel, so each row's level must be distinct.
            BossHpDic.Add(item.bossLevel, item.Hp);
        }
    }

    /// <summary>
    /// 英雄技能
    /// </summary>
    public void LoadHeroSkillJson()
    {
        heroskill = new List<Skill>();
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Skill");
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        heroskill = JsonMapper.ToObject<List<Skill>>(jsonData.ToJson());
        for (int i = 0; i < heroskill.Count; i++)
        {
            // Zero-based: row 0 of Json/Skill is key 0.
            HeroSkill.Add(i, heroskill[i]);
        }
    }

    /// <summary>
    /// 怪的位置Json
    /// </summary>
    public void LoadMosterJson()
    {
        mosterPosList = new List<mosterPos>();
        TextAsset textAsset = Resources.Load<TextAsset>("Json/moster");
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        mosterPosList = JsonMapper.ToObject<List<mosterPos>>(jsonData.ToJson());
        for (int i = 0; i < mosterPosList.Count; i++)
        {
            // Zero-based like HeroSkill, keyed by row order.
            mosterPosDic.Add(i, mosterPosList[i]);
        }
    }

    //列表改变进度条
    public List<GameObject> levelimg = new List<GameObject>();
    //改变层数进度条图片
    public void ChangeLevelImg()
    {
        // Hides every segment first, then shows the first WaveTime ones, so a lower WaveTime than
        // last time still shows correctly.
        for (int i = 0; i < levelimg.Count; i++)
        {
            levelimg[i].transform.gameObject.SetActive(false);
        }
        // WaveTime must not exceed levelimg.Count, or levelimg[i] throws.
        for (int i = 0; i < WaveTime; i++)
        {
            levelimg[i].transform.gameObject.SetActive(true);
        }
        // Shows waves remaining: WaveTime 3 gives "7/10 波" and a slider value of 0.7.
        levelSlider.GetComponentInChildren<Text>().text = 10 - WaveTime + "/10 波";
        levelSlider.GetComponent<Slider>().value = 1 - WaveTime / 10f;
    }

    public void PromptTxt(string str)
    {
        //提示文字显示
        IsPromptImg = true;
        // Set to 2 here, unlike the value 1 that Update restores after hiding, so every prompt
        // shows for 2 s.
        PromptImgTime = 2;
        PromptImg.SetActive(true);
        PromptImg.transform.DOScale(0.8f, 0f);
        PromptImg.transform.DOPunchScale(new Vector2(0.8f, 0.8f), 0.3f, 10, 1f);
        PromptImg.transform.Find("Text").GetComponent<Text>().text = str;
    }

    #region  数据存取json
    /// <summary>
    /// 存储数据
    /// </summary>
    /// <returns></returns>
    Save CreatSaveGo()
    {
        Save save = new Save();
        // Only slots with exactly one child count as occupied; empty slots are not recorded.
        for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
        {
            if (PlayerController.Instance.ShotPos[i].childCount == 1)
            {
                // IsMen on the placed model picks the HeroAttribute entry. Stats come from that
                // per-type entry, not from the model, so two slots of the same type save the same
                // stats.
                int heroType = PlayerController.Instance.ShotPos[i].GetChild(0).GetComponent<hero>().IsMen;
                Allhero user = new Allhero()
                {
                    pos = i,
                    level = HeroAttribute[heroType].GetComponent<swordsmen>().level,
                    ismen = HeroAttribute[heroType].GetComponent<swordsmen>().IsMen,
                    damage = HeroAttribute[heroType].GetComponent<swordsmen>().damage,
                    PctDamage = HeroAttribute[heroType].GetComponent<swordsmen>().PctDamage,
                    crit = HeroAttribute[heroType].GetComponent<swordsmen>().crit,
                    PctCrit = HeroAttribute[heroType].GetComponent<swordsmen>().PctCrit,
                    PctSkill = HeroAttribute[heroType].GetComponent<swordsmen>().PctSkill,
                };
                save.allheroes.Add(user);
            }
        }
        // Only gold and checkpoint are saved besides heroes. WaveTime and buff timers are not, so
        // loading starts a fresh wave count.
        save.Gold = Gold;
        save.CheckPoint = CheckPoint;
        return save;
    }

    /// <summary>
    /// 读取数据 设置游戏
    /// </summary>
    /// <param name="save"></param>
    void SetGame(Save save)
    {
        for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
        {
            // Clears any heroes already in the slots first. Destroy takes effect at the end of the
            // frame, so the old children still exist during the loop below.
            if (PlayerController.Instance.ShotPos[i].childCount == 1)
            {
                GameObject.Destroy(PlayerController.Instance.ShotPos[i].GetChild(0).gameObject);
            }
        }
        for (int i = 0; i < save.allheroes.Count; i++)
        {
            // ismen values 0–4 each choose a prefab, a HeroAttribute index and a PlayerController
            // level field. A record with any other value is skipped.
            if (save.allheroes[i].ismen == 0)
            {
                GameObject hero = Instantiate(Resources.Load("Prefabs/model/swordsmen")) as GameObject;
                // The saved pos must be a valid index into ShotPos, or this throws.
                hero.transform.SetParent(PlayerController.Instance.ShotPos[save.allheroes[i].pos].transform);
                hero.transform.localPosition = Vector3.zero;
                // Called once per restored hero, immediately after it is parented to its slot.
                PlayerController.Instance.fightes();
                hero.transform.GetComponent<hero>().IsMen = save.allheroes[i].ismen;
                HeroAttribute[0].GetComponent<swordsmen>().level = save.allheroes[i].level;
                HeroAttribute[0].GetComponent<swordsmen>().damage = save.allheroes[i].damage;
                HeroAttribute[0].GetComponent<swordsmen>().PctDamage = save.allheroes[i].PctDamage;
                HeroAttribute[0].GetComponent<swordsmen>().crit = save.allheroes[i].crit;
                HeroAttribute[0].GetComponent<swordsmen>().PctCrit = save.allheroes[i].PctCrit;
                HeroAttribute[0].GetComponent<swordsmen>().PctSkill = save.allheroes[i].PctSkill;
                // The hero's saved level becomes the type's price-table key that ChangeSprice
                // reads in Start.
                PlayerController.SwordTop = save.allheroes[i].level;
                // Marks this type as already fielded on its HeroAttribute entry.
                HeroAttribute[0].GetComponent<UGUIDrag>().IsHeroUp = true;
            }
            else if (save.allheroes[i].ismen == 1)
            {
                GameObject hero = Instantiate(Resources.Load("Prefabs/model/shoter")) as GameObject;
                hero.transform.SetParent(PlayerController.Instance.ShotPos[save.allheroes[i].pos].transform);
                hero.transform.localPosition = Vector3.zero;
                PlayerController.Instance.fightes();
                hero.transform.GetComponent<hero>().IsMen = save.allheroes[i].ismen;
                HeroAttribute[1].GetComponent<swordsmen>().level = save.allheroes[i].level;
                HeroAttribute[1].GetComponent<swordsmen>().damage = save.allheroes[i].damage;
                HeroAttribute[1].GetComponent<swordsmen>().PctDamage = save.allheroes[i].PctDamage;
                HeroAttribute[1].GetComponent<swordsmen>().crit = save.allheroes[i].crit;
                HeroAttribute[1].GetComponent<swordsmen>().PctCrit = save.allheroes[i].PctCrit;
                HeroAttribute[1].GetComponent<swordsmen>().PctSkill = save.allheroes[i].PctSkill;
                PlayerController.ShoterTop = save.allheroes[i].level;
                HeroAttribute[1].GetComponent<UGUIDrag>().IsHeroUp = true;
            }
            else if (save.allheroes[i].ismen == 2)
            {
                GameObject hero = Instantiate(Resources.Load("Prefabs/model/mage")) as GameObject;
                hero.transform.SetParent(PlayerController.Instance.ShotPos[save.allheroes[i].pos].transform);
                hero.transform.localPosition = Vector3.zero;
                PlayerController.Instance.fightes();
                hero.transform.GetComponent<hero>().IsMen = save.allheroes[i].ismen;
                HeroAttribute[2].GetComponent<swordsmen>().level = save.allheroes[i].level;
                HeroAttribute[2].GetComponent<swordsmen>().damage = save.allheroes[i].damage;
                HeroAttribute[2].GetComponent<swordsmen>().PctDamage = save.allheroes[i].PctDamage;
                HeroAttribute[2].GetComponent<swordsmen>().crit = save.allheroes[i].crit;
                HeroAttribute[2].GetComponent<swordsmen>().PctCrit = save.allheroes[i].PctCrit;
                HeroAttribute[2].GetComponent<swordsmen>().PctSkill = save.allheroes[i].PctSkill;
                PlayerController.MageTop = save.allheroes[i].level;
                HeroAttribute[2].GetComponent<UGUIDrag>().IsHeroUp = true;
            }
            else if (save.allheroes[i].ismen == 3)
            {
                GameObject hero = Instantiate(Resources.Load("Prefabs/model/alchemist")) as GameObject;
                hero.transform.SetParent(PlayerController.Instance.ShotPos[save.allheroes[i].pos].transform);
                hero.transform.localPosition = Vector3.zero;
                PlayerController.Instance.fightes();
                hero.transform.GetComponent<hero>().IsMen = save.allheroes[i].ismen;
                HeroAttribute[3].GetComponent<swordsmen>().level = save.allheroes[i].level;
                HeroAttribute[3].GetComponent<swordsmen>().damage = save.allheroes[i].damage;
                HeroAttribute[3].GetComponent<swordsmen>().PctDamage = save.allheroes[i].PctDamage;
                HeroAttribute[3].GetComponent<swordsmen>().crit = save.allheroes[i].crit;
                HeroAttribute[3].GetComponent<swordsmen>().PctCrit = save.allheroes[i].PctCrit;
                HeroAttribute[3].GetComponent<swordsmen>().PctSkill = save.allheroes[i].PctSkill;
                PlayerController.AlchemistTop = save.allheroes[i].level;
                HeroAttribute[3].GetComponent<UGUIDrag>().IsHeroUp = true;
            }
            else if (save.allheroes[i].ismen == 4)
            {
                GameObject hero = Instantiate(Resources.Load("Prefabs/model/assassin")) as GameObject;
                hero.transform.SetParent(PlayerController.Instance.ShotPos[save.allheroes[i].pos].transform);
                hero.transform.localPosition = Vector3.zero;
                PlayerController.Instance.fightes();
                hero.transform.GetComponent<hero>().IsMen = save.allheroes[i].ismen;
                HeroAttribute[4].GetComponent<swordsmen>().level = save.allheroes[i].level;
                HeroAttribute[4].GetComponent<swordsmen>().damage = save.allheroes[i].damage;
                HeroAttribute[4].GetComponent<swordsmen>().PctDamage = save.allheroes[i].PctDamage;
                HeroAttribute[4].GetComponent<swordsmen>().crit = save.allheroes[i].crit;
                HeroAttribute[4].GetComponent<swordsmen>().PctCrit = save.allheroes[i].PctCrit;
                HeroAttribute[4].GetComponent<swordsmen>().PctSkill = save.allheroes[i].PctSkill;
                PlayerController.AssassinTop = save.allheroes[i].level;
                HeroAttribute[4].GetComponent<UGUIDrag>().IsHeroUp = true;
            }
        }
        Gold = save.Gold;
        // Written unformatted here; Start's MyGold(0, 0) later reformats it through GoldShow.
        GoldText.GetComponent<Text>().text = Gold + string.Empty;
        CheckPoint = save.CheckPoint;
        monsterlevel.text = CheckPoint + string.Empty;
        // The next-level label is always the restored checkpoint plus one.
        nextmosterlevel.text = (CheckPoint + 1) + string.Empty;
        WaveTime = 0;
    }

    /// <summary>
    /// 存数据 Application.persistentDataPath 应用程序路径
    /// </summary>
    public void SaveByJson()
    {
        Save save = CreatSaveGo();
        // A single fixed file under persistentDataPath, overwritten on every save.
        string fileUrl = Application.persistentDataPath + "/ByJson.json";
        string strJson = JsonMapper.ToJson(save);
        StreamWriter sw = new StreamWriter(fileUrl);
        sw.Write(strJson);
        sw.Close();
    }

    /// <summary>
    /// 取数据
    /// </summary>
    private void LoadByJson()
    {
        string fileUrl = Application.persistentDataPath + "/ByJson.json";
        // A missing save file means a first run: all hero levels become 1, the first key of
        // HeroLvelUpGold, and the newbie guide is added under this object.
        if (File.Exists(fileUrl))
        {
            StreamReader sr = new StreamReader(fileUrl);
            string strJason = sr.ReadToEnd();
            sr.Close();
            // The file must deserialize into Save with an allheroes list. SetGame then rebuilds
            // slots, gold and checkpoint from it.
            SetGame(JsonMapper.ToObject<Save>(strJason));
        }
        else
        {
            PlayerController.SwordTop = 1;
            PlayerController.ShoterTop = 1;
            PlayerController.MageTop = 1;
            PlayerController.AlchemistTop = 1;
            PlayerController.AssassinTop = 1;
            GameObject guide = Instantiate(Resources.Load("Prefabs/NewbieGuide")) as GameObject;
            guide.transform.SetParent(this.transform);
            guide.transform.localPosition = Vector3.zero;
        }
    }

    public void SaveGame()
    {
        // Requests a quit and then saves. The save still runs in this call, because the
        // application does not close before the method returns.
        Application.Quit();
        Debug.Log("是否存储数据");
        SaveByJson();
    }
    #endregion
}
