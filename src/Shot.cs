/*
 * Drives an archer upgrade panel. Start looks up labels and buttons under messagePanel, wires one
 * click handler to each of the four buttons and shows the starting values. Each click raises one
 * private counter and rewrites its label. The values live only on this component.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
public class Shot : MonoBehaviour 
{
    public GameObject messagePanel;
    private Text levelTxt;
    private Text growUpTxt;

    private Button damageBtn;
    private Text damageTxt;

    private Button PctDamageBtn;
    private Text PctDamageTxt;

    private Button critBtn;
    private Text critTxt;

    private Button PctCritBtn;
    private Text PctCritTxt;

    public int level = 1;
    int damage = 2;
    int PctDamage = 1;
    int crit = 50;
    int PctCrit = 1;
    void Start () 
	{
        // Find uses these exact child paths under messagePanel. If any path is missing, Find
        // returns null and the GetComponent call that follows throws.
        levelTxt = messagePanel.transform.Find("heroLevel").GetComponent<Text>();
        growUpTxt = messagePanel.transform.Find("growUp").GetComponent<Text>();

        damageBtn = messagePanel.transform.Find("damageBtn").GetComponent<Button>();
        damageTxt = messagePanel.transform.Find("damageBtn/damageTxt").GetComponent<Text>();
        damageBtn.onClick.AddListener(delegate () { damageBtnOnClick(); });

        PctDamageBtn = messagePanel.transform.Find("PctDamageBtn").GetComponent<Button>();
        PctDamageTxt = messagePanel.transform.Find("PctDamageBtn/PctDamageTxt").GetComponent<Text>();
        PctDamageBtn.onClick.AddListener(delegate() { PctDamageBtnOnClick(); });

        critBtn = messagePanel.transform.Find("critBtn").GetComponent<Button>();
        critTxt = messagePanel.transform.Find("critBtn/critTxt").GetComponent<Text>();
        critBtn.onClick.AddListener(delegate () { critBtnBtnOnClick(); });

        PctCritBtn = messagePanel.transform.Find("PctCritBtn").GetComponent<Button>();
        PctCritTxt = messagePanel.transform.Find("PctCritBtn/PctCritTxt").GetComponent<Text>();
        PctCritBtn.onClick.AddListener(delegate () { PctCritBtnOnClick(); });

        // The level is written only here, so later changes to level do not reach the label.
        levelTxt.text = level + "";
        damageTxt.text = damage + "";
        PctDamageTxt.text = PctDamage+"%";
        critTxt.text = crit + "";
        PctCritTxt.text = PctCrit+"%";
    }
    void damageBtnOnClick()
    {
        Debug.Log("弓箭手伤害增加");
        // Damage rises by 2 per click, so 2 becomes 4 and then 6. The other buttons step their
        // values by 1, and the two percentage labels get a % sign appended.
        damage += 2;
        damageTxt.text = damage + "";
    }
    void PctDamageBtnOnClick()
    {
        Debug.Log("弓箭手伤害百分比增加");
        PctDamage += 1;
        PctDamageTxt.text = PctDamage + "%";
    }
    void critBtnBtnOnClick()
    {
        Debug.Log("弓箭手暴击增加");
        crit += 1;
        critTxt.text = crit + "";
    }
    void PctCritBtnOnClick()
    {
        Debug.Log("弓箭手暴击百分比增加");
        PctCrit += 1;
        PctCritTxt.text = PctCrit + "%";
    }
}
