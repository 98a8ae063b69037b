/*
 * Holds two public int-keyed maps: a star count per key and a first-reward flag per key. The
 * getters fall back to a default for unknown keys, and the setters insert or overwrite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionSaveData 
{
    public Dictionary<int, int> m_dicStarsInfo = new Dictionary<int, int>();
    public Dictionary<int, bool> m_dicFristReward = new Dictionary<int, bool>();

    /// <summary>
    /// Gets whole seconds from the Unix epoch to the given moment by formatting TotalSeconds as
    /// text and parsing it with Convert.ToInt64. The inputs are whole seconds, so the text has no
    /// fraction.
    /// </summary>
    private long GetNowTimeSpan(int n_year, int n_mounth, int n_day, int n_hour = 0, int n_minute = 0, int n_second = 0)
    {
        DateTime time1 = new DateTime(n_year, n_mounth, n_day, n_hour, n_minute, n_second);
        DateTime time2 = new DateTime(1970, 1, 1, 0, 0, 0);
        string str_time = (time1 - time2).TotalSeconds.ToString();
        return Convert.ToInt64(str_time);
    }

    public void SetIsFristReward(int n_key,bool b_value)
    {
        if (!m_dicFristReward.ContainsKey(n_key))
        {
            m_dicFristReward.Add(n_key, b_value);        
        }
        else
        {
            m_dicFristReward[n_key] = b_value;
        }
    }  

    public bool GetIsFristReward(int n_key)
    {
        // An unknown key reads as true, which makes MissionSceneController pay frist_reward_num
        // amounts for that mission.
        bool b_value = true;
        if (m_dicFristReward.ContainsKey(n_key))
        {
            b_value = m_dicFristReward[n_key];
        }        
        return b_value;
    }
    

    public int GetStarsInfo(int n_key)
    {
        // A key that was never set reads as zero stars.
        int n_value = 0;
        if (m_dicStarsInfo.ContainsKey(n_key))
        {
            n_value = m_dicStarsInfo[n_key];
        }
        return n_value;
    }

    public void SetStarsInfo(int n_key,int n_value)
    {
        if (!m_dicStarsInfo.ContainsKey(n_key))
        {
            m_dicStarsInfo.Add(n_key, n_value);
        }
        else
        {
            m_dicStarsInfo[n_key] = n_value;
        }
    }

	
}
