/*
 * Runs the tutorial as a step machine keyed by number. Each step shows or hides the prompt, dim
 * background and halo pointer, and advances when nextTimer runs out or the mouse is pressed.
 * BossController stays off for the whole guide, so no waves spawn; the last step turns it back on
 * and removes the guide. Steps 6 and 9 wait for the player to place a hero or merge one to level
 * 2.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NewbieGuide : MonoBehaviour {

    public GameObject BlackBg;
    public GameObject ChoseBlack;
    public GameObject Promt;
    public GameObject halo;
    public GameObject halo_1;
    GameObject Boss;
    Vector2 haloStart;
    private void Awake()
    {
        // Needs a scene object named Boss that carries BossController.
        Boss = GameObject.Find("Boss").gameObject;
        Boss.GetComponent<BossController>().enabled = false;
    }

    void Start () {
        // Stored so that steps 6 and 9 can reset the halo before each glide.
        haloStart = halo.transform.position;
        BlackBg.SetActive(true);
        Promt.SetActive(true);
        BlackBg.transform.GetComponent<Image>().DOFade(0.3f, 0.5f);
        Promt.GetComponentInChildren<Text>().text = "欢迎来到<color=#FF0000>瓦尔裟拉</color>！\n我是力人族战士——<color=#FF0000>冰大兵</color>！\n自我介绍完啦！开始狩猎吧！！！！";
    }
    GameObject obj;
    /// <summary>
    /// Current step; the guide starts at 2 and each branch sets the next one.
    /// </summary>
    int number = 2;
    float nextTimer = 4;

    // Update is called once per frame
    void Update () {
        nextTimer -= Time.deltaTime;
        // A click skips the rest of the current step's wait.
        if (nextTimer <= 0|| Input.GetMouseButtonDown(0))
        {
            if (number == 2)
            {
                number = 3;
                nextTimer = 2;
                Promt.SetActive(false);
                // The tutorial monster comes from prefab "5" at slot 8 with 100 HP. It is added to
                // AllMonster at once, without BossController's delay, so heroes can target it
                // straight away.
                obj = Instantiate(Resources.Load("Prefabs/monster/5")) as GameObject;
                obj.transform.SetParent(BossController.Instance.bossPos[8]);
                obj.transform.localPosition = Vector3.right*1000;
                obj.transform.DOLocalMoveX(0, 0.6f);
                obj.transform.GetComponent<Moster>().MosterHp = 100;
                BossController.AllMonster.Add(obj);
                BlackBg.transform.GetComponent<Image>().DOFade(0, 0.5f);
            }
            else if (number == 3)
            {
                number = 4;
                nextTimer = 4;
                Promt.SetActive(true);
                BlackBg.transform.GetComponent<Image>().DOFade(0.3f, 0.5f);
                Promt.GetComponentInChildren<Text>().text = "发现一只小猪猪，赶紧把我<color=#FF0000>拖拽</color>到\n场上，打下来晚上吃烤乳猪！！！";
            }
            else if (number == 4)
            {
                number = 5;
                nextTimer = 2;
                Promt.SetActive(false);
                // Unlocks only the first hero card and lights up every drop slot for the drag.
                UIManager.Instance.HeroAttribute[0].transform.Find("lock").gameObject.SetActive(false);
                BlackBg.transform.GetComponent<Image>().DOFade(0, 0.5f);
                halo.SetActive(true);
                for(int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
                {
                    PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
                }
            }
            else if (number == 5)
            {
                number = 6;
                nextTimer = 4;
                Promt.SetActive(true);
                BlackBg.transform.GetComponent<Image>().DOFade(0.3f, 0.5f);
                Promt.GetComponentInChildren<Text>().text = "<color=#FF0000>按住并拖拽</color>我到场上固定放置区域！\n我就可以开始抓猪了。\n<color=#65B7B5> ps：新手引导是强制的，之后15个放置区域可以随便放哦！</color>";
            }
            else if (number == 6)
            {
                // Keeping nextTimer at 0 re-runs this step every frame until a hero is placed.
                nextTimer = 0;
                halo_1.SetActive(true);
                // The halo first snaps back to its start position, then glides to halo_1 to point
                // out the drop target; it starts again only once the last glide has ended.
                if (!DOTween.IsTweening(halo.transform))
                halo.transform.DOMove(haloStart, 0).OnComplete(() => 
                {
                    halo.transform.DOMove(halo_1.transform.position, 1);
                });
                Promt.SetActive(false);
                BlackBg.SetActive(false);
                ChoseBlack.SetActive(true);
                // players is the list SumHeroLevels reads, so a non-empty list means a hero has
                // been dropped on the field.
                if (PlayerController.Instance.players.Count>0)
                {
                    number = 7;
                }
            }
            else if (number == 7)
            {
                number = 8;
                // Deals 120 damage against the 100 HP set at step 2.
                obj.transform.GetComponent<Moster>().Damage(false, 120);
                halo_1.SetActive(false);
                halo.SetActive(false);
                nextTimer = 4;
                Promt.SetActive(true);
                BlackBg.SetActive(true);
                ChoseBlack.SetActive(false);
                BlackBg.transform.GetComponent<Image>().DOFade(0.3f, 0.5f);
                Promt.GetComponentInChildren<Text>().text = "恭喜！今晚有烤乳猪吃了！\n不过刚才差点让它跑了，我的战斗力太弱了。\n <color=#65B7B5>ps：赶紧帮我提升一下吧！</color>";
            }
            else if(number == 8)
            {
                number = 9;
                nextTimer = 4;
                Promt.SetActive(true);
                BlackBg.transform.GetComponent<Image>().DOFade(0.3f, 0.5f);
                Promt.GetComponentInChildren<Text>().text = "用同样的<color=#FF0000>拖拽</color>方式，把<color=#FF0000>两个</color>状态下的我<color=#FF0000>合并</color>在一起，我就能升级啦！\n<color=#65B7B5>ps：我会越来越强。赶紧把我升到30级啦！</color>";
            }
            else if (number == 9)
            {
                // The same per-frame wait as step 6, this time until the first hero card reaches
                // level 2.
                nextTimer = 0;
                halo_1.SetActive(true);
                halo.SetActive(true);
                if (!DOTween.IsTweening(halo.transform))
                halo.transform.DOMove(haloStart, 0).OnComplete(() =>
                {
                    halo.transform.DOMove(halo_1.transform.position, 1);
                });
                Promt.SetActive(false);
                BlackBg.SetActive(false);
                ChoseBlack.SetActive(true);
                if (UIManager.Instance.HeroAttribute[0].GetComponent<swordsmen>().level >= 2)
                {
                    number = 10;
                }
            }
            else if (number == 10)
            {
                number = 11;
                nextTimer = 4;
                halo_1.SetActive(false);
                halo.SetActive(false);
                // This later assignment wins, so the step lasts 2 s.
                nextTimer = 2;
                Promt.SetActive(true);
                BlackBg.SetActive(true);
                ChoseBlack.SetActive(false);
                BlackBg.transform.GetComponent<Image>().DOFade(0.3f, 0.5f);
                Promt.GetComponentInChildren<Text>().text = "哇！太棒了！我升级了，瞬间感觉自己无比强大，我.要.打.10个......\n<color=#65B7B5>ps：第二个伙伴，我不要那个糟老头！坏的很那......</color>";
            }
            else if (number == 11)
            { 
                // Re-enabling the controller starts normal wave spawning; destroying this object
                // ends the guide's Update.
                Boss.GetComponent<BossController>().enabled = true;
                Destroy(this.gameObject);
            }
        }
    }
}
