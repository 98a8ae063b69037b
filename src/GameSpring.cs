/*
 * A spring holds up to six paths of Transforms, picked by a float index from 5 to 10; Awake takes
 * it from the first true isPathN flag, checking 8 first. When playerBody enters outside SurperMan,
 * the chosen path's world positions are copied and their cross axis is set to the player's. They
 * go to SpringEvent with Jump_3 before the start road is finished and Jump_2 after, and before
 * that point the camera also changes. The sound depends on the parent's name.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameSpring")]
public class GameSpring : ItemBase
{
    public bool isPath8 = false;

    public Transform[] path8;

    public bool isPath5 = false;

    public Transform[] path5;

    public bool isPath6 = false;

    public Transform[] path6;

    public bool isPath7 = false;

    public Transform[] path7;

    public bool isPath9 = false;

    public Transform[] path9;

    public bool isPath10 = false;

    public Transform[] path10;

    /// <summary>
    /// Stays 8 when no isPathN flag is set; SetPathIndex can change it later.
    /// </summary>
    private float m_fPathIndex = 8.0f;

    public float m_fTestIndex = 8.0f;

    public float GetPathIndex()
    {
        return m_fPathIndex;
    }

    public void SetPathIndex(float f_index)
    {
        m_fPathIndex = f_index;
    }

    private Transform[] path;
    private Vector3[] points;

    /// <summary>
    /// InitData runs before base Awake, so the index is already chosen when ItemBase's Awake runs.
    /// </summary>
    protected override void Awake()
    {
        InitData();
        base.Awake();
    }

    public void InitData()
    {
        // The checks run in a fixed order, so if both isPath8 and isPath5 are true, 8 wins.
        if (isPath8)
        {
            m_fPathIndex = 8.0f;
        }
        else if (isPath5)
        {
            m_fPathIndex = 5.0f;
        }
        else if (isPath6)
        {
            m_fPathIndex = 6.0f;
        }
        else if (isPath7)
        {
            m_fPathIndex = 7.0f;
        }
        else if (isPath9)
        {
            m_fPathIndex = 9.0f;
        }
        else if (isPath10)
        {
            m_fPathIndex = 10.0f;
        }
    }

    /// <summary>
    /// Uses exact float equality; any index other than 5 to 10 in whole numbers, such as 7.5, falls
    /// back to path8.
    /// </summary>
    Transform[] getTargetTransFroms()
    {
        if (m_fPathIndex == 8.0f)
        {
            return path8;
        }
        else if (m_fPathIndex == 5.0f)
        {
            return path5;
        }
        else if (m_fPathIndex == 6.0f)
        {
            return path6;
        }
        else if (m_fPathIndex == 7.0f)
        {
            return path7;
        }
        else if (m_fPathIndex == 9.0f)
        {
            return path9;
        }
        else if (m_fPathIndex == 10.0f)
        {
            return path10;
        }

        return path8;
    }

    /// <summary>
    /// Selects a path the same way as getTargetTransFroms, but from m_fTestIndex.
    /// </summary>
    Transform[] getTestTransFroms()
    {
        if (m_fTestIndex == 8.0f)
        {
            return path8;
        }
        else if (m_fTestIndex == 5.0f)
        {
            return path5;
        }
        else if (m_fTestIndex == 6.0f)
        {
            return path6;
        }
        else if (m_fTestIndex == 7.0f)
        {
            return path7;
        }
        else if (m_fTestIndex == 9.0f)
        {
            return path9;
        }
        else if (m_fTestIndex == 10.0f)
        {
            return path10;
        }

        return path8;
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody")
            && Game.GetInstance().propsState != PropsState.SurperMan)
        {
            path = getTargetTransFroms();

            points = getJumpPoints(path);

            if (!Game.GetInstance().FnishStartRoad)
            {
                PlayerControl.Pc.SpringEvent(points, false, AnimManagerBase.EnAnimState.Jump_3,PlayerControl.CurveState.Spring);
            }
            else
            {
                PlayerControl.Pc.SpringEvent(points, false, AnimManagerBase.EnAnimState.Jump_2, PlayerControl.CurveState.Spring);
            }
            if (!Game.GetInstance().FnishStartRoad)
            {
                MainCameControl.Mc.OnJumpChangeCamera();
            }

            // The three named start parents get their own spring sound.
            if (gameObject.transform.parent.name == "citystart" || gameObject.transform.parent.name == "outstart" || gameObject.transform.parent.name == "foreststart")
            {
                Sound.getInstance().Play("voice_tanhuangjia_start");
            }
            else {
                Sound.getInstance().Play("voice_tanhuangjia");
            }
        }
    }

    /// <summary>
    /// Copies each path point's world position, then overwrites x when moving Forword or Back, or z
    /// when moving Left or Right, with the player's value. For example, a point (3, 5, 20) with the
    /// player at x 1 moving forward becomes (1, 5, 20).
    /// </summary>
    Vector3[] getJumpPoints(Transform[] path_trans)
    {
        Vector3[] points = new Vector3[path_trans.Length];
        for (int i = 0; i < points.Length; ++i)
        {
            points[i] = path_trans[i].position;
        }

        for (int i = 0; i < points.Length; ++i)
        {
            switch (Game.GetInstance().moveAxis)
            {
                case MoveAxis.Forword:
                case MoveAxis.Back:
                    points[i].x = PlayerControl.Pc.Player.position.x;
                    break;
                case MoveAxis.Left:
                case MoveAxis.Right:
                    points[i].z = PlayerControl.Pc.Player.position.z;
                    break;
                default:
                    break;
            }
        }

        return points;
    }
}
