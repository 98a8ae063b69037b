/*
 * Converts inspector flags into a float table. On Start it picks one enabled entry at random,
 * loads that prefab, and places it at this spot, turned 180 degrees, under the same parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class RndPropMgr : MonoBehaviour
{
    public bool fly;
    public bool res;
    public bool atk;
    public bool spm;
    public bool abs;
    public bool dbs;

    GameObject m_goToolPrefab;
    /// <summary>
    /// Indices 0 to 5 are fly, res, atk, spm, abs and dbs; 1 means enabled.
    /// </summary>
    private float[] m_fToolBool = new float[6];// fly res atk spm abs dbs | 1 or 0
    public float[] GetToolBool() { return m_fToolBool; }
    /// <summary>
    /// Replaces the whole table. InitRndPropDic reads indices 0 to 5, so it needs at least six
    /// entries and must be set before Start.
    /// </summary>
    public void SetToolBool(float[] g_boolValue) { m_fToolBool = g_boolValue; }
    void Awake()
    {
        InitData();
    }

    public void InitData()
    {
        bool[] arr = new bool[] { fly, res, atk, spm, abs, dbs }; 
        for (int i = 0, imax = arr.Length; i < imax; ++i) //f, r, a, s, ab, d
        {
            if (arr[i])
            {
                m_fToolBool[i] = 1;
            }
            else
            {
                m_fToolBool[i] = 0;
            }
        }
    }

    void Start()
    {
        if (m_goToolPrefab != null)
        {
            SceneControl.Instance.UnLoadResObject(m_goToolPrefab, m_goToolPrefab.name);
            m_goToolPrefab = null;
        }
        InitRndPropDic();
    }

    private void InitRndPropDic()
    {
        // Dictionary keys are prop ids, not table indices: fly→0, res→5, atk→3, spm→1, abs→2 and
        // dbs→4.
        Dictionary<int, string> propsDic = new Dictionary<int, string>();
        List<int> propsKeyList = new List<int>();

        if (m_fToolBool[0] == 1)
        {
            propsDic.Add(0, "player_father_xiaozhi");
            propsKeyList.Add(0);
        }

        if (m_fToolBool[1] == 1)
        {
            propsDic.Add(5, "player_father_jiaoshoubaba");
            propsKeyList.Add(5);
        }
        if (m_fToolBool[2] == 1)
        {
            propsDic.Add(3, "player_father_laoguo");
            propsKeyList.Add(3);
        }
        if (m_fToolBool[3] == 1)
        {
            propsDic.Add(1, "player_father_wangdao");
            propsKeyList.Add(1);
        }
        if (m_fToolBool[4] == 1)
        {
            propsDic.Add(2, "player_father_liangge");
            propsKeyList.Add(2);
        }
        if (m_fToolBool[5] == 1)
        {
            propsDic.Add(4, "player_father_xiaotian");
            propsKeyList.Add(4);
        }

        int len = propsDic.Count;
        // With no flags enabled, nothing is spawned.
        if (len <= 0)
            return;
        int rand = Random.Range(0, len);
        // Example: with res and abs enabled, the key list is [5, 2]; a roll of 1 gives key 2, the
        // liangge prefab.
        int key = propsKeyList[rand];
        m_goToolPrefab = SceneControl.Instance.LoadResObject("prefab", propsDic[key]);

        if (m_goToolPrefab != null)
        {
            // Naming the object after the resource key lets UnLoadResObject release it by name.
            m_goToolPrefab.name = propsDic[key];
            m_goToolPrefab.transform.position = transform.position;
            m_goToolPrefab.transform.localEulerAngles = new Vector3(0, 180, 0);
            m_goToolPrefab.transform.parent = transform.parent;
        }
    }
}
