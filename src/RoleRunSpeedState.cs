/*
 * Tracks a runner's movement flags and base speed, and turns them into the speed applied in play.
 * updateEffectSpeed derives the base speed from distance minus deathCutDistance_f with a
 * square-root rule bounded to 10–24. getSpeed lets stop, lock, dinosaur and fly flags override
 * that speed in a fixed order; otherwise it applies the highway and round multipliers and caps the
 * result at 30. One reset method clears only the flags, while the other also clears the speed and
 * distance values.
 */
using UnityEngine;
public class RoleRunSpeedState
{
    const float orginSpeed_f = 10;
    const int maxBaseSpeed_n = 24;
    const float firstLockSpeed_f = 6.0f;
    const float bossBlockSpeed_f = 14.0f;
    const float roundSpeedRate_f = 1.2f;
    const float highWaySpeedRate_f = 2.0f;
    float beforeDeadBaseSpeed_f;//记录刚才死之前的基础速度
    float beforeDeadDistance_f;//刚死的情况下记录刚才的距离
    //飞行专用变量
    public float flyAddSpeed_f;
    float lockFlyForwardSpeed_f = 4.0f;


    public RoleRunSpeedState()
    {
        baseSpeed_f = orginSpeed_f;
        testAddSpeed_f = 0;
        deathCutDistance_f = 0;

        isFly_b = false;
        isGoRound_b = false;
        isGoHighWay_b = false;
        isOver_b = false;
        isLockForward_b = false;
        isLockFlyForward_b = false;
        isFirstLock_b = false;
        isBossBlockLock_b = false;
        isUseFixSpeed_b = false;
        isFunnyGameLock_b = false;


        b_isDinosour = false;
    }

    /// <summary>
    /// 基础速度，每隔一段距离会提升基础速度
    /// </summary>
    public float baseSpeed_f
    {
        get; set;
    }

    public bool isLockForward_b//是否不能前进，相当于暂停
    {
        get; set;
    }
    public bool isFunnyGameLock_b//开始小游戏的时候设置为true,结束的时候设置为false
    {
        get; set;
    }
    public bool isLockFlyForward_b//飞行状态下的前进暂停
    {
        get; set;
    }
    public bool isFirstLock_b//开始游戏起跑暂停
    {
        get; set;
    }
    //是否因为boss卡死
    public bool isBossBlockLock_b
    {
        get; set;
    }
    public bool isFly_b//是否在飞行
    {
        get; set;
    }
    public bool isGoRound_b//起飞时加速
    {
        get; set;
    }
    public bool isGoHighWay_b//是否在加速中
    {
        get; set;
    }
    public bool isOver_b//游戏是否结束
    {
        get; set;
    }
    bool isUseFixSpeed_b//是否处于固定速度
    {
        get; set;
    }
    int fixSpeed_n//强制设置的固定速度
    {
        get; set;
    }
    public float testAddSpeed_f//调设置的加速度
    {
        get; set;
    }
    public float deathCutDistance_f//死亡设置的减少的距离
    {
        get; set;
    }

    public bool b_isDinosour {
        get;
        set;
    }

    /// <summary>
    /// A fixed speed replaces baseSpeed_f in getSpeed, but testAddSpeed_f, the multipliers and the
    /// cap still apply; speed_n defaults to 0.
    /// </summary>
    public void setIsUseFixSpeed(bool isUse_b, int speed_n = 0)
    {
        isUseFixSpeed_b = isUse_b;
        fixSpeed_n = speed_n;
    }

    /// <summary>
    /// 这个是获取最终作用的速度
    /// </summary>
    /// <returns></returns>
    public float getSpeed()
    {
        // Checks run in priority order, so the first set flag wins: over, mini-game lock and
        // forward lock give 0, then fly lock gives 4, first lock 6 and boss lock 14.
        if (isOver_b)
        {
            return 0.0f;
        }
        if(isFunnyGameLock_b)
        {
            return 0.0f;
        }
        if (isLockForward_b)
        {
            return 0.0f;
        }
        if (isLockFlyForward_b)
        {
            return lockFlyForwardSpeed_f;
        }
        if (isFirstLock_b)
        {
            return firstLockSpeed_f;
        }
        if (isBossBlockLock_b)
        {
            return bossBlockSpeed_f;
        }

        // Dinosaur and fly speeds return before testAddSpeed_f, the multipliers and the cap, so
        // flying at 35 exceeds 30.
        if (b_isDinosour) {
            return baseSpeed_f + 5.0f;
        }
        if (isFly_b)//是否飞行
        {
            return 35.0f;
        }
        // For example, base 13 with highway and round set gives 13 × 2 × 1.2 = 31.2, capped to 30;
        // base 12 with highway only gives 24.
        float speed_f = baseSpeed_f + testAddSpeed_f;
        if (isUseFixSpeed_b == true)
        {
            speed_f = fixSpeed_n + testAddSpeed_f;
        }
        if (isGoHighWay_b == true)
        {
            speed_f = speed_f * highWaySpeedRate_f;
        }
        if (isGoRound_b == true)
        {
            speed_f = speed_f * roundSpeedRate_f;
        }
        if (speed_f > 30)
        {
            speed_f = 30;
        }

        return speed_f;
    }

