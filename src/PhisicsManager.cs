/*
 * A lazily created single instance that computes a jump's takeoff speed and gravity from run
 * speed, and a fall speed from gravity.
 */
using UnityEngine;

public class PhisicsManager
{
    static PhisicsManager Instance;

    private PhisicsManager() { }
    public static PhisicsManager GetInstance()
    {
        if (null == Instance)
        {
            Instance = new PhisicsManager();
        }
        return Instance;
    }

    public float GetUpSpeed(float speed,ref float gravity_f)
    {
        float A = -0.0006f;
        float B = 0.8384f;
        // With speed 10, A_v is 0.7784 and gravity is about 23.34. gravity_f becomes -23.34, and
        // the result equals 7.07 / A_v, about 9.08.
        float A_v = A * speed * speed + B;

        float gravity = 14.14f / (A_v * A_v);
        gravity_f = -gravity;
        float jumpV0 = gravity * A_v / 2; //初始速度
        return jumpV0;
    }

    public float GetDownSpeed(float gravity_f)
    {
        // With gravity_f at -23.34, gravity is about 4.53 and the result about 11.33.
        float gravity = 3.6f - (gravity_f * 0.04f);
        float downVe = gravity / 0.4f;
        return downVe;
    }
}
