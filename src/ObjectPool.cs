using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象缓冲池 
/// 1.从对象池中取出对象
/// 2.对象失效 是否进入对象池
/// </summary>
public class ObjectPool
{
    private static ObjectPool instance;
    //对象池容器 字典容器 key是物体名称 value是对象列表 每种物体一个列表
    private Dictionary<string, List<GameObject>> pool;
    //预设体的名字与对应预设体对象的字典
    private Dictionary<string, GameObject> prefabs;

    private ObjectPool()
    {
        // Pool lists are keyed by object name; RecycleObj relies on GetObj having renamed each
        // instance to that key.
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();
    }

    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }
        return instance;
    }
    /// <summary>
    /// 从对象池中取对象的方法
    /// </summary>
    /// <param name="objName">预设体的名称 用来当做字典容器的key 取对应的对象列表</param>
    /// <returns></returns>
    public GameObject GetObj(string objName)
    {
        GameObject obj = null;
        //第一步判断对象池中是否有名为objName这个key
        if (pool.ContainsKey(objName) && pool[objName].Count > 0) //如果对象池中有捉到对应的东西 取到对象池中的对象
        {
            //取出对象池中的第一个
            obj = pool[objName][0];

            //调出来 主动激活
            obj.SetActive(true);
            //把obj从池子里移除
            pool[objName].Remove(obj);
            return obj;
        }
        //如果缓存池中没有找到objName对应的对象 说明缓存池暂时没有 则通过动态创建预设体对象
        GameObject objPrefab = null;
        //1、从字典中找预设体名称为objName对应的游戏对象
        if (prefabs.ContainsKey(objName))
        {
            objPrefab = prefabs[objName];
        }
        else //2、本地资料
        {
            // The load result is cached even if it is null, and later calls for the same name
            // reuse that cached result.
            objPrefab = Resources.Load<GameObject>("Prefabs/buttle/" + objName);
            //再将刚刚加到场景中的预设体对象添加到对应的容器中 主要是为了以后的使用
            prefabs.Add(objName, objPrefab);
        }

        obj = GameObject.Instantiate(objPrefab);
        //为实例化出来的对象改名字，名字是为了以后可以取对应名字的对象池的列表用的
        obj.name = objName;
        return obj;
    }

    /// <summary>
    /// 回收对象
    /// </summary>
    /// <param name="obj">回收的游戏对象</param>
    public void RecycleObj(GameObject obj)
    {
        //失活该游戏对象
        obj.SetActive(false);
        //其次判断 是否已经有存这个对象名字的列表 如果有直接扔进去
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        else //如果没有 就创建这样的一个对象池列表
        {
            pool.Add(obj.name, new List<GameObject> { obj });
        }
    }

}