    /// <summary>
    /// 重置状态信息
    /// </summary>
    public void resetAllBoolState()
    {
        // b_isDinosour is reset neither here nor in resetAllInfo, and baseSpeed_f keeps its value.
        isFly_b = false;
        isGoRound_b = false;
        isGoHighWay_b = false;
        isOver_b = false;
        isLockForward_b = false;
        isLockFlyForward_b = false;
        isFirstLock_b = false;
        isBossBlockLock_b = false;
        isUseFixSpeed_b = false;
        isFunnyGameLock_b = false;
    }

    /// <summary>
    /// 重置全部的信息
    /// </summary>
    public void resetAllInfo()
    {
        resetAllBoolState();
        baseSpeed_f = orginSpeed_f;
        testAddSpeed_f = 0;
        deathCutDistance_f = 0;
        beforeDeadDistance_f = 0;
        beforeDeadBaseSpeed_f = 0;
        fixSpeed_n = 0;
    }

    /// <summary>
    /// 根据玩家当前距离的剩余距离来计算玩家的基础速度
    /// </summary>
    public void updateEffectSpeed( float totalDistance_f )
    {
        //以下这个判断是死亡的情况
        if (beforeDeadDistance_f > 0.1f)
        {
            if (beforeDeadBaseSpeed_f > 0.1f)
            {
                if (beforeDeadBaseSpeed_f < baseSpeed_f + 0.1f)//说明本次死亡死的比较快，以后往上跑
                {
                    beforeDeadDistance_f = 0;
                    beforeDeadBaseSpeed_f = 0;
                    deathCutDistance_f = totalDistance_f - getDistanceFromSpeed((int)baseSpeed_f);
                }
                else if (totalDistance_f - beforeDeadDistance_f - 50 > -1)//说明本次刚死就到了50米了，直接设置速度
                {
                    beforeDeadDistance_f = 0;
                    baseSpeed_f = beforeDeadBaseSpeed_f;
                    beforeDeadBaseSpeed_f = 0;
                    deathCutDistance_f = totalDistance_f - getDistanceFromSpeed((int)baseSpeed_f);
                    return;
                }
            }
        }

        //update speed
        float last_f = totalDistance_f - deathCutDistance_f;
        // For example, 3000 m with no cut falls in bucket 30, which gives speed 13.
        int speed_n = getSpeedRuleResult(last_f);

        if (speed_n > maxBaseSpeed_n)
        {
            speed_n = maxBaseSpeed_n;
        }

        baseSpeed_f = speed_n * 1.0f;
    }

    /// <summary>
    /// 更新死亡裁切的距离，这个根据剩余的距离计算
    /// </summary>
    public void updateDeathCutDistance( float totalDistance_f )
    {
    }

    /// <summary>
    /// 用指定的速度反算需要的距离
    /// </summary>
    /// <returns>The distance from speed.</returns>
    /// <param name="speed_n">Speed to n.</param>
    private int getDistanceFromSpeed(int speed_n)
    {
        // Scans 100 m steps from 0 to 4500 m and returns the first one whose rule speed reaches
        // speed_n; for example, 11 first appears at 600 m. The rule gives only 14 at 4500 m, so
        // any speed above 14 returns 4500.
        int distance_n = 45;
        for (int i = 0; i <= distance_n; i++)
        {
            int resultSpeed_n = getSpeedRuleResult(i * 100 + 0.01f);
            if (speed_n <= resultSpeed_n)
            {
                return (i * 100);
            }
        }

        return distance_n * 100;
    }

    /// <summary>
    /// 按照规则计算得到速度,x是单位长度的距离1m
    /// </summary>
    /// <returns>The speed rule result.</returns>
    /// <param name="x">The x coordinate.</param>
    private int getSpeedRuleResult(float x)
    {
        int speed_n = 0;
        // Distance is bucketed per 100 m, then the speed is sqrt(2 × bucket + 100) rounded. For
        // example, 1250 m gives bucket 12 and sqrt 124 ≈ 11.14, so 11; bucket 0 gives 10, and 24
        // is first reached at 22700 m.
        int x_n = (int)Mathf.Floor(x / 100);
        speed_n = (int)Mathf.Floor(Mathf.Pow(2 * x_n + 100, 0.5f) + 0.5f);

        if (speed_n > maxBaseSpeed_n)
        {
            speed_n = maxBaseSpeed_n;
        }

        // The floor of 10 matters only for negative distances; for example, −500 m gives bucket −5
        // and sqrt 90 ≈ 9.49, which rounds to 9 and is then raised to 10.
        int minSpeed_n = 10;
        if (speed_n < minSpeed_n)
        {
            speed_n = minSpeed_n;
        }

        return speed_n;
    }

    public int getRuleEffectSpeed(float totalDistance_f)
    {
        // Same rule as the normal path of updateEffectSpeed, but the result is only returned, not
        // stored in baseSpeed_f.
        float last_f = totalDistance_f - deathCutDistance_f;
        int speed_n = getSpeedRuleResult(last_f);
        return speed_n;
    }
}
