/*
 * A damageable enemy: delayed hits lower a double HP pool, pay gold, queue critical or normal
 * damage popups and, on death, fade and destroy the object. Objects tagged Wall also run a 15
 * second countdown shown in BossTomeTxt. If it runs out before the kill, the object is removed
 * from BossController.AllMonster, slides away and is destroyed. Killing a Wall object advances
 * UIManager.CheckPoint and saves. Damage starts CuttimeDamage, which builds popup Text clones into
 * damages, and Update releases them one every 0.2 seconds through FlyTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Moster : MonoBehaviour
{
    Animator anim;
    public double MosterHp;
    public float MosterTime;
    private double SurHp;
    public GameObject HpBar;
    public Text ReduceHp;//减血特效
    public Text CritReduceHp;//暴击减血
    public Text BossTomeTxt;//boss倒计时
    bool IsTime;//定时器判断bool
    public Image HPBg;//血条背景图
    List<Text> damages = new List<Text>();//伤害集合
    float damageTime = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        // Zero HP from the inspector falls back to 1000, while MosterTime is always reset to 15
        // here, whatever the inspector holds.
        if (MosterHp == 0)
        {
            MosterHp = 1000f;
        }
        SurHp = MosterHp;
        MosterTime = 15;
        anim = GetComponentInChildren<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        // Only Wall objects count down, using unscaled time so the countdown ignores
        // Time.timeScale. The label drops the fraction, e.g. 9.8 s shows as 00:9.
        if (transform.tag == "Wall")
        {
            MosterTime -= Time.unscaledDeltaTime;
            BossTomeTxt.text = ("00:") + (int)MosterTime + "";
        }
        //时间到会走
        if (MosterTime <= 0 && SurHp != 0 && !IsTime && transform.tag == "Wall")//15秒以后会销毁
        {
            // IsTime makes this escape run only once, and SurHp != 0 keeps an already killed
            // monster from also taking it. WaveTime is reset here just as on a Wall kill.
            BossController.AllMonster.Remove(gameObject);
            transform.DOLocalMoveY(1500, 0.3f);
            StartCoroutine(Cuttime(1f));
            UIManager.WaveTime = 0;
            IsTime = true;
        }
        //减血特效
        if (damages.Count != 0)
        {
            // The popup clones already exist, so this only spaces their animations 0.2 s apart.
            // Each clone waits at the monster's origin until its turn.
            damageTime -= Time.deltaTime;
            if (damageTime <= 0)
            {
                FlyTo(damages[0]);
                damages.Remove(damages[0]);
                damageTime = 0.2f;
            }
        }
    }
    //怪物受到伤害
    public void Damage(bool isCrit, double damage)
    {
        StartCoroutine(CuttimeDamage(1, damage, isCrit));
    }
    /// <summary>
    /// A timer of 1 gives two 0.5 s waits: the hit is applied after the first, when timer reaches
    /// 0, and the coroutine ends after the second.
    /// </summary>
    IEnumerator CuttimeDamage(float timer, double damage, bool isCrit)
    {
        while (timer >= 0)
        {
            yield return new WaitForSeconds(0.5f);
            timer -= 1;
            if (timer == 0)
            {
                // A non-lethal hit pays gold equal to the damage truncated to int, doubled under
                // IsMoreGold, e.g. 12.6 damage pays 12 or 24.
                if (SurHp > damage)
                {
                    SurHp -= damage;
                    if (UIManager.IsMoreGold)
                    {
                        UIManager.Instance.MyGold(0, (int)damage * 2);
                    }
                    else
                    {
                        UIManager.Instance.MyGold(0, (int)damage);
                    }
                    // UIManager.IsAttack forces the critical template even when isCrit is false,
                    // and critical popups get an "@" appended to the formatted amount.
                    if (UIManager.IsAttack)
                    {
                        Text clone = Instantiate(CritReduceHp.GetComponent<Text>());
                        clone.transform.SetParent(transform);
                        clone.transform.localPosition = Vector3.zero;
                        clone.text = "-" + UIManager.Instance.GoldShow(damage) + "@";
                        damages.Add(clone);
                    }
                    else if (isCrit)
                    {
                        Text clone = Instantiate(CritReduceHp.GetComponent<Text>());
                        clone.transform.SetParent(transform);
                        clone.transform.localPosition = Vector3.zero;
                        clone.text = "-" + UIManager.Instance.GoldShow(damage) + "@";
                        damages.Add(clone);
                    }
                    else
                    {
                        Text clone = Instantiate(ReduceHp.GetComponent<Text>());
                        clone.transform.SetParent(transform);
                        clone.transform.localPosition = Vector3.zero;
                        clone.text = "-" + UIManager.Instance.GoldShow(damage) + "";
                        damages.Add(clone);
                    }
                    // Both values are cast to float for the slider, e.g. 250 left of 1000 gives
                    // 0.25.
                    HpBar.GetComponent<Slider>().value = (float)SurHp / (float)MosterHp;
                }
                else if (SurHp <= damage && SurHp > 0)
                {
                    // This branch is the killing hit. Once SurHp is 0 neither branch matches, so
                    // later hits change no HP or gold but still play the reaction, sound and coin
                    // drop below.
                    if (UIManager.IsAttack)
                    {
                        Text clone = Instantiate(CritReduceHp.GetComponent<Text>());
                        clone.transform.SetParent(transform);
                        clone.transform.localPosition = Vector3.zero;
                        clone.text = "-" + UIManager.Instance.GoldShow(damage) + "@";
                        damages.Add(clone);
                    }
                    else if (isCrit)
                    {
                        Text clone = Instantiate(CritReduceHp.GetComponent<Text>());
                        clone.transform.SetParent(transform);
                        clone.transform.localPosition = Vector3.zero;
                        clone.text = "-" + UIManager.Instance.GoldShow(damage) + "@";
                        damages.Add(clone);
                    }
                    else
                    {
                        Text clone = Instantiate(ReduceHp.GetComponent<Text>());
                        clone.transform.SetParent(transform);
                        clone.transform.localPosition = Vector3.zero;
                        clone.text = "-" + UIManager.Instance.GoldShow(damage) + "";
                        damages.Add(clone);
                    }
                    // The kill pays the HP that was left, not the hit: 40 HP left under a 100
                    // damage hit pays 40, or 80 under IsMoreGold.
                    if (UIManager.IsMoreGold)
                    {
                        UIManager.Instance.MyGold(0, (int)SurHp * 2);
                    }
                    else
                    {
                        UIManager.Instance.MyGold(0, (int)SurHp);
                    }
                    SurHp = 0;
                    HpBar.GetComponent<Slider>().value = 0f;
                    if (anim != null)
                    {
                        anim.SetTrigger("Death");
                    }
                    // The object leaves BossController.AllMonster at once, a second before Cuttime
                    // starts its fade.
                    BossController.AllMonster.Remove(gameObject);
                    StartCoroutine(Cuttime(1f));
                    // A Wall kill advances the checkpoint, calls SaveByJson, resets WaveTime and
                    // calls HeroUpNumber, in that order, so the new CheckPoint value is already
                    // set when SaveByJson runs.
                    if (transform.tag == "Wall")
                    {
                        UIManager.CheckPoint += 1;
                        UIManager.Instance.SaveByJson();
                        UIManager.WaveTime = 0;
                        UIManager.Instance.HeroUpNumber();
                    }
                }
                // Runs for any hit that reaches timer 0, lethal or not, including hits on a
                // monster that is already dead.
                if (anim != null)
                anim.SetTrigger("ByAttack");
                AudioManger.Instance.AudioPlay(5);
                GoldDrop();
            }
        }
    }
    /// <summary>
    /// Waits one second, fades HPBg and the first Image in this object or its children over one
    /// second, and destroys the GameObject when that fade completes.
    /// </summary>
    IEnumerator Cuttime(float timer)
    {
        while (timer >= 0)
        {
            yield return new WaitForSeconds(1f);
            timer -= 1;
            if (timer == 0)
            {
                HPBg.GetComponent<Image>().DOFade(0, 1f);
                gameObject.transform.GetComponentInChildren<Image>().DOFade(0, 1f).OnComplete(delegate ()//界面UI慢慢的消失
                {
                    Destroy(gameObject);//等待到倒计时结束之后我们把此界面关闭 并且把UI内的子物体销毁
                });
            }//销毁界面
        }

    }
    /// <summary>
    /// Loads the coin prefab from Resources on each call and spawns two under IsMoreGold, otherwise
    /// one, as children at the monster's origin, so they move with it.
    /// </summary>
    void GoldDrop()
    {
        if (UIManager.IsMoreGold)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/goldDrop")) as GameObject;
                obj.transform.SetParent(transform);
                obj.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            GameObject obj = Instantiate(Resources.Load("Prefabs/buttle/goldDrop")) as GameObject;
            obj.transform.SetParent(transform);
            obj.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Uses the same count rule as GoldDrop, but the coins come from ObjectPool and are parented to
    /// PlayerController.Instance.AllButtle at this monster's world position, so they are not
    /// children of the monster.
    /// </summary>
    void GoldDrop0()
    {
        if (UIManager.IsMoreGold)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject obj = ObjectPool.GetInstance().GetObj("goldDrop");
                obj.transform.SetParent(PlayerController.Instance.AllButtle);
                obj.transform.position = transform.position;
            }
        }
        else
        {
            GameObject obj = ObjectPool.GetInstance().GetObj("goldDrop");
            obj.transform.SetParent(PlayerController.Instance.AllButtle);
            obj.transform.position = transform.position;
        }


    }
    /// <summary>
    /// Fades the text in while rising 50 units in 0.2 s, holds for 0.2 s, then fades it out while
    /// rising to 100 units above its world y at the time of the call.
    /// </summary>
    public void FlyTo(Graphic graphic)
    {
        var rt = graphic.rectTransform;

        // 修改下颜色透明度
        var oldColor = graphic.color;
        oldColor.a = 0;
        graphic.color = oldColor;

        var seq = DOTween.Sequence();
        var t0 = rt.DOMoveY(rt.position.y + 50, 0.2f);
        var t1 = rt.DOMoveY(rt.position.y + 100, 0.2f);
        var txt0 = graphic.DOColor(new Color(oldColor.r, oldColor.g, oldColor.b, 1), 0.2f);
        var txt1 = graphic.DOColor(new Color(oldColor.r, oldColor.g, oldColor.b, 0), 0.2f);
        seq.Append(t0);
        seq.Join(txt0);
        seq.AppendInterval(0.2f);
        seq.Append(t1);
        seq.Join(txt1);
    }
}
