/*
 * Handles the five hero cards dragged from the roster onto the field. OnBeginDrag spawns the hero
 * model for isMen, highlights empty ShotPos slots and records the current level and price for that
 * class. OnEndDrag fades the slots out and reads the drop tag. "Player" on a matching hero pays
 * the price and upgrades that hero. "Pos" on an empty slot pays 200 and places the hero once,
 * subject to the field cap. Anything else discards the dragged copy. Paths that do not return
 * early save through UIManager.SaveByJson. unlck keeps the lock icon in step with IsHeroUp.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Core;

public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// 0 swordsmen, 1 shoter, 2 mage, 3 alchemist, 4 assassin. It is copied onto the spawned hero
    /// so a "Player" drop can compare classes.
    /// </summary>
    public int isMen;
    private Transform canvas;
    public GameObject heroImg;
    private Transform originalParent;
    private CanvasGroup canvasGroup;
    private Vector3 offest;
    private string Spritename;
    /// <summary>
    /// This is true once this card's hero has been placed in a slot. It hides the lock icon and
    /// blocks a second placement.
    /// </summary>
    public bool IsHeroUp;
    /// <summary>
    /// level and sprice are snapshots taken at drag start, so the checks in OnEndDrag use those
    /// values and not later ones.
    /// </summary>
    private int level;
    private int sprice;
    private GameObject lockImg;

    private GameObject hero;
    void Start()
    {
        // lockImg must be found before unlck runs, because unlck switches it.
        lockImg= transform.Find("lock").gameObject;
        unlck();
        canvas = GameObject.Find("Canvas").transform;
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The five branches differ only in the prefab path and in which level and price statics
        // they read.
        if (isMen == 0)
        {
            // Only slots with no child fade in over 0.5s, showing the player where a new hero can
            // go.
            for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
            {
                if (PlayerController.Instance.ShotPos[i].childCount == 0)
                {
                    PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
                }
            }
            // The model is parented to the canvas so it draws above the UI while it follows the
            // pointer.
            hero = Instantiate(Resources.Load("Prefabs/model/swordsmen"))as GameObject;
            hero.transform.position = Input.mousePosition;
            hero.transform.GetComponent<hero>().IsMen = isMen;
            canvasGroup = hero.GetComponent<CanvasGroup>();
            hero.transform.SetParent(canvas);
            offest = hero.transform.position - Input.mousePosition;
            level=PlayerController.SwordTop;
            sprice= UIManager.SwordSprice;
            // This lets raycasts pass through the dragged model, so pointerEnter reports the slot
            // or hero under it.
            canvasGroup.blocksRaycasts = false;
        }
        else if (isMen == 1)
        {
            for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
            {
                if (PlayerController.Instance.ShotPos[i].childCount == 0)
                {
                    PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
                }
            }
            hero = Instantiate(Resources.Load("Prefabs/model/shoter"))as GameObject;
            hero.transform.position = Input.mousePosition;
            hero.transform.GetComponent<hero>().IsMen = isMen;
            canvasGroup = hero.GetComponent<CanvasGroup>();
            hero.transform.SetParent(canvas);
            offest = hero.transform.position - Input.mousePosition;
            level = PlayerController.ShoterTop;
            sprice = UIManager.ShoterAprice;
            canvasGroup.blocksRaycasts = false;
        }
        else if (isMen == 2)
        {
            for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
            {
                if (PlayerController.Instance.ShotPos[i].childCount == 0)
                {
                    PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
                }
            }
            hero = Instantiate(Resources.Load("Prefabs/model/mage"))as GameObject;
            hero.transform.position = Input.mousePosition;
            hero.transform.GetComponent<hero>().IsMen = isMen;
            canvasGroup = hero.GetComponent<CanvasGroup>();
            hero.transform.SetParent(canvas);
            offest = hero.transform.position - Input.mousePosition;
            level = PlayerController.MageTop;
            sprice = UIManager.MageSprice;
            canvasGroup.blocksRaycasts = false;
        }
        else if (isMen == 3)
        {
            for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
            {
                if (PlayerController.Instance.ShotPos[i].childCount == 0)
                {
                    PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
                }
            }
            hero = Instantiate(Resources.Load("Prefabs/model/alchemist"))as GameObject;
            hero.transform.position = Input.mousePosition;
            hero.transform.GetComponent<hero>().IsMen = isMen;
            canvasGroup = hero.GetComponent<CanvasGroup>();
            hero.transform.SetParent(canvas);
            offest = hero.transform.position - Input.mousePosition;
            level = PlayerController.AlchemistTop;
            sprice = UIManager.AlchemistSprice;
            canvasGroup.blocksRaycasts = false;
        }
        else if (isMen == 4)
        {
            for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
            {
                if (PlayerController.Instance.ShotPos[i].childCount == 0)
                {
                    PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
                }
            }
            hero = Instantiate(Resources.Load("Prefabs/model/assassin"))as GameObject;
            hero.transform.position = Input.mousePosition;
            hero.transform.GetComponent<hero>().IsMen = isMen;
            canvasGroup = hero.GetComponent<CanvasGroup>();
            hero.transform.SetParent(canvas);
            offest = hero.transform.position - Input.mousePosition;
            level = PlayerController.AssassinTop;
            sprice = UIManager.AssassinSprice;
            canvasGroup.blocksRaycasts = false;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        hero.transform.position = Input.mousePosition + offest;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Every slot fades back to 0 whatever the outcome, including slots already holding a hero.
        for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
        {
            PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(0, 0.5f);
        }
            if (eventData.pointerEnter == null)
            {
                GameObject.Destroy(hero);
                return;
            }
            else
            {
                Transform parent = eventData.pointerEnter.transform;//检测UI是否为空
                
                switch (parent.tag)
                {
                    case "Player":
                    // The "Player" tag sits on a child of the hero object, so parent.parent is the
                    // hero being upgraded. Only a hero of the same class qualifies.
                    if (parent.parent.transform.GetComponent<hero>().IsMen == hero.transform.GetComponent<hero>().IsMen)
                    {
                        // When gold or level fails, the copy is destroyed and the method returns.
                        // That skips the save and the raycast reset at the end.
                        if (UIManager.Gold < sprice)
                        {
                            UIManager.Instance.PromptTxt("金币不足");
                            GameObject.Destroy(hero);

                            return;
                        }
                        // The cap is checked on the level captured at drag start: 99 still
                        // upgrades, 100 is refused.
                        if(level> 99)
                        {

                            UIManager.Instance.PromptTxt("等级已最高");
                            GameObject.Destroy(hero);
                            return;
                        }
                        // The target hero's level change, attack refresh, the fightes call and the
                        // price update all run after paying. HeroLevelChange is called on a
                        // swordsmen component on this card's own object.
                        UIManager.Instance.MyGold(1, sprice);
                        GameObject.Destroy(hero);
                        transform.GetComponent<swordsmen>().HeroLevelChange();
                        PlayerController.Instance.heroLeveUp(parent.parent.transform);
                        parent.parent.GetComponent<hero>().ChageAttack();
                        PlayerController.Instance.fightes();
                        UIManager.Instance.ChangeSprice();
                        canvasGroup.blocksRaycasts = true;
                    }
                    else {
                        GameObject.Destroy(hero);
                    }
                        break;
                    case "Pos":
                        // The dragged hero is not yet a child of the slot, so one child means
                        // another hero already holds it.
                        if (parent.childCount == 1)
                        {
                            GameObject.Destroy(hero);
                            break;
                        }
                    // This caps the field at HeroUpnmber heroes. For example, with HeroUpnmber 3
                    // and three players present, the drop shows the stage-25 prompt and the copy
                    // is destroyed.
                    if (PlayerController.Instance.players.Count >= UIManager.HeroUpnmber)
                    {
                        if (UIManager.HeroUpnmber == 1)
                        {
                            UIManager.Instance.PromptTxt("通过第1关。可以获得此英雄");
                        }
                        else if (UIManager.HeroUpnmber == 2)
                        {
                            UIManager.Instance.PromptTxt("通过第10关。可以让他帮你战斗哦！");
                        }
                        else if (UIManager.HeroUpnmber == 3)
                        {
                            UIManager.Instance.PromptTxt("通过第25关。可以为你效劳！");
                        }
                        else if (UIManager.HeroUpnmber == 4)
                        {
                            UIManager.Instance.PromptTxt("通过第50关。他就是你的了！");
                        }
                        else if (UIManager.HeroUpnmber == 5)
                        {
                            UIManager.Instance.PromptTxt("该英雄已经在场上帮你狩猎了。");
                        }
                        GameObject.Destroy(hero);
                        return;
                    }
                    if (IsHeroUp==false)
                    {
                        // First placement costs a flat 200 gold, not sprice.
                        if (UIManager.Gold >= 200)
                        {
                            hero.transform.SetParent(parent);
                            UIManager.Instance.MyGold(1, 200);
                            hero.transform.localPosition = Vector3.zero;
                            hero.transform.GetComponent<hero>().ChageAttack();
                            canvasGroup.blocksRaycasts = true;
                            PlayerController.Instance.fightes();
                            UIManager.Instance.ChangeSprice();
                            IsHeroUp = true;
                            // After placing, the first five roster cards refresh their lock icons
                            // from their own IsHeroUp. This card's lock disappears.
                            for (int i = 0; i < 5; i++)
                            {
                                UIManager.Instance.HeroAttribute[i].GetComponent<UGUIDrag>().unlck();
                            }
                        }
                        else
                        {
                            UIManager.Instance.PromptTxt("金币不足");
                            GameObject.Destroy(hero);
                        }
                    }
                    else {
                        UIManager.Instance.PromptTxt("这个英雄已经为你在拼命了。");
                        GameObject.Destroy(hero);

                    }
                        break;
                        default:
                        GameObject.Destroy(hero);
                        break;
                }
                
            }
        // Only paths that do not return reach this point, so a discard or cancel by return skips
        // the save.
        canvasGroup.blocksRaycasts = true;
        UIManager.Instance.SaveByJson();
    }

    /// <summary>
    /// The lock image shows exactly while IsHeroUp is false.
    /// </summary>
    public void unlck() {

        if (IsHeroUp)
        {
            lockImg.SetActive(false);
        }
        else {
            lockImg.SetActive(true);
        }
    }
}
