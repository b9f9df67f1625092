/*
 * Builds random reward cards under this object. Refreshcard makes a three-tier draw and then a
 * second percentage roll inside the chosen tier, spawning a hero, medicine or skill prefab.
 * Refreshcard1 uses one flat roll instead. Every spawn loads a prefab from Resources, instantiates
 * it, parents it under this transform and resets its local position. The spawn then sets the field
 * or child object that picks the card's variant. HeroCard and SkillDrag read those values later.
 */
using UnityEngine;

public class CardManger : MonoBehaviour
{
    /// <summary>
    /// It widens the upper bound of the tier roll in Refreshcard. This class never assigns it, so
    /// it stays 0 and the roll spans 1..1000.
    /// </summary>
    private int heronumber;
    public void Refreshcard() {
        // The int overload of Random.Range excludes the maximum, so card falls in
        // 1..1000+heronumber. With heronumber 0, the tiers take 1-800 (80%), 801-950 (15%) and
        // 951-1000 (5%). A value above 1000 matches no branch and spawns nothing.
        int card= Random.Range(1, 1001+ heronumber);
        if (card<= 800 && card>0)
        {
            // The roll is 1..100, so each branch's width is its percentage: 2% hero 1, 2% hero 2,
            // 66% Exp medicine, 20% power medicine and 10% skill with index 3.
            int roll= Random.Range(1, 101);
            if (roll>0 && roll <= 2)
            {
                // SetParent keeps the world position, so localPosition is zeroed afterwards to
                // place the card at this object's origin.
                GameObject hero = Instantiate(Resources.Load("Prefabs/card/hero"))as GameObject;
                hero.transform.SetParent(transform);
                hero.transform.localPosition = Vector3.zero;
                HeroCard heroCard = hero.transform.GetComponent<HeroCard>();
                // HeroId is set right after Instantiate, before the new object's Start runs, so
                // HeroCard can read it at startup.
                heroCard.HeroId = 1;
            }
            else if (roll > 2 && roll <= 4) {
                GameObject hero = Instantiate(Resources.Load("Prefabs/card/hero"))as GameObject;
                hero.transform.SetParent(transform);
                hero.transform.localPosition = Vector3.zero;
                HeroCard heroCard = hero.transform.GetComponent<HeroCard>();
                heroCard.HeroId = 2;
            }
            else if (roll > 4 && roll <= 70)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                medicine.transform.localPosition = Vector3.zero;
                // Medicine variants come from one prefab; activating the named child ("Exp" or
                // "power") picks which one appears.
                medicine.transform.Find("Exp").gameObject.SetActive(true);
            }
            else if (roll > 70 && roll <= 90)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                medicine.transform.localPosition = Vector3.zero;
                medicine.transform.Find("power").gameObject.SetActive(true);
            }
            else if (roll > 90 && roll <= 100)
            {
                GameObject skill = Instantiate(Resources.Load("Prefabs/card/Skill"))as GameObject;
                skill.transform.SetParent(transform);
                skill.transform.localPosition = Vector3.zero;
                // SkillDrag.Start reads SkillIdex to choose the icon; 3 activates its MoreGold
                // child.
                skill.transform.GetComponent<SkillDrag>().SkillIdex = 3;
            }

        }
        else if (card > 800 && card <= 950) {
            // In the middle tier, 1-30 gives power medicine (30%), 31-90 gives Exp medicine (60%)
            // and 91-100 gives a skill with index 2 (10%).
            int roll = Random.Range(1, 101);
            if (roll > 0 && roll <= 30)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                medicine.transform.localPosition = Vector3.zero;
                medicine.transform.Find("power").gameObject.SetActive(true);
            }
            else if (roll > 30 && roll <= 90)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                medicine.transform.localPosition = Vector3.zero;
                medicine.transform.Find("Exp").gameObject.SetActive(true);
            }
            else if (roll > 90 && roll <= 100)
            {
                GameObject skill = Instantiate(Resources.Load("Prefabs/card/Skill"))as GameObject;
                skill.transform.SetParent(transform);
                skill.transform.localPosition = Vector3.zero;
                skill.transform.GetComponent<SkillDrag>().SkillIdex = 2;
            }
            
        }
        else if (card > 950 && card <= 1000)
        {
            // In the top tier, Exp medicine comes from both 1-50 and 81-100 (70% in total), plain
            // medicine from 51-70 and a skill from 71-80.
            int roll = Random.Range(1, 101);
            if (roll > 0 && roll <= 50)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                medicine.transform.localPosition = Vector3.zero;
                medicine.transform.Find("Exp").gameObject.SetActive(true);
            }
            else if (roll > 50 && roll <= 70)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                // No child is activated here, so the medicine shows only what the prefab has
                // active by default.
                medicine.transform.localPosition = Vector3.zero;
            }
            else if (roll > 70 && roll <= 80)
            {
                GameObject skill = Instantiate(Resources.Load("Prefabs/card/Skill"))as GameObject;
                skill.transform.SetParent(transform);
                // SkillIdex is not set, so the skill keeps the prefab's serialized value.
                skill.transform.localPosition = Vector3.zero;
            }
            else if (roll > 80 && roll <= 100)
            {
                GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
                medicine.transform.SetParent(transform);
                medicine.transform.localPosition = Vector3.zero;
                medicine.transform.Find("Exp").gameObject.SetActive(true);
            }

        }
    }


    /// <summary>
    /// card is 10..60 and ignores heronumber. 10-19 gives Exp, 20-29 power and 30-39 a hero, 10
    /// values each. 40-60 gives a skill, 21 of 51 values.
    /// </summary>
    public void Refreshcard1()
    {
        int card = Random.Range(10, 61);
        if(card >=10 && card < 20)
        {
            GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
            medicine.transform.SetParent(transform);
            medicine.transform.localPosition = Vector3.zero;
            medicine.transform.Find("Exp").gameObject.SetActive(true);
        }
        else if (card >= 20 && card < 30)
        {
            GameObject medicine = Instantiate(Resources.Load("Prefabs/card/Medicine"))as GameObject;
            medicine.transform.SetParent(transform);
            medicine.transform.localPosition = Vector3.zero;
             medicine.transform.Find("power").gameObject.SetActive(true);
        }
        else if (card >= 30 && card < 40)
        {
            // roll is 1..19. Values 10..19 (10 of 19) set HeroId 1 and show the "shoter" child;
            // 1..9 leave the prefab's HeroId and children unchanged.
            int roll = Random.Range(1, 20);
            GameObject hero= Instantiate(Resources.Load("Prefabs/card/hero"))as GameObject;
            hero.transform.SetParent(transform);
            hero.transform.localPosition = Vector3.zero;
            HeroCard heroCard = hero.transform.GetComponent<HeroCard>();
            if (roll >= 10)
            {
                heroCard.HeroId = 1;
                hero.transform.Find("shoter").gameObject.SetActive(true);
            }
        }
        else if(card >= 40 && card < 61)
        {
            GameObject skill = Instantiate(Resources.Load("Prefabs/card/Skill"))as GameObject;
            skill.transform.SetParent(transform);
            skill.transform.localPosition = Vector3.zero;
        }

    }
}
