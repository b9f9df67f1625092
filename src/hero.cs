/*
 * Runs one hero in battle. On a timer it rolls a crit, picks a random monster, applies damage
 * through BossController at once and then spawns a delayed visual effect. IsMen picks which
 * PlayerController level, and which crit chance and attack interval from UIManager.HeroLvelUpGold,
 * apply. From level 30, attacks charge a skill, and the player releases it by dragging a marker
 * from the hero into the upper-right quarter of the screen. An attack card doubles damage until a
 * shared UIManager countdown runs out, and ChageAttack then resyncs level and animation.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class hero : MonoBehaviour
{
    /// <summary>
    /// Start fills this from the first three children, one Animator per level band. ChageAttack
    /// copies their controllers onto the active animator, so Start must fill the list before
    /// calling ChageAttack.
    /// </summary>
    private List<Animator> _anima = new List<Animator>();
    public int level = 1;
    /// <summary>
    /// Class index: 0 sword, 1 shoter, 2 mage, 3 alchemist, 4 assassin, matching the
    /// PlayerController level fields read in ChageAttack and Update.
    /// </summary>
    public int IsMen = 0;
    /// <summary>
    /// Counts attacks since the last released skill. Skillfree compares it with the class
    /// threshold, and a successful skill release resets it to 0.
    /// </summary>
    private int attackTimes = 0;
    /// <summary>
    /// Set once the skill is charged; while it is set, Update reads mouse input for the drag and
    /// drop.
    /// </summary>
    private bool IsSkillFree = false;
    /// <summary>
    /// True while the dragged marker sits in the valid drop area.
    /// </summary>
    private bool IsSlillPos = false;
    /// <summary>
    /// True from a press inside the drag area until the next mouse release.
    /// </summary>
    private bool IsChose = false;

    private GameObject heroquality;
    protected Animator _animator;
    /// <summary>
    /// Base per-level damage, read only by useviolent.
    /// </summary>
    private int attack = 2;
    private bool IsAtteckSpeed = false;
    private bool IsAtteck = false;

    //攻击速度制作
    private float creatbuttle = 1f;
    private float shoterButtletime = 0.2f;
    /// <summary>
    /// Seconds since the last attack. The first attack waits the initial 1 s held in creatbuttle,
    /// and later ones wait the interval taken from the table.
    /// </summary>
    private float timer;
    //伤害
    public float attecknumber = 0f;
    //技能制作
    private Transform red;

    /// <summary>
    /// red (child "drag") is the area a press must start in. green (child "Image") is the marker
    /// whose position becomes the skill's target.
    /// </summary>
    private GameObject green;
    private bool IsCritAttack = false;
    /// <summary>
    /// Threshold of the current class, kept for the charge bar's fraction.
    /// </summary>
    private int alltimes = 0;
    //使用卡牌时间
    private int userviolentcard = 1;
    /// <summary>
    /// Needs at least three children with Animators and children named heroquality, Image and drag.
    /// The charge bar and marker start hidden, with the bar at 0.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            _anima.Add(transform.GetChild(i).GetComponent<Animator>());
        }
        ChageAttack();
        heroquality = transform.Find("heroquality").gameObject;
        green = transform.Find("Image").gameObject;
        red = transform.Find("drag").transform;
        heroquality.SetActive(false);
        green.gameObject.SetActive(false);
        heroquality.GetComponent<Slider>().value = 0;

    }
    // Update is called once per frame
    void Update()
    {
        // Only a hero whose grandparent is the Player object fights; heroes placed elsewhere still
        // run the drag and card logic below.
        if (this.transform.parent.parent == GameObject.Find("Player").transform)
        {
            // Attacks need at least one monster and BossController.IsAttack set. Otherwise the
            // else branch clears the shared IsAttack flag, which stops every hero reading it.
            if (BossController.AllMonster.Count > 0 && BossController.IsAttack)
            {
                _animator.enabled = true;
                timer += Time.deltaTime;
                if (timer >= creatbuttle)
                {
                    // Skillfree counts this attack toward the skill charge before the attack
                    // itself runs.
                    Skillfree();
                    _animator.SetTrigger("Attack");
                    if (IsMen == 1)
                    {
                        // Random.Range with ints excludes 100, so the roll is 0 to 99, and a table
                        // crit value of 25 crits on 25 of the 100 possible rolls.
                        int IsCrit = UnityEngine.Random.Range(0, 100);
                        // The table row index is the class's level, so crit chance and interval
                        // change as that level rises.
                        if (IsCrit < UIManager.HeroLvelUpGold[PlayerController.ShoterTop].shoter_v)
                        {
                            attecknumber = PlayerController.ShoterTopCrit;
                            IsCritAttack = true;
                        }
                        else
                        {
                            attecknumber = PlayerController.ShotertTopAttack;
                            IsCritAttack = false;
                        }
                        // The interval is stored in hundredths: a table value of 150 waits 1.5 s
                        // before the next attack.
                        creatbuttle = UIManager.HeroLvelUpGold[PlayerController.ShoterTop].shoter_s / 100f;
                        // Random.Range excludes Count, so the index is a valid position in the
                        // non-empty monster list.
                        int monsterId = UnityEngine.Random.Range(0, BossController.AllMonster.Count);
                        Transform _transform = BossController.AllMonster[monsterId].transform;
                        // Damage lands now, scaled by the card multiplier of 1 or 2. The effect
                        // started below is only visual and arrives 0.3 to 0.4 s later, when the
                        // target may already be gone.
                        GameObject.Find("Boss").GetComponent<BossController>().Damage(IsCritAttack, monsterId, attecknumber * userviolentcard);
                        StartCoroutine(ButtleCttime(1, 2f, _transform));
                    }
                    else if (IsMen == 0)
                    {
                        int IsCrit = UnityEngine.Random.Range(0, 100);
                        if (IsCrit < UIManager.HeroLvelUpGold[PlayerController.SwordTop].swordsmen_v)
                        {
                            attecknumber = PlayerController.SwordTopCrit;
                            IsCritAttack = true;
                        }
                        else
                        {
                            attecknumber = PlayerController.SwordTopAttack;
                            IsCritAttack = false;
                        }
                        creatbuttle = UIManager.HeroLvelUpGold[PlayerController.SwordTop].swordmen_s / 100f;
                        int monsterId = UnityEngine.Random.Range(0, BossController.AllMonster.Count);
                        Transform _transform = BossController.AllMonster[monsterId].transform;
                        GameObject.Find("Boss").GetComponent<BossController>().Damage(IsCritAttack, monsterId, attecknumber * userviolentcard);
                        StartCoroutine(ButtleCttime(0, 2f, _transform));
                    }
                    else if (IsMen == 2)
                    {
                        // Above level 50 the mage spawns effect 3 after 0.3 s; at 50 or below it
                        // spawns effect 2 after 0.4 s. Damage is computed the same way in both
                        // cases.
                        if (level > 50)
                        {
                            int IsCrit = UnityEngine.Random.Range(0, 100);
                            if (IsCrit < UIManager.HeroLvelUpGold[PlayerController.MageTop].mage_v)
                            {
                                attecknumber = PlayerController.MageTopCrit;
                                IsCritAttack = true;
                            }
                            else
                            {
                                attecknumber = PlayerController.MageTopAttack;
                                IsCritAttack = false;
                            }
                            creatbuttle = UIManager.HeroLvelUpGold[PlayerController.MageTop].mage_s / 100f;
                            int monsterId = UnityEngine.Random.Range(0, BossController.AllMonster.Count);
                            Transform _transform = BossController.AllMonster[monsterId].transform;
                            GameObject.Find("Boss").GetComponent<BossController>().Damage(IsCritAttack, monsterId, attecknumber * userviolentcard);
                            StartCoroutine(ButtleCttime(3, 2f, _transform));
                        }
                        else
                        {
                            int IsCrit = UnityEngine.Random.Range(0, 100);
                            if (IsCrit < UIManager.HeroLvelUpGold[PlayerController.MageTop].mage_v)
                            {
                                attecknumber = PlayerController.MageTopCrit;
                                IsCritAttack = true;
                            }
                            else
                            {
                                attecknumber = PlayerController.MageTopAttack;
                                IsCritAttack = false;
                            }
                            creatbuttle = UIManager.HeroLvelUpGold[PlayerController.MageTop].mage_s / 100f;
                            int monsterId = UnityEngine.Random.Range(0, BossController.AllMonster.Count);
                            Transform _transform = BossController.AllMonster[monsterId].transform;
                            GameObject.Find("Boss").GetComponent<BossController>().Damage(IsCritAttack, monsterId, attecknumber * userviolentcard);
                            StartCoroutine(ButtleCttime(2, 3f, _transform));
                        }
                    }
                    else if (IsMen == 3)
                    {
                        int IsCrit = UnityEngine.Random.Range(0, 100);
                        if (IsCrit < UIManager.HeroLvelUpGold[PlayerController.AlchemistTop].alchemist_v)
                        {
                            attecknumber = PlayerController.AlchemistTopCrit;
                            IsCritAttack = true;
                        }
                        else
                        {
                            attecknumber = PlayerController.AlchemistAttack;
                            IsCritAttack = false;
                        }
                        creatbuttle = UIManager.HeroLvelUpGold[PlayerController.AlchemistTop].alchemist_s / 100f;
                        int monsterId = UnityEngine.Random.Range(0, BossController.AllMonster.Count);
                        Transform _transform = BossController.AllMonster[monsterId].transform;
                        GameObject.Find("Boss").GetComponent<BossController>().Damage(IsCritAttack, monsterId, attecknumber * userviolentcard);
                        StartCoroutine(ButtleCttime(4, 3f, _transform));
                    }
                    else if (IsMen == 4)
                    {
                        int IsCrit = UnityEngine.Random.Range(0, 100);
                        if (IsCrit < UIManager.HeroLvelUpGold[PlayerController.AssassinTop].thieves_v)
                        {
                            attecknumber = PlayerController.AssassinTopCrit;
                            IsCritAttack = true;
                        }
                        else
                        {
                            attecknumber = PlayerController.AssassinAttack;
                            IsCritAttack = false;
                        }
                        creatbuttle = UIManager.HeroLvelUpGold[PlayerController.AssassinTop].thieves_s / 100f;
                        int monsterId = UnityEngine.Random.Range(0, BossController.AllMonster.Count);
                        Transform _transform = BossController.AllMonster[monsterId].transform;
                        GameObject.Find("Boss").GetComponent<BossController>().Damage(IsCritAttack, monsterId, attecknumber * userviolentcard);
                        StartCoroutine(ButtleCttime(5, 2f, _transform));
                    }
                    // The timer is reset only when an attack fires, so time keeps adding up until
                    // the interval is reached.
                    timer = 0f;
                }
            }
            else
            {
                BossController.IsAttack = false;
            }
        }
        if (IsAtteck)
        {
            // When the shared countdown reaches 0 or below, the multiplier drops back to 1 and
            // ChageAttack rebuilds level and animation. IsAtteck makes this run once per card use.
            if (UIManager.AttackCutTimr <= 0)
            {
                userviolentcard = 1;
                ChageAttack();
                IsAtteck = false;
            }
        }
        // Drag-to-cast runs every frame while the skill is charged, whether or not this hero is
        // fighting.
        if (IsSkillFree)
        {
            // PlayerController.IsOneSkill allows only one hero's drag to start at a time.
            if (Input.GetMouseButtonDown(0) && !PlayerController.IsOneSkill)
            {
                RectTransform p = red.gameObject.GetComponent<RectTransform>();
                // The press must fall inside the drag child's rectangle on screen.
                bool IsInRect = (RectTransformUtility.RectangleContainsScreenPoint(p, Input.mousePosition));
                if (IsInRect)
                {
                    green.gameObject.SetActive(true);
                    // The marker grows to 0.8 scale over 0.5 s, and ChangeEquip is switched off on
                    // every player for the length of the drag.
                    DOTween.To(() => green.transform.localScale, x => green.transform.localScale = x, new Vector3(0.8f, 0.8f, 0.8f), 0.5f);
                    IsChose = true;
                    PlayerController.IsOneSkill = true;
                    //消失上锁模块
                    for (int i = 0; i < PlayerController.Instance.players.Count; i++)
                    {
                        PlayerController.Instance.players[i].GetComponent<ChangeEquip>().enabled = false;

                    }
                }
            }
            if (Input.GetMouseButton(0))
            {
                if (IsChose)
                {
                    // The marker follows the mouse in screen coordinates.
                    green.transform.position = Input.mousePosition;

                    // Only the upper-right quarter counts: on a 1920 x 1080 screen the marker must
                    // be right of x 960 and above y 540. Screen sizes are ints, so /2 rounds down.
                    if (green.transform.position.x > Screen.width / 2)
                    {
                        if (green.transform.position.y > Screen.height / 2)
                        {
                            green.transform.GetComponent<Image>().color = Color.green;
                            // The green state also stops the marker blocking raycasts; the red
                            // state lets it block them again.
                            green.transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
                            IsSlillPos = true;
                        }
                        else
                        {
                            green.transform.GetComponent<Image>().color = Color.red;
                            green.transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            IsSlillPos = false;
                        }
                    }
                    else
                    {
                        green.transform.GetComponent<Image>().color = Color.red;
                        green.transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        IsSlillPos = false;
                    }
                }
            }
            // Any release ends the drag, but only a release in the valid area fires the skill and
            // clears the charge. Otherwise IsSkillFree stays set and the player can drag again.
            if (Input.GetMouseButtonUp(0))
            {
                if (IsSlillPos && IsChose)
                {
                    IsChose = false;
                    IsSlillPos = false;
                    IsSkillFree = false;
                    attackTimes = 0;
                    green.gameObject.SetActive(false);
                    // The marker's transform is passed as the target, so the skill effect appears
                    // where the marker was dropped.
                    SkillfreeOnClick(IsMen, green.transform);
                }
                else
                {
                    green.gameObject.SetActive(false);
                }
                IsChose = false;
                // A zero-length tween snaps the marker back to scale 0, so the next drag grows it
                // from nothing.
                DOTween.To(() => green.transform.localScale, x => green.transform.localScale = x, new Vector3(0, 0, 0), 0f);
                // Clears the one-skill lock and switches ChangeEquip back on for every player.
                PlayerController.IsOneSkill = false;
                for (int i = 0; i < PlayerController.Instance.players.Count; i++)
                {
                    PlayerController.Instance.players[i].GetComponent<ChangeEquip>().enabled = true;

                }

            }

        }

    }
    //技能制作
    public void Skillfree()
    {
        // Below level 30 no charge is counted and the bar stays hidden.
        if (level < 30)
        {
            return;
        }
        heroquality.SetActive(true);
        // Counting continues past the threshold until a release resets it. Reaching the threshold
        // arms the drag and switches off this hero's ChangeEquip.
        attackTimes++;
        switch (IsMen)
        {
            // Attacks needed per class: sword 12, shoter 12, mage 17, alchemist 7, assassin 30.
            case 0:
                alltimes = 12;
                if (attackTimes >= 12)
                {
                    IsSkillFree = true;
                    GetComponent<ChangeEquip>().enabled = false;
                }
                break;
            case 1:
                alltimes = 12;
                if (attackTimes >= 12)
                {
                    IsSkillFree = true;
                    GetComponent<ChangeEquip>().enabled = false;
                }
                break;
            case 2:
                alltimes = 17;
                if (attackTimes >= 17)
                {
                    IsSkillFree = true;
                    GetComponent<ChangeEquip>().enabled = false;
                }

                break;
            case 3:
                alltimes = 7;
                if (attackTimes >= 7)
                {
                    IsSkillFree = true;
                    GetComponent<ChangeEquip>().enabled = false;
                }
                break;
            case 4:
                alltimes = 30;
                if (attackTimes >= 30)
                {
                    IsSkillFree = true;
                    GetComponent<ChangeEquip>().enabled = false;
                }
                break;

        }
        // The bar shows the charge fraction: a mage after 10 attacks shows 10/17, about 0.59. The
        // float cast keeps the division from truncating to 0.
        heroquality.GetComponent<Slider>().value = (float)attackTimes / alltimes;
    }
    /// <summary>
    /// Plays sound 9 and hands the drop transform to the class's effect on PlayerController; a type
    /// outside 0 to 4 only plays the sound.
    /// </summary>
    public void SkillfreeOnClick(int heroType, Transform _transform)
    {
        AudioManger.Instance.AudioPlay(9);
        if (heroType == 0)
        {

            PlayerController.Instance.SwordEffect(_transform);
        }
        else if (heroType == 1)
        {
            PlayerController.Instance.ShoterEffect(_transform);

        }
        else if (heroType == 2)
        {
            PlayerController.Instance.mageEffect(_transform);

        }
        else if (heroType == 3)
        {
            PlayerController.Instance.AlchemistEffect(_transform);

        }
        else if (heroType == 4)
        {
            PlayerController.Instance.AssassinEffect(_transform);

        }
    }
    //英雄切换模块
    public void ChageAttack()
    {
        // Reads the class level from PlayerController, and any IsMen other than 0 to 3 is treated
        // as assassin.
        if (IsMen == 0)
        {
            level = PlayerController.SwordTop;
        }
        else if (IsMen == 1)
        {
            level = PlayerController.ShoterTop;
        }
        else if (IsMen == 2)
        {
            level = PlayerController.MageTop;
        }
        else if (IsMen == 3)
        {
            level = PlayerController.AlchemistTop;
        }
        else
        {
            level = PlayerController.AssassinTop;
        }
        // Takes the first Animator found on this object or its children, and that animator is then
        // reskinned with a band's controller.
        _animator = GetComponentInChildren<Animator>();
        // Bands: levels 1 to 24 use child 0's controller, 25 to 49 child 1's with its size, and 50
        // and up child 2's with its size and position. A level of 0 or below matches no band and
        // leaves the animator unchanged.
        if (level > 0 && level < 25)
        {
            _animator.runtimeAnimatorController = _anima[0].runtimeAnimatorController;
        }
        else if (level >= 25 && level < 50)
        {
            _animator.runtimeAnimatorController = _anima[1].runtimeAnimatorController;
            _animator.transform.GetComponent<RectTransform>().sizeDelta = _anima[1].gameObject.GetComponent<RectTransform>().sizeDelta;

        }
        else if (level >= 50)
        {
            _animator.runtimeAnimatorController = _anima[2].runtimeAnimatorController;
            _animator.transform.GetComponent<RectTransform>().sizeDelta = _anima[2].gameObject.GetComponent<RectTransform>().sizeDelta;
            _animator.transform.GetComponent<RectTransform>().position = _anima[2].gameObject.GetComponent<RectTransform>().position;
        }

    }
    /// <summary>
    /// Waits whole seconds and destroys obj once timer has counted down to 0: with timer 1 it waits
    /// 1 s, decrements, waits again and destroys after 2 s.
    /// </summary>
    private IEnumerator effecttime(float timer, GameObject obj)
    {
        while (timer >= 0)
        {
            yield return new WaitForSeconds(1f);
            if (timer == 0)
            {
                Destroy(obj);
            }
            timer--;

        }
    }
    /// <summary>
    /// Waits (timer + 1) ticks of 0.1 s, then spawns the effect, so 2 gives 0.3 s and 3 gives 0.4
    /// s. effect is the effect to spawn, not a hero type: 0 sword slash, 1 arrow, 2 and 3 mage, 4
    /// bottle, 5 assassin slash.
    /// </summary>
    private IEnumerator ButtleCttime(int effect, float timer, Transform _transform)
    {
        if (effect == 0)
        {
            while (timer >= 0)
            {
                yield return new WaitForSeconds(0.1f);
                if (timer == 0 && _transform != null)
                {
                    GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/SwordMenAtteck")) as GameObject;
                    obj.transform.SetParent(PlayerController.Instance.AllButtle);
                    // Slash effects appear at the target and are removed after a set time; a
                    // target destroyed meanwhile gets none. Projectiles start near the hero and
                    // are handed the target's transform to fly to.
                    obj.transform.position = _transform.position;
                    // effecttime(1) removes the slash object 2 s after it appears.
                    StartCoroutine(effecttime(1, obj));
                    AudioManger.Instance.AudioPlay(0);
                }
                timer--;
            }
        }
        else if (effect == 1)
        {
            while (timer >= 0)
            {
                yield return new WaitForSeconds(0.1f);
                if (timer == 0)
                {
                    GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/arrow")) as GameObject;
                    obj.transform.SetParent(PlayerController.Instance.AllButtle);
                    // Spawn offsets from the hero differ per projectile: arrow +30/-20, mage shot
                    // +50/-20, and fire and bottle +30/-45.
                    obj.transform.position = new Vector2(transform.position.x + 30, transform.position.y - 20);
                    obj.transform.GetComponent<ButtleRun>().MonsterPos = _transform;
                    AudioManger.Instance.AudioPlay(1);
                }
                timer--;
            }
        }
        else if (effect == 2)
        {
            while (timer >= 0)
            {
                yield return new WaitForSeconds(0.1f);

                if (timer == 0)
                {

                    GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/mageButtle")) as GameObject;
                    obj.transform.SetParent(PlayerController.Instance.AllButtle);
                    obj.transform.position = new Vector2(transform.position.x + 50, transform.position.y - 20);
                    obj.transform.GetComponent<ButtleRun>().MonsterPos = _transform;
                    AudioManger.Instance.AudioPlay(2);
                }
                timer--;
            }
        }
        else if (effect == 3)
        {
            while (timer >= 0)
            {
                yield return new WaitForSeconds(0.1f);
                if (timer == 0)
                {
                    GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/fire")) as GameObject;
                    obj.transform.SetParent(PlayerController.Instance.AllButtle);
                    obj.transform.position = new Vector2(transform.position.x + 30, transform.position.y - 45);
                    obj.transform.GetComponent<ButtleRun>().MonsterPos = _transform;
                    AudioManger.Instance.AudioPlay(3);
                }
                timer--;
            }
        }
        else if (effect == 4)
        {
            while (timer >= 0)
            {
                yield return new WaitForSeconds(0.1f);

                if (timer == 0)
                {
                    GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/bottle")) as GameObject;
                    obj.transform.SetParent(PlayerController.Instance.AllButtle);
                    obj.transform.position = new Vector2(transform.position.x + 30, transform.position.y - 45);
                    // The bottle steers with the bottlerun component instead of ButtleRun, and it
                    // shares sound 3 with fire.
                    obj.transform.GetComponent<bottlerun>().MonsterPos = _transform;
                    AudioManger.Instance.AudioPlay(3);
                }
                timer--;
            }

        }
        else if (effect == 5)
        {
            while (timer >= 0)
            {
                yield return new WaitForSeconds(0.1f);
                if (timer == 0 && _transform != null)
                {
                    GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/AssassinAtteck")) as GameObject;
                    obj.transform.SetParent(PlayerController.Instance.AllButtle);
                    obj.transform.position = _transform.position;
                    StartCoroutine(effecttime(1, obj));
                    AudioManger.Instance.AudioPlay(4);
                }
                timer--;
            }
        }
    }
    //攻击卡使用模块
    public void useviolent()
    {
        // The card doubles the damage of every attack (userviolentcard 2) until the shared 15-unit
        // countdown reaches 0.
        if (userviolentcard <= 1)
        {
            {
                // Because of the userviolentcard <= 1 guard, using a card while one is active
                // neither stacks the multiplier nor restarts the countdown.
                userviolentcard++;
                // Example: level 10 gives 10 * 2 * 2 = 40. The next attack in Update overwrites
                // attecknumber with the table value, so the lasting effect is the multiplier.
                attecknumber = (level * attack) * userviolentcard;
                // IsAtteck lets Update restore the multiplier once UIManager.AttackCutTimr runs
                // out.
                IsAtteck = true;
                UIManager.AttackCutTimr = 15;

            }
        }
    }
}
