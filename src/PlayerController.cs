/*
 * Spawns hero visual effects and runs the five hero skills, each of which deals repeated damage to
 * every monster in BossController.AllMonster. A skill takes two calls in sequence: an ...Effect
 * method plays a lead-in effect and starts SKillTime, which about 1.5 seconds later calls the
 * matching damage method. That method reads two of the class's static bonus fields, damages each
 * monster several times, shows a hit effect and plays a sound. Every spawned effect is removed
 * later by the effecttime coroutine. fightes rebuilds the players list that wildBuff reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
public class PlayerController : MonoBehaviour
{
    //单例模式
    public static PlayerController _instance = null;

    /// <summary>
    /// Lazily finds the scene's PlayerController on first access and caches it. If none exists it
    /// returns null, and the search runs again on the next access.
    /// </summary>
    public static PlayerController Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(PlayerController)) as PlayerController;
            }
            return _instance;
        }
    }

    public void OnClick()
    {
        UIManager.Instance.PromptTxt("碰到了");
    }
    public static bool IsOneSkill = false;//是否播放过一次过技能音乐
    public List<GameObject> players = new List<GameObject>();//所有hero（除独行侠）
    public Transform BossPos; //boss坐标

    public List<Transform> ShotPos = new List<Transform>();//所有位置的坐标
    public Transform AllButtle;//技能人坐标

    /// <summary>
    /// 射手加成
    /// </summary>
    public static int ShoterTop = 0;
    /// <summary>
    /// The fields are static, so every instance shares them and destroying the object does not
    /// reset them. Of each class's four values, only SkillUp and TopCrit are read in this class,
    /// summed as the per-hit skill damage.
    /// </summary>
    public static int ShotertTopAttack = 0;
    public static int ShoterTopCrit = 0;
    public static int ShoterSkillUp = 0;
    /// <summary>
    /// 剑士加成
    /// </summary>
    public static int SwordTop = 0;
    public static int SwordTopAttack = 0;
    public static int SwordTopCrit = 0;
    public static int SwordSkillUp = 0;
    /// <summary>
    /// 法师加成
    /// </summary>
    public static int MageTop = 0;
    public static int MageTopAttack = 0;
    public static int MageTopCrit = 0;
    public static int MageSkillUp = 0;
    /// <summary>
    /// 炼金术士加成
    /// </summary>
    public static int AlchemistTop = 0;
    public static int AlchemistAttack = 0;
    public static int AlchemistTopCrit = 0;
    public static int AlchemistSkillUp = 0;
    /// <summary>
    /// 荆棘刺客加成
    /// </summary>
    public static int AssassinTop = 0;
    public static int AssassinAttack = 0;
    public static int AssassinTopCrit = 0;
    public static int AssassinSkillUp = 0;
    /// <summary>
    /// 所有hero的状态切换
    /// </summary>
    public void fightes()
    {
        players.Clear();
        // The first 15 children of this object are hero slots, so it needs at least 15 children. A
        // slot counts only if it has exactly one child, so empty slots and slots with two or more
        // children are skipped.
        for (int i = 0; i < 15; i++)
        {
            GameObject gameobj = transform.GetChild(i).gameObject;
            //是否为空
            if (gameobj.transform.childCount == 1)
            {
                players.Add(gameobj.gameObject.transform.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// 暴走特效
    /// </summary>
    public void violentBuff()
{
    // A ShotPos slot counts as occupied only with exactly one child, and the effect is attached to
    // that child. Its local y is the hero's own local y plus 100, so a hero at y 20 gets the
    // effect at y 120 in the hero's space.
    for (int i = 0; i < ShotPos.Count; i++)
    {
        //是否为空
        if (ShotPos[i].childCount == 1)
        {
            GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/violent"));
            effects.transform.SetParent(ShotPos[i].GetChild(0).transform);
            effects.transform.localPosition = new Vector2(0, ShotPos[i].GetChild(0).transform.localPosition.y + 100);
            StartCoroutine(effecttime(2f, effects));
        }
    }
}
    
	//狂暴特效
    public void wildBuff()
{
    // This reads players as last rebuilt by fightes, so heroes placed after that call get the
    // visual effect but not useviolent.
    for (int i = 0; i < players.Count; i++)
    {
        players[i].gameObject.GetComponent<hero>().useviolent();
    }
    for (int i = 0; i < ShotPos.Count; i++)
    {
        //是否为空
        if (ShotPos[i].childCount == 1)
        {
            GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/wild"));
            effects.transform.SetParent(ShotPos[i].GetChild(0).transform);
            effects.transform.localPosition = new Vector2(0, ShotPos[i].GetChild(0).transform.localPosition.y + 100);
            StartCoroutine(effecttime(2f, effects));
        }
    }
}
	//剑士的技能播放
    public void SwordEffect(Transform _transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/SwordEffect"));
        // The lead-in effect is centred on this object's parent, not on the hero. It is destroyed,
        // and the delayed damage runs, both about 1.5 seconds after this call.
        effects.transform.SetParent(transform.parent);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects));
        StartCoroutine(SKillTime(1f, 0,_transform));
    }
    public void Sword(Transform _transform)
{
    // This is the damage for each hit. With SwordSkillUp 3 and SwordTopCrit 2, every monster
    // receives five Damage calls of 5 each.
    double damage_ = SwordSkillUp + SwordTopCrit;
    
    GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/Sword"));
    effects.transform.SetParent(transform.parent);
    effects.transform.position = _transform.position;
    StartCoroutine(effecttime(1f, effects));
    for (int i = 0; i < 5; i++)
    {
        for (int j = 0; j < BossController.AllMonster.Count; j++)
        {
            BossController.AllMonster[j].GetComponent<Moster>().Damage(true, damage_);
        }
    }
    AudioManger.Instance.AudioPlay(10);
}

    //射手的技能播放
    public void ShoterEffect(Transform _transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/ShoterEffect"));
        effects.transform.SetParent(transform.parent);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects));
        StartCoroutine(SKillTime(1f, 1, _transform));
    }
    public void Shoter(Transform _transform)
    {
        double damage_ = ShoterSkillUp + ShoterTopCrit;

        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/Shoter"));
        effects.transform.SetParent(transform.parent);
        effects.transform.position = _transform.position;
        StartCoroutine(effecttime(2f, effects));
        // Shooter hits are the most numerous: 15 Damage calls per monster. With ShoterSkillUp 1
        // and ShoterTopCrit 1, that is 15 calls of 2.
        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < BossController.AllMonster.Count; j++)
            {
                BossController.AllMonster[j].GetComponent<Moster>().Damage(true, damage_);
            }
        }
        AudioManger.Instance.AudioPlay(11);
     }

    //法师的技能播放
    public void mageEffect(Transform _transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/mageEffect"));
        effects.transform.SetParent(transform.parent);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects));
        StartCoroutine(SKillTime(1f, 2, _transform));
    }
    public void mage(Transform _transform)
    {
        double damage_ = MageSkillUp + MageTopCrit;

        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/mage"));
        effects.transform.SetParent(transform.parent);
        effects.transform.position = _transform.position;
        StartCoroutine(effecttime(2f, effects));
        // The mage hits each monster three times at the plain summed value.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < BossController.AllMonster.Count; j++)
            {
                BossController.AllMonster[j].GetComponent<Moster>().Damage(true, damage_);
            }
        }
        AudioManger.Instance.AudioPlay(12);
    }
    //炼金术士的技能动画
    public void AlchemistEffect(Transform _transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/AlchemistEffect"));
        effects.transform.SetParent(transform.parent);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects));
        StartCoroutine(SKillTime(1f, 3, _transform));
    }
    public void Alchemist(Transform _transform)
    {
        double damage_ = AlchemistSkillUp + AlchemistTopCrit;

        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/Alchemist"));
        effects.transform.SetParent(transform.parent);
        effects.transform.position = _transform.position;
        StartCoroutine(effecttime(2f, effects));
        for (int j = 0; j < BossController.AllMonster.Count; j++)
        {
            // The alchemist hits once per monster at ten times the summed value, so a sum of 4
            // gives one Damage call of 40.
            BossController.AllMonster[j].GetComponent<Moster>().Damage(true, damage_ * 10);
        }
        AudioManger.Instance.AudioPlay(13);
    }
    //荆棘刺客的技能动画
    public void AssassinEffect(Transform _transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/AssassinEffect"));
        effects.transform.SetParent(transform.parent);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects));
        StartCoroutine(SKillTime(1f, 4, _transform));
    }
    public void Assassin(Transform _transform)
    {
        double damage_ = AssassinSkillUp + AssassinTopCrit;
        
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/heroeffect/Assassin"));
        effects.transform.SetParent(transform.parent);
        effects.transform.position = _transform.position;
        StartCoroutine(effecttime(2f, effects));
        // Assassin multipliers rise from 2 to 8, which makes seven calls per monster. With a sum
        // of 4 the calls are 8, 12, up to 32, for 140 in total.
        for (int i = 2; i < 9; i++)
        {
            for (int j = 0; j < BossController.AllMonster.Count; j++)
            {
                BossController.AllMonster[j].GetComponent<Moster>().Damage(true, damage_ * i);
            }
        }
        AudioManger.Instance.AudioPlay(14);
    }
    //合成时候的特效
    public void Synthetic(Transform transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/synthetic"));
        // The parameter named transform hides this component's transform, so the effect attaches
        // to the passed object. The same holds in heroLeveUp.
        effects.transform.SetParent(transform);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects));
    }
	//英雄升级的时候特效
    public void heroLeveUp(Transform transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/Levelup"));
        effects.transform.SetParent(transform);
        effects.transform.localPosition = Vector3.zero;
        StartCoroutine(effecttime(1f, effects)); 
    }
    //技能牌技能
    public void CardDisappear(Transform _transform)
    {
        GameObject effects = (GameObject)Instantiate(Resources.Load("Prefabs/effects/CardDisappear"));
        effects.transform.SetParent(transform.parent);
        // The passed object's local position is copied into this object's parent's space, so the
        // effect lines up with it only when both share that frame.
        effects.transform.localPosition = _transform.localPosition;
        StartCoroutine(effecttime(1f, effects));
    }
    IEnumerator effecttime(float timer, GameObject _obj)
    {
        // Each pass waits 1.5 seconds and then subtracts one, and the object is destroyed only
        // when timer lands exactly on zero. A timer of 1 therefore destroys after 1.5 seconds and
        // a timer of 2 after 3 seconds. Only positive whole numbers reach zero.
        while (timer >= 0)
        {
            yield return new WaitForSeconds(1.5f);
            timer--;
            if (timer == 0)
            {
                Destroy(_obj);
            }
        }
    }

    /// <summary>
    /// Runs the damage half of a skill after the delay. skill selects it: 0 sword, 1 shooter, 2
    /// mage, 3 alchemist, 4 assassin. Any other value does nothing.
    /// </summary>
    IEnumerator SKillTime(float timer, int skill, Transform _transform)
    {
        // This uses the same countdown as effecttime, so the damage half fires once, timer times
        // 1.5 seconds after the start.
        while (timer >= 0)
        {
            yield return new WaitForSeconds(1.5f);
            timer--;
            if (timer == 0)
            {
                if (skill == 0)
                {
                    Sword(_transform);
                }
                else if (skill == 1)
                {
                    Shoter(_transform);
                }
                else if (skill == 2)
                {
                    mage(_transform);
                }
                else if (skill == 3)
                {
                    Alchemist(_transform);
                }
                else if (skill == 4)
                {
                    Assassin(_transform);
                }
            }
        }
    }
}
