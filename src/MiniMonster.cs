/*
 * A small enemy that takes delayed hits, pays gold for each one, shows floating damage numbers,
 * and fades out and destroys itself when its HP reaches zero. Damage starts a CuttimeDamage
 * coroutine. That coroutine changes SurHp, the health slider and gold, then queues the amount in
 * damages. Update turns each queued amount into a text popup, one every 0.2 seconds, and passes it
 * to FlyTo. A lethal hit removes the object from BossController.AllMonster and starts Cuttime,
 * which fades the images and destroys the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MiniMonster : MonoBehaviour
{
    Animator anim;
    public float MosterHp;
    public float SurHp;
    public GameObject HpBar;
    public Text ReduceHp;
    public Image HPBg;
    List<float> damages = new List<float>();
    float damageTime = 0.2f;
    GameObject GoldPrefab;
    // Start is called before the first frame update
    void Start()
    {
        // An unset HP of zero from the inspector falls back to 10, so the SurHp / MosterHp ratio
        // for the health bar has a non-zero divisor.
        if (MosterHp == 0)
        {
            MosterHp = 10f;
        }
        SurHp = MosterHp;
        anim = GetComponentInChildren<Animator>();
    }

    public void Damage(float damage)
    {
        StartCoroutine(CuttimeDamage(1, damage));

    }


    // Update is called once per frame
    void Update()
    {
        // damageTime only counts down while numbers are queued and resets to 0.2 after each popup,
        // so a burst of three hits shows its numbers 0.2 s apart.
        if (damages.Count != 0)
        {
            damageTime -= Time.deltaTime;
            if (damageTime <= 0)
            {
                // Each popup is a fresh copy of the ReduceHp template, placed 60 units above the
                // monster's local origin.
                Text clone = Instantiate(ReduceHp.GetComponent<Text>());
                clone.transform.SetParent(transform);
                clone.transform.localPosition = new Vector2(0, 60);
                clone.text = "-" + damages[0] + "";
                damages.Remove(damages[0]);
                FlyTo(clone);
                damageTime = 0.2f;
            }
        }
    }
    /// <summary>
    /// Called with 1, it waits one second, fades the background and the first Image in this object
    /// or its children over one second, and destroys the GameObject when that fade completes.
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
                gameObject.transform.GetComponentInChildren<Image>().DOFade(0, 1f).OnComplete(delegate ()
                 {
                     Destroy(gameObject);
                 });
            }
        }

    }


    /// <summary>
    /// With timer 1 the loop runs twice. After the first 0.5 s wait the timer becomes 0 and the hit
    /// is applied. After the second wait it becomes -1 and the coroutine ends, so each hit lands
    /// 0.5 s after Damage.
    /// </summary>
    IEnumerator CuttimeDamage(float timer, float damage)
    {
        while (timer >= 0)
        {
            yield return new WaitForSeconds(0.5f);
            timer -= 1;
            // A hit that lands after the monster has died does nothing.
            if (timer == 0 && SurHp > 0)
            {
                if (SurHp > damage)
                {
                    SurHp -= damage;
                    if (UIManager.IsMoreGold)
                    {
                        // The (int) cast applies before * 2, so a 3.7 damage hit pays 3 gold, or 6
                        // under IsMoreGold.
                        UIManager.Instance.MyGold(0, (int)damage * 2);
                    }
                    else
                    {
                        UIManager.Instance.MyGold(0, (int)damage);
                    }
                    HpBar.GetComponent<Slider>().value = SurHp / MosterHp;
                    damages.Add(damage);
                }
                else
                {
                    damages.Add(damage);
                    // The killing blow pays only the HP that was left, e.g. 4 HP remaining under a
                    // 10 damage hit gives 4 gold, with no IsMoreGold doubling in this branch.
                    UIManager.Instance.MyGold(0, (int)SurHp);
                    SurHp = 0;
                    HpBar.GetComponent<Slider>().value = 0f;
                    if (anim != null)
                    {
                        anim.SetTrigger("Death");
                    }
                    BossController.AllMonster.Remove(gameObject);
                    StartCoroutine(Cuttime(1f));
                }
                // The hit reaction and coin drop run on every applied hit, the killing one
                // included.
                if (anim != null)
                anim.SetTrigger("ByAttack");
                GoldDrop();
            }
        }
    }
    /// <summary>
    /// Spawns two coin prefabs under IsMoreGold, otherwise one, as children at this monster's local
    /// origin.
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
    /// Fades the text in while moving it 30 units up in 0.2 s, holds for 0.2 s, then fades it out
    /// while moving it to 60 units above its start, 0.6 s in total. Both targets come from the
    /// world y at the moment of the call.
    /// </summary>
    public void FlyTo(Graphic graphic)
    {
        var rt = graphic.rectTransform;

        // 修改下颜色透明度
        var oldColor = graphic.color;
        oldColor.a = 0;
        graphic.color = oldColor;

        var seq = DOTween.Sequence();
        var t0 = rt.DOMoveY(rt.position.y + 30, 0.2f);
        var t1 = rt.DOMoveY(rt.position.y + 60, 0.2f);
        var txt0 = graphic.DOColor(new Color(oldColor.r, oldColor.g, oldColor.b, 1), 0.2f);
        var txt1 = graphic.DOColor(new Color(oldColor.r, oldColor.g, oldColor.b, 0), 0.2f);
        seq.Append(t0);
        seq.Join(txt0);
        seq.AppendInterval(0.2f);
        seq.Append(t1);
        seq.Join(txt1);
    }
}
