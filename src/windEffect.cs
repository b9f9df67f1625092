/*
 * Plays a one-off intro. It fades bg to half opacity and slides Img to x 0 over 0.5 s, while the
 * other three images each scale to 0.8 after delays of 0.5, 0.8 and 1 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class windEffect : MonoBehaviour {
    public Image bg;
    public Image Img;
    public Image Img_1;
    public Image Img_2;
    public Image Img_3;

    // Use this for initialization
    void Start () {
        bg.DOFade(0.5f, 0.5f);
        Img.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.InOutQuart);
        Img_1.transform.DOScale(0.8f, 0.5f).SetDelay(0.5f);
        Img_2.transform.DOScale(0.8f, 0.5f).SetDelay(0.8f);
        Img_3.transform.DOScale(0.8f, 0.5f).SetDelay(1f);
    }
}
