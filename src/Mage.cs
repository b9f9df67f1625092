/*
 * Drives an upgrade panel for the mage. Start finds the level label and four stat buttons with
 * their labels under messagePanel by child path, hooks each button to its handler and writes the
 * starting values. Each handler raises one private counter and rewrites only its own label. The
 * values live only in this component, so each new instance starts again from the field defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class mage : MonoBehaviour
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

    /// <summary>
    /// Start shows damage 2, damage percent 1%, crit 50 and crit percent 1%. Each damage click adds
    /// 2, and each click on the other three adds 1.
    /// </summary>
    public int level = 1;
    private int damage = 2;
    private int PctDamage = 1;
    private int crit = 50;
    private int PctCrit =1;
    // Use this for initialization
    void Start()
    {
        // Each path must exist under messagePanel: Find returns null for a missing child, and the
        // GetComponent call on it then throws, stopping Start before the later buttons are wired.
        levelTxt = messagePanel.transform.Find("heroLevel").GetComponent<Text>();
        growUpTxt = messagePanel.transform.Find("growUp").GetComponent<Text>();

        damageBtn = messagePanel.transform.Find("damageBtn").GetComponent<Button>();
        damageTxt = messagePanel.transform.Find("damageBtn/damageTxt").GetComponent<Text>();
        damageBtn.onClick.AddListener(() =>
        {
            damageBtnOnClick();
        });

        PctDamageBtn = messagePanel.transform.Find("PctDamageBtn").GetComponent<Button>();
        PctDamageTxt = messagePanel.transform.Find("PctDamageBtn/PctDamageTxt").GetComponent<Text>();
        PctDamageBtn.onClick.AddListener(() => {
            PctDamageBtnOnClick();
        });

        critBtn = messagePanel.transform.Find("critBtn").GetComponent<Button>();
        critTxt = messagePanel.transform.Find("critBtn/critTxt").GetComponent<Text>();
        critBtn.onClick.AddListener(() =>
        {
            critBtnBtnOnClick();
        });

        PctCritBtn = messagePanel.transform.Find("PctCritBtn").GetComponent<Button>();
        PctCritTxt = messagePanel.transform.Find("PctCritBtn/PctCritTxt").GetComponent<Text>();
        PctCritBtn.onClick.AddListener(() => {
            PctCritBtnOnClick();
        });
        // level is written to its label only here, so later changes to the field do not reach the
        // label.
        levelTxt.text = level + "";
        damageTxt.text = damage + "";
        PctDamageTxt.text = PctDamage + "%";
        critTxt.text = crit + "";
        PctCritTxt.text = PctCrit + "%";
    }
    //法师伤害
    void damageBtnOnClick()
    {
        Debug.Log("法师伤害增加");
        damage += 2;
        damageTxt.text = damage + "";
    }

    //法师伤害百分比
    void PctDamageBtnOnClick()
    {
        Debug.Log("法师伤害百分比增加");
        PctDamage += 1;
        PctDamageTxt.text = PctDamage + "%";
    }
    //法师暴击
    void critBtnBtnOnClick()
    {
        Debug.Log("法师暴击增加");
        crit += 1;
        critTxt.text = crit+"";
    }
    //法师暴击百分比
    void PctCritBtnOnClick()
    {

        Debug.Log("法师暴击百分比增加");
        PctCrit += 1;
        PctCritTxt.text = PctCrit + "%";

    }

}
