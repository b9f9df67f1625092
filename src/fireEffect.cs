/*
 * Drops down to its local origin over 0.5 s with a sharply accelerating ease, then hides it and
 * shows huo and yan.
 */
using DG.Tweening;
using UnityEngine;

public class fireEffect : MonoBehaviour {

    public GameObject down;
    public GameObject huo;
    public GameObject yan;
	void Start () {
        down.transform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.InQuart).OnComplete(()=>
        {
            down.SetActive(false);
            huo.SetActive(true);
            yan.SetActive(true);
        }) ;
    }
}
