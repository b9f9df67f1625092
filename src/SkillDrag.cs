/*
 * Handles a skill card the player drags onto the field. Start shows one icon child chosen by
 * SkillIdex. A drag clones the card, moves the clone with the pointer and destroys it on release.
 * Dropping on a target tagged "collection" cancels. Any other hit consumes the card and starts the
 * matching timed buff through the static UIManager flags and timers. For index 3, the drop also
 * swaps the original card to its buy button, which BuyOnClick swaps back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Core;

public class SkillDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set by CardManger before Start: 1 violent, 2 wild, 3 MoreGold. Any other value shows no
    /// icon, and a drop goes to the prompt branch.
    /// </summary>
    public int SkillIdex;
    public GameObject buyBtn;
    GameObject moreGold;
    GameObject violent;
    GameObject wild;
    GameObject ShoterSkill;
    GameObject SwordSkill;
    private Transform canvas;
    private Transform originalParent;
    private CanvasGroup canvasGroup;
    private Vector3 offest;
    private string cardname;
    private GameObject card;
    void Start()
    {
        moreGold = transform.Find("MoreGold").gameObject;
        violent = transform.Find("violent").gameObject;
        wild = transform.Find("wild").gameObject;
        ShoterSkill = transform.Find("ShoterSkill").gameObject;
        SwordSkill = transform.Find("SwordSkill").gameObject;
        canvas = GameObject.Find("Canvas").transform;
        canvasGroup = GetComponent<CanvasGroup>();

        // Only cases 1-3 activate an icon; other values leave all three hidden.
        switch (SkillIdex)
        {
            case 2:
                wild.SetActive(true);
                break;
            case 1:
                violent.SetActive(true);
                break;
            case 3:
                moreGold.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// This reverses the index-3 drop: the MoreGold icon returns and the buy button hides.
    /// </summary>
    public void BuyOnClick() {
        moreGold.SetActive(true);
        buyBtn.SetActive(false);
    }



    public void OnBeginDrag(PointerEventData eventData)
    {
        // This call is made before the clone is created.
        PlayerController.Instance.fightes();
        // The clone copies this whole card, including this component and its SkillIdex. Drag
        // events keep going to the original, where the drag began.
        card = GameObject.Instantiate(transform.gameObject);
        card.transform.position = Input.mousePosition;
        // A zero-duration tween applies the 0.8 scale at once.
        card.transform.DOScale(0.8f, 0);
        // canvasGroup now points at the clone's group. With blocksRaycasts off, pointer raycasts
        // pass through the clone, so pointerEnter at release is the object underneath.
        canvasGroup = card.GetComponent<CanvasGroup>();
        card.transform.SetParent(canvas);
        // The offset is taken after reparenting and added back in OnDrag, so the clone keeps its
        // starting distance from the pointer.
        offest = card.transform.position - Input.mousePosition;
        canvasGroup.blocksRaycasts = false;
        
    }
    public void OnDrag(PointerEventData eventData)
    {
        card.transform.position = Input.mousePosition + offest;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
            // Releasing over no UI discards the clone with no effect.
            if (eventData.pointerEnter == null)
            {
                GameObject.Destroy(card);
                return;
            }
            else
            {
                Transform parent = eventData.pointerEnter.transform;//检测UI是否为空

                switch (parent.tag)
                {
                    case "collection":
                    GameObject.Destroy(card);
                        break;
                    default:
                        // The clone is consumed before the effect check, so a drop during a
                        // running buff still uses up the card.
                        PlayerController.Instance.CardDisappear(card.transform);
                        GameObject.Destroy(card);
                        // Each buff starts only while its flag is off. It sets the timer to 15 and
                        // raises the flag, so a second card of the same kind only gets the prompt.
                        if (SkillIdex == 1 && UIManager.IsAttackSpeed==false)
                        {
                            PlayerController.Instance.violentBuff();
                            UIManager.AttackSpeedCutTimr = 15;
                            UIManager.IsAttackSpeed = true;
                        }
                      else if (SkillIdex == 2  && UIManager.IsAttack == false)
                    {
                        PlayerController.Instance.wildBuff();
                        UIManager.AttackCutTimr = 15;
                        UIManager.IsAttack = true;
                    }
                    else if (SkillIdex == 3  && UIManager.IsMoreGold==false)
                    {
                        // moreGold and buyBtn belong to the original card, so the visible card
                        // turns into its buy button.
                        moreGold.SetActive(false);
                        buyBtn.SetActive(true);
                        UIManager.MoreGoldTimr = 15;
                        UIManager.IsMoreGold = true;
                    }
                    else {
                        UIManager.Instance.PromptTxt("请稍后使用");
                    }
                        break;
                }
                
            }
        // This resets the clone's group, which is already queued for destruction.
        canvasGroup.blocksRaycasts = true;
    }
}
