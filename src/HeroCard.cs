/*
 * Shows a hero's portrait in one of three sprite tiers chosen from that hero's level in
 * PlayerController. HeroId picks the class: 0 reads SwordTop, 1 reads ShoterTop and 2 reads
 * MageTop. Change loads the matching sprite from Resources onto the Image on the hero object.
 * Start calls it once, and callers can call it again after a level changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroCard : MonoBehaviour
{
    public int HeroId;
    public GameObject hero;

    // Use this for initialization
    void Start()
    {
        Change();
    }
    public void Change()
    {
        // Any HeroId other than 0, 1 or 2 matches no branch and leaves the sprite as it is.
        if (HeroId == 0)
        {
            Image heroimg = hero.GetComponent<Image>();
            // Tiers split at 10 and 20: a level of 10 or less gives tier 1, 15 gives tier 2 and 21
            // gives tier 3, and every class uses the same split.
            if (PlayerController.SwordTop <= 10)
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/sword_1");
            }
            else if (PlayerController.SwordTop > 10 && PlayerController.SwordTop <= 20)
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/sword_2");
            }
            else
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/sword_3");
            }
        }
        else if (HeroId == 1)
        {
            Image heroimg = hero.GetComponent<Image>();
            if (PlayerController.ShoterTop <= 10)
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/shoter_1");
            }
            else if (PlayerController.ShoterTop > 10 && PlayerController.ShoterTop <= 20)
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/shoter_2");
            }
            else
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/shoter_3");
            }
        }
        else if (HeroId == 2)
        {
            Image heroimg = hero.GetComponent<Image>();
            if (PlayerController.MageTop <= 10)
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/mage_1");
            }
            else if (PlayerController.MageTop > 10 && PlayerController.MageTop <= 20)
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/mage_2");
            }
            else
            {
                heroimg.sprite = Resources.Load<Sprite>("Sprite/mage_3");
            }
        }
    }
}
