/*
 * Flies a projectile at MonsterPos. Start turns it to face the target and tweens it there in 0.3
 * s, Update swaps the arrow for the fire image on arrival, and a coroutine destroys it about 2 s
 * after start. With no target, it is destroyed at once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ButtleRun : MonoBehaviour {

    public Transform MonsterPos;
    public GameObject arrow;
    public GameObject huo;
    bool IsHaveAttack = false;
    Vector3 endPos;
    // Use this for initialization
	void Start () {
        if (MonsterPos!=null)
        {
            Vector2 dir = MonsterPos.position - transform.position;
            // Atan2 gives radians, which are converted to degrees for a rotation about z. For
            // example, a target straight above gives dir (0, y) and an angle of 90.
            float angle = Mathf.Atan2(dir.y, dir.x) * 180 / Mathf.PI;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            endPos = MonsterPos.position;
            transform.DOMove(MonsterPos.position, 0.3f).SetEase(Ease.Linear);
            StartCoroutine(cutTime(1));
        }
        else
        {
            Destroy(this.gameObject);
        }
	}
    private void Update()
    {
        // The hit shows only once the tween has reached the exact position it was aimed at, and it
        // shows only once.
        if(!IsHaveAttack&&transform.position==endPos)
        {
            arrow.SetActive(false);
            huo.SetActive(true);
            IsHaveAttack = true;
        }
    }
    IEnumerator cutTime(float timer)
    {
        // With timer 1, the loop waits twice before destroying the object.
        while (timer > -1)
        {
            yield return new WaitForSeconds(1f);
            if (timer == 0)
            {
                Destroy(this.gameObject);
            }
            timer--;
        }
    }
}
