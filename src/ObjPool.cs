/*
 * Static helpers over the scene's ObjectPool, keyed by prefab path. get returns a recycled object
 * renamed to name, or null when none is pooled or no pool exists.
 */
using UnityEngine;

/// <summary>
/// 界面子对象池，对象存放在场景的 ObjectPool 中，键为预制路径
/// </summary>
public class ObjPool
{
    /// <summary>
    /// 取出一个已回收的对象，没有时返回null
    /// </summary>
    public static GameObject get(string prefab, string name)
    {
        ObjectPool pool = ObjectPool.GetInstance();
        if (pool == null)
        {
            return null;
        }
        GameObject go = pool.Get(prefab);
        if (go != null)
        {
            go.name = name;
        }
        return go;
    }

    /// <summary>
    /// 回收对象，键取自它的 ObjPoolItemAllocate
    /// </summary>
    public static void add(GameObject go)
    {
        // The object must carry ObjPoolItemAllocate, whose prefab is the key.
        ObjectPool.GetInstance().Add(go.GetComponent<ObjPoolItemAllocate>().prefab, go);
    }
}
