/*
 * Keeps inactive GameObjects in per-key FIFO queues so they can be reused instead of recreated.
 * Add deactivates an object and parents it under the pool's transform. Get hands back the oldest
 * one, active and at the scene root. The two Clear overloads destroy pooled objects, and the whole
 * pool is cleared when this component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ObjectPool : MonoBehaviour 
{
    private static ObjectPool instance;
    private Transform objectPoolTrans;
	private Dictionary<string, Queue<ObjectPoolInfo>> objectPool = new Dictionary<string, Queue<ObjectPoolInfo>> ();

    private ObjectPool()
    {

    }
	public static ObjectPool GetInstance()
	{
        return instance;
	}
	
	void Awake()
	{
        // The last Awake to run wins, and GetInstance returns null until one has run.
        instance = this;
	}

	void Start()
	{
        objectPoolTrans = this.transform;
	}

    public void Add(string key, GameObject listValue)
	{
		// A null key is not caught here, and ContainsKey then throws ArgumentNullException.
		if (listValue == null || key == string.Empty)
        {
			return;
        }
        listValue.SetActive(false);
        if (objectPool.ContainsKey(key))
        {
            objectPool[key].Enqueue(new ObjectPoolInfo() { Obj = listValue, Timer=0 });
        }
        else
        {
            objectPool.Add(key, new Queue<ObjectPoolInfo>());
            objectPool[key].Enqueue(new ObjectPoolInfo() { Obj = listValue, Timer = 0 });
        }

        // objectPoolTrans is assigned in Start, so an object added before then gets a null parent
        // and stays at the scene root.
        listValue.transform.parent = objectPoolTrans;
    }

	public GameObject Get(string key)
	{
		if (!objectPool.ContainsKey (key))
		{
			return null;
		}
        if (objectPool[key].Count == 0)
        {
			return null;
        }

        GameObject temp = objectPool[key].Dequeue().Obj;
        temp.SetActive(true);
        temp.transform.parent = null;
		return temp;
    }

	public void Clear()
	{
		if (objectPool == null)
		{
			return;
		}
		if (objectPool.Count == 0)
		{
			return;
		}
		IEnumerator<string> keyor = objectPool.Keys.GetEnumerator ();
		while (keyor.MoveNext ())
		{
			while (objectPool[keyor.Current].Count != 0)
			{
				Destroy(objectPool[keyor.Current].Dequeue().Obj);
			}
		}
		objectPool.Clear ();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void Clear(string key)
    {
        if (!objectPool.ContainsKey(key))
        {
            return;
        }

        foreach (var item in objectPool[key])
        {
            Destroy(item.Obj);
        }
        objectPool.Remove(key);
    }

	void OnDestroy()
	{
		Clear ();
    }
	
}
