/*
 * Lets a hero card be dragged between slots. Starting a drag lifts the card onto the canvas and
 * lights up the empty ShotPos slots. Ending the drag parents the card to the slot under the
 * pointer or puts it back, then saves through UIManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 交换装备
/// </summary>
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ChangeEquip : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

    private Transform canvas;
    private Transform originalParent;
    private CanvasGroup canvasGroup;
    private Vector3 offset;

    private void Start()
    {
        canvas = GameObject.Find("Canvas").transform;
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
        {
            if (PlayerController.Instance.ShotPos[i].childCount == 0)
            {
                PlayerController.Instance.ShotPos[i].GetComponent<Image>().DOFade(1, 0.5f);
            }
        }
        originalParent = transform.parent;
        // Reparenting to the canvas draws the card above the other UI while it moves.
        transform.SetParent(canvas);
        // Keeping this offset stops the card from jumping so that its centre sits under the
        // pointer.
        offset = transform.position - Input.mousePosition;
        // Turning off raycasts lets the pointer find the slot under the card instead of the card
        // itself; each drop path turns them back on.
        canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition + offset;
    }
    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        for (int i = 0; i < PlayerController.Instance.ShotPos.Count; i++)
        {
            PlayerController.Instance.ShotPos[i].transform.GetComponent<Image>().DOFade(0, 0.5f);
        }
        // With nothing under the pointer, the card returns home and the save below is skipped.
        if (eventData.pointerEnter == null)
        {
            transform.SetParent(originalParent);
            transform.localPosition = Vector3.zero;
            canvasGroup.blocksRaycasts = true;
            return;
        }
        Transform target = eventData.pointerEnter.transform;
        switch (target.tag)
        {
            //目标是玩家位置
            case "Pos":
                // A slot that already holds one child counts as taken, so the card goes back.
                if (target.childCount == 1)
                {
                    transform.SetParent(originalParent);
                    transform.localPosition = Vector3.zero;
                    canvasGroup.blocksRaycasts = true;
                }
                else
                {
                    transform.SetParent(target);
                    transform.localPosition = Vector3.zero;
                    canvasGroup.blocksRaycasts = true;
                }
                break;
            default:
                transform.SetParent(originalParent);
                break;
        }
        // Saves even when the card went back to its old slot.
        UIManager.Instance.SaveByJson();
        transform.localPosition = Vector3.zero;
        canvasGroup.blocksRaycasts = true;
    }
}
