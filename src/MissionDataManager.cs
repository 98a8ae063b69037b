/*
 * Keeps a float counter for each mission type cast from 0 through 16, plus the one type the
 * mission is judged by. Every counter starts at zero and changes only through AddMissionValue,
 * which may also receive negative amounts.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionDataManager 
{
    private EnMissionType m_enMissionType;
    private Dictionary<EnMissionType, float> m_dicMissionValue; 

	public MissionDataManager(EnMissionType en_type)
	{
        m_enMissionType = en_type;
        m_dicMissionValue = new Dictionary<EnMissionType, float>();
        // Only keys 0 to 16 exist, so AddMissionValue ignores any other type and GetMissionValue
        // throws KeyNotFoundException for it.
        int n_count = 17;
        for (int indexType = 0; indexType < n_count; indexType++)
        {
            m_dicMissionValue.Add((EnMissionType)indexType, 0);
        }
	}

    public EnMissionType GetMissionType()
    {
        return this.m_enMissionType;
    }

    public void AddMissionValue(EnMissionType en_type,float f_add = 1)
    {
        if (m_dicMissionValue.ContainsKey(en_type))
        {
            m_dicMissionValue[en_type] += f_add;
        }
    }

    public float GetMissionValue(EnMissionType en_type)
    {
        float f_cValue = 0;
        f_cValue = m_dicMissionValue[en_type];
        return f_cValue;
    }
}
