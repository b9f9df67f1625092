/*
 * Runs the monster waves. Start sums hero levels, spawns the first wave and wires the BossGet
 * button. Each spawned monster joins the static AllMonster list only after a short delay, and
 * Update spawns the next wave one second after that list becomes empty. Wave ten brings a boss
 * picked by UIManager.CheckPoint. BossGo and BossGetAgin toggle IsBossGet, which keeps
 * UIManager.WaveTime from advancing, so the same wave repeats until the boss is called again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 控制boss出现 消失
/// </summary>
public class BossController : MonoBehaviour {
    public static BossController _instance;
    public Button BossGet;
    public List<Transform> bossPos = new List<Transform>();
    public List<GameObject> miniMoster = new List<GameObject>();
    public GameObject BossIdImg;
    private bool IsBossGet;
    public static float HeroLevelSum;
    public static bool IsAttack;
    float time = 1;
    string Bossname;
    public static float surHp;
    /// <summary>
    /// 场景内怪物列表 用作控制伤害-- 
    /// </summary>
    public static List<GameObject> AllMonster = new List<GameObject>();
    public static BossController Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(BossController)) as BossController;
            }
            return _instance;
        }
    }
    private void Start()
    {
        
        SumHeroLevels();
        SpawnMonsters();
        BossGet.onClick.AddListener(() =>
        {
            BossGetAgin();
        });
    }
    /// <summary>
    /// 攻击伤害方式
    /// </summary>
    /// <param name="monsterIndex"></param>
    /// <param name="damage"></param>
    public void Damage(bool isCrit,int monsterIndex,float damage)
    {
        // Only the count is checked, so monsterIndex must still be below AllMonster.Count.
        if(AllMonster.Count>0)
        {
            AllMonster[monsterIndex].transform.GetComponent<Moster>().Damage(isCrit, damage);
        }
    }
    private void Update()
    {
        // After a spawn, time is back at 1, and each monster joins AllMonster about 0.6 s later,
        // so the list is filled before the countdown ends again. If no monster was spawned, a new
        // wave follows every second.
        if(AllMonster.Count == 0)
        {
            time -= Time.deltaTime;
            if(time <= 0)
            {
                SpawnMonsters();
                time = 1;
            }
        }
    }

    /// <summary> 
    /// 出怪
    /// </summary>
    void SpawnMonsters()
    {
        SumHeroLevels();
        // While IsBossGet is set, WaveTime and the level labels stay put.
        if (!IsBossGet)
        {
            UIManager.WaveTime++;
            UIManager.Instance.ChangeLevelImg();
            UIManager.Instance.monsterlevel.text = UIManager.CheckPoint.ToString();
            UIManager.Instance.nextmosterlevel.text =(UIManager.CheckPoint+1).ToString();
        }
        //出boss
        if (UIManager.WaveTime == 10&&!IsBossGet)
        {
            BossGet.gameObject.SetActive(false);
            BossIdImg.SetActive(false);
            // The boss type cycles with the checkpoint: for example, CheckPoint 4 gives 4 % 3 = 1,
            // the tree spirit.
            switch(UIManager.CheckPoint%3)
            {
                case 0:
                    Bossname="werewolf_Boss";
                    break;
                case 1:
                    Bossname="treeSpirit_Boss";
                    break;
                case 2:
                    Bossname="wildboar_Boss";
                    break;
            }
            GameObject obj = Instantiate(Resources.Load("Prefabs/monster/" + Bossname)) as GameObject;
            obj.transform.SetParent(bossPos[7]);
            // The boss starts 1000 units above slot 7 and drops in over 0.2 s. The BossCome effect
            // appears only once it lands.
            obj.transform.localPosition = new Vector2(0, 1000);
            obj.transform.DOLocalMoveY(0, 0.2f).SetEase(Ease.InQuad).OnComplete(() => 
            {
                GameObject bossCome = Instantiate(Resources.Load("Prefabs/effects/BossCome")) as GameObject;
                bossCome.transform.SetParent(this.transform);
                bossCome.transform.localPosition = new Vector2(-100, -200);
                StartCoroutine(effecttime(1, bossCome));
            });
            // The boss gets the full per-checkpoint HP value; the regular monsters below get a
            // tenth of it.
            obj.transform.GetComponent<Moster>().MosterHp = UIManager.BossHpDic[UIManager.CheckPoint];
            StartCoroutine(cutTime(obj, 1));
        }
        else
        {
            if (UIManager.WaveTime != 10)
            {
                 //读取配好的buy数据  
                int gkid = UIManager.CheckPoint % (6);
                for (int i = 0; i < UIManager.mosterPosDic.Count; i++)
                {
                    if (UIManager.mosterPosDic[i].id == UIManager.WaveTime && UIManager.mosterPosDic[i].checkout == gkid)
                    {
                        // Each row holds 15 slots. Slot j goes to bossPos[j], and "0" marks an
                        // empty slot.
                        for (int j = 0; j < 15; j++)
                        {
                            if (UIManager.mosterPosDic[i].moster[j] != "0")
                            {
                                GameObject _obj = Instantiate(Resources.Load("Prefabs/monster/" + UIManager.mosterPosDic[i].moster[j])) as GameObject;
                                _obj.transform.SetParent(bossPos[j]);
                                _obj.transform.localPosition = Vector3.right * 1000;
                                _obj.transform.DOLocalMoveX(0, 0.6f);
                                
                                _obj.transform.GetComponent<Moster>().MosterHp = UIManager.BossHpDic[UIManager.CheckPoint]/10;
                                StartCoroutine(cutTime(_obj, 1));
                            }
                        }
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// 协程
    /// </summary>
    /// <param name="obj">目标</param>
    /// <param name="timer">间隔时间</param>
    IEnumerator cutTime(GameObject obj,float timer)
    {
        // Trace with timer 1: after 0.3 s, timer drops to 0. After another 0.3 s, the monster is
        // added and IsAttack is set, then timer reaches -1 and the loop ends.
        while(timer>-1)
        {
            yield return new WaitForSeconds(0.3f);
            if(timer==0)
            {
                AllMonster.Add(obj);
                IsAttack = true;
            }
            timer--;
        }
    }
    /// <summary>
    /// 计算英雄等级总和
    /// </summary>
    void SumHeroLevels()
    {
        // HeroLevelSum is the sum of all placed heroes' levels.
        HeroLevelSum = 0;
        for (int i = 0; i < PlayerController.Instance.players.Count; i++)
        {
            int level = PlayerController.Instance.players[i].GetComponent<hero>().level;
            HeroLevelSum += level;
        }
    }
    public void BossGetAgin()
    {
        // Sends every monster away and destroys it, then empties the list, so Update spawns a
        // fresh wave a second later.
        for (int i = 0; i < AllMonster.Count; i++)
        {
            AllMonster[i].transform.DOMoveX(1000, 0.5f);
            Destroy(AllMonster[i].gameObject);
        }
        AllMonster.Clear();
        BossGet.gameObject.SetActive(false);
        BossIdImg.SetActive(false);
        // With IsBossGet cleared, the next spawn advances WaveTime again. After BossGo lowered it
        // to 9, that spawn brings it back to 10 and the boss appears.
        IsBossGet = false;
    }
    public void BossGo()
    {
        HeroLevelSum = 0;
        SumHeroLevels();
        BossGet.gameObject.SetActive(true);
        BossIdImg.SetActive(true);
        UIManager.WaveTime-=1;
        UIManager.Instance.ChangeLevelImg();
        IsBossGet = true;
    }
    IEnumerator effecttime(float timer,GameObject obj)
    {
        // With timer 1, the object is destroyed after two one-second waits, about 2 s after the
        // call.
        while (timer >= 0)
        {
            yield return new WaitForSeconds(1f);
            if (timer == 0)
            {
                Destroy(obj);
            }
            timer -= 1;
        }
    }
}
