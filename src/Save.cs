/*
 * Plain data classes for JSON: per-checkpoint monster lists, boss HP, skill and hero level tables,
 * and the Save record of gold, checkpoint and heroes. Fields marked [NonSerialized] are skipped by
 * serializers that honor that attribute, such as Unity's own.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System;
/// <summary>
/// 怪物位置Json
/// </summary>
[Serializable]
public class mosterPos 
{
    [NonSerialized]
    public int id;
    public int checkout;
    public List<string> moster = new List<string>();
}
/// <summary>
/// 怪物Hpjson
/// </summary>
[Serializable]
public class BossHp 
{
    [NonSerialized]
    public int bossLevel;
    public int Hp;
}

/// <summary>
/// 主动技能等级Json
/// </summary>
[Serializable]
public class Skill
{
    [NonSerialized]
    public int ID;
    public string oneSkill = null;
    public string twoSkill = null;
    public string threeSkill = null;
}
/// <summary>
/// 英雄等级Json
/// </summary>
[Serializable]
public class HeroLevel 
{
    [NonSerialized]
    public int heroLevel;
    public int gold;
    public int swordsmen_v;
    public int swordmen_s;
    public int swordmen_atk;
    public int mage_v;
    public int mage_s;
    public int mage_atk;
    public int shoter_v;
    public int shoter_s;
    public int shoter_atk;
    public int thieves_v;
    public int thieves_s;
    public int thieves_atk;
    public int alchemist_v;
    public int alchemist_s;
    public int alchemist_atk;
}
/// <summary>
/// 技能等级Json
/// </summary>
[Serializable]
public class SkillLevel
{
    [NonSerialized]
    public int damage;
    public int damageNum;
    public int PctDamage;
    public int PctDamageNum;
    public int crit;
    public int critNum;
    public int PctCrit;
    public int PctCritNum;
    public int skill;
    public int skillNum;
}

/// <summary>
/// 保存Json
/// </summary>
[Serializable]
public class Save
{
    /// <summary>
    /// Gold is a double, unlike the int fields elsewhere, so it can hold totals beyond the int
    /// range.
    /// </summary>
    public double Gold;
    public int CheckPoint;
    public List<Allhero> allheroes = new List<Allhero>();
}
/// <summary>
/// Each entry of Save.allheroes is one of these, and unlike the classes above it carries no
/// [Serializable] attribute.
/// </summary>
public class Allhero
{
    public int pos;  
    public int ismen; //区分男女
    public int level;//等级
  
    public int damage;
    public int PctDamage;
    public int crit;
    public int PctCrit;
    public int PctSkill;
}
