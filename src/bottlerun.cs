/*
 * Lobs a projectile at MonsterPos. Start tweens it along a single jump 200 units high over 0.5 s,
 * Update swaps the arrow for the fire image when it lands, and a coroutine destroys it about 2 s
 * after start. With no target, it is destroyed at once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bottlerun : MonoBehaviour {

    public Transform MonsterPos;
    public GameObject arrow;
    public GameObject huo;
    bool IsHaveAttack = false;
    Vector3 endPos;
    // Use this for initialization
    void Start()
    {
        if (MonsterPos!=null)
        {
            Vector2 dir = MonsterPos.position - transform.position;
            float angle = Mathf.Atan2(dir.y, dir.x) * 180 / Mathf.PI;
            endPos = MonsterPos.position;
            transform.DOJump(MonsterPos.position, 200, 1, 0.5f);
            StartCoroutine(cutTime(1));
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    private void Update()
    {
        // Exact position equality works because the tween ends precisely where it was aimed. The
        // impact fire is shown only once.
        if(!IsHaveAttack&&transform.position==endPos)
        {
            arrow.SetActive(false);
            huo.SetActive(true);
            IsHaveAttack = true;
        }
    }
    IEnumerator cutTime(float timer)
    {
        while (timer > -1)
        {
            // Two one-second waits: timer goes from 1 to 0, destruction follows, then -1 ends the
            // loop.
            yield return new WaitForSeconds(1f);
            if (timer == 0)
            {
                Destroy(this.gameObject);
            }
            timer--;
        }
    }

}
