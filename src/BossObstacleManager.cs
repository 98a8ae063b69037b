/*
 * A lazily created singleton that hands out sequential integer ids for spawned boss obstacles and
 * maps each id to its GameObject. Obstacles can be destroyed one by one or all at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossObstacleManager {

	protected static BossObstacleManager intance;
	private int m_nMaxId;

	private Dictionary<int, GameObject> m_obstacleDic = new Dictionary<int, GameObject>();

	private BossObstacleManager()
	{
		m_nMaxId = 0;
	}

	public static BossObstacleManager GetIntance() 
	{
		if (intance == null) {
			intance = new BossObstacleManager();
		}

		return intance;
	}

	/// <summary>
	/// Ids start at 0 and increase by one; they restart after RemoveAllObstacle.
	/// </summary>
	private int GetNewId()
	{
		int n_result = m_nMaxId;
		m_nMaxId += 1;
		return n_result;
	}

	public int AddObstacleToDictionary(GameObject gobj_obstacle)
	{
		int n_result = GetNewId();
		m_obstacleDic.Add (n_result, gobj_obstacle);

		return n_result;
	}

	public void RemoveObstacle(int n_id)
	{
		if (m_obstacleDic.ContainsKey (n_id) == true) {
			GameObject gobj_temp = m_obstacleDic[n_id];
			// An entry whose GameObject has already been destroyed fails this check and stays in
			// the dictionary.
			if (gobj_temp) {		
				m_obstacleDic.Remove(n_id);
				Object.Destroy(gobj_temp);
			}
		}
	}

	public void RemoveAllObstacle()
	{
		foreach (KeyValuePair<int, GameObject> dicRoad in m_obstacleDic) {
			GameObject.Destroy(dicRoad.Value);
		}
		m_obstacleDic.Clear();
		// Resetting the counter means ids are handed out again from 0.
		m_nMaxId = 0;
	}
}
