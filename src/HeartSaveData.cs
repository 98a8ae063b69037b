/*
 * Tracks a heart count capped at six. Using a heart spends one, and one heart is refilled for
 * every ten minutes since a stored timestamp. UseOneHeart and OnAddHeart change the count and then
 * call OnUpdateLeftSeconds to keep the countdown flag in step. OnCalcAddHeartCount must be called
 * from elsewhere to apply the time-based refills.
 */
using UnityEngine;
using System;

public class HeartSaveData
{
    private int m_nInitCount = 6;
    //计时总数，秒为单位
    private int m_nLeftSeconds = 600;
    //上次记录的生命值
    public int m_nHeartCount;
    private bool m_bShowLeftSeconds;
    /// <summary>
    /// Minutes since the Unix epoch in UTC, taken from GetTimeSpan, not DateTime ticks.
    /// </summary>
    public double m_dbLastTicks;

    public HeartSaveData()
    {
        m_nHeartCount = m_nInitCount;
        m_dbLastTicks = GetTimeSpan();
        m_nLeftSeconds = 600;
        m_bShowLeftSeconds = false;
    }

    public int GetLeftSeconds()
    {
        return m_nLeftSeconds;
    }

    public bool GetIsShowLeftSeconds()
    {
        return m_bShowLeftSeconds;
    }

    public void SetLeftSeconds(int n_leftSeconds)
    {
        m_nLeftSeconds = n_leftSeconds;
    }

    public void SetIsShowLeftSeconds(bool b_value)
    {
        m_bShowLeftSeconds = b_value;
    }

    private double GetTimeSpan()
    {
        return (System.DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMinutes;
    }

    public int GetHeartCount()
    {
        if (DataManager.instance.dataAI.m_bIsInfiniteResource)
        {
            return m_nInitCount;
        }
        return m_nHeartCount;
    }

    public void UseOneHeart()
    {
        if (m_nHeartCount <= 0)
        {
            return;
        }

        // The refill clock starts only when a full stock is first spent. Later uses keep the
        // earlier timestamp, so time already elapsed still counts.
        if (m_nHeartCount >= m_nInitCount)
        {
            m_dbLastTicks = GetTimeSpan();
        }
        m_nHeartCount = m_nHeartCount - 1;
        if (DataManager.instance.dataAI.m_bIsInfiniteResource)
        {
            m_nHeartCount = m_nInitCount;
        }

        OnUpdateLeftSeconds();
    }

    /// <summary>
    /// No cap is applied here, so the count can rise above six.
    /// </summary>
    public void OnAddHeart(int n_count)
    {
        m_nHeartCount = m_nHeartCount + n_count;
        OnUpdateLeftSeconds();
    }

    public void OnUpdateLeftSeconds()
    {
        if (m_nHeartCount < m_nInitCount)
        {
            if (GetLeftSeconds() <= 0)
            {
                SetLeftSeconds(600);
            }
            SetIsShowLeftSeconds(true);
        }
        else
        {
            SetLeftSeconds(0);
            SetIsShowLeftSeconds(false);
        }
    }

    public void OnCalcAddHeartCount()
    {
        if (m_nHeartCount >= m_nInitCount)
        {
            return;
        }

        if (m_dbLastTicks <= 0)
        {
            return;
        }

        double dbNowTicks = GetTimeSpan();
        double dbSub = dbNowTicks - m_dbLastTicks;
        // One heart per ten minutes: last 1000.0 and now 1025.0 give 25 minutes, then 2.5,
        // truncated to 2 hearts. The timestamp then moves to now, so the spare 5 minutes are not
        // carried over.
        double dbCount = dbSub / 10;

        int nCount = (int)dbCount;
        if (nCount <= 0)
        {
            return;
        }

        if (nCount >= m_nInitCount)
        {
            m_nHeartCount = m_nInitCount;
            OnUpdateLeftSeconds();
        }
        else
        {
            for (int i = 0; i < nCount; i++)
            {
                if (m_nHeartCount >= m_nInitCount)
                {
                    break;
                }
                OnAddHeart(1);
            }
        }
        m_dbLastTicks = dbNowTicks;
    }
}
