/*
 * Builds a scene hierarchy from a packed binary file in the Android package's assets or, in star
 * mode, only collects the transforms the file describes. A caller picks the mode through
 * OnCreateGameScene or OnCreateStarGameScene, which set m_bCreateChilde and then share
 * CreateByBinary; star-mode results are read back afterwards with GetStarInfoList. The file is a
 * run of records, each naming a prefab under Resources/Prefab with its local position, rotation
 * and scale. Some records carry extra fields, and whether they are present depends on the
 * components found on the loaded prefab.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one record's decoded transform and prefab name; star mode keeps these instead of
/// instantiating anything.
/// </summary>
public class SceneChildInfo
{
	public Vector3 m_v3Pos;
	public Quaternion m_qua;
	public string m_strName;
	public Vector3 m_v3Scale;
}

public class GameSceneControl : MonoBehaviour {
    /// <summary>
    /// Replaced with a new list by each OnCreateStarGameScene call, so a list fetched earlier keeps
    /// its old contents.
    /// </summary>
    private List<SceneChildInfo> m_listStarInfo = new List<SceneChildInfo>();
    /// <summary>
    /// True instantiates prefabs, while false only records SceneChildInfo entries; each public
    /// entry point sets it before parsing.
    /// </summary>
    private bool m_bCreateChilde = true;

    static GameSceneControl instance = null; 
    /// <summary>
    /// Returns the cached instance if there is one. Otherwise it uses one found in the scene or,
    /// failing that, a new GameObject carrying this component.
    /// </summary>
    public static GameSceneControl GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<GameSceneControl>();
            if (instance == null)
            {
                instance = new GameObject("GameSceneControl").AddComponent<GameSceneControl>();
            }
        }

        return instance;
    }

    void Awake()
    {
        // Overwrites any cached instance, so the latest component to wake becomes the shared one.
        instance = this;
    }

	//在Android中对直接或者间接使用了StreamingAssets中文件的地方
	//需要修改代码
	public GameObject OnCreateGameScene(string str_path,string str_name)
	{
        m_bCreateChilde = true;
        return CreateByBinary(str_path, str_name);
	}

    public GameObject OnCreateStarGameScene(string str_path, string str_name)
    {
        // A fresh list for each call keeps stars from an earlier scene out of this one.
        m_listStarInfo = new List<SceneChildInfo>();
        m_bCreateChilde = false;
        return CreateByBinary(str_path, str_name);
    }

    public List<SceneChildInfo> GetStarInfoList()
    { 
        return m_listStarInfo;
    }

    GameObject CreateByBinary(string str_path, string str_name)
    {
        string path =  "jar:file://" + Application.dataPath + "!/assets/test_sceneInfo/" + str_path + "/" + str_name + ".txt"; 

        GameObject go_scene = null;         //整个场景
        // Every numeric field is stored as a 4-byte integer scaled by 10000, so four decimal
        // places are kept: a stored 15000 decodes to 1.5, and -2500 decodes to -0.25.
        float f_power = 10000f;
        int nLenInf = 4;
        WWW www = new WWW(path);
        // Spins until the download finishes, so the whole file is in memory and the method parses
        // it synchronously before returning.
        while (!www.isDone) { }
        byte[] b_all = www.bytes;
        // Each pass decodes one record, and the loop ends once the read position reaches the end
        // of the bytes; an empty file leaves go_scene null.
        for (int i = 0; ; )
        {
            if (i >= b_all.Length)
            {
                break;
            }

            // Length prefixes are single bytes, so a name is at most 255 bytes long.
            int nLenName = b_all[i];
            byte[] b_name = new byte[nLenName];
            i++;
            System.Array.Copy(b_all, i, b_name, 0, b_name.Length);
            string strName = System.Text.Encoding.Default.GetString(b_name);

            // Only the first record's scene name is used, to name the root object; later records
            // still carry the field, which is read past and not used.
            if (go_scene == null)
            {
                go_scene = new GameObject(strName);
            }

            ///////////////////位置///////////////////
            /////////////名字   
            int nLenModelName = b_all[i + b_name.Length];
            byte[] b_modelName = new byte[nLenModelName];
            i = i + b_name.Length + 1;
            System.Array.Copy(b_all, i, b_modelName, 0, b_modelName.Length);
            string strModelName = System.Text.Encoding.Default.GetString(b_modelName);
            i = i + b_modelName.Length;

            /////////位置
            byte[] b_posx = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_posx, 0, b_posx.Length);
            float fPosx = System.BitConverter.ToInt32(b_posx, 0) / f_power;
            i = i + b_posx.Length;

            byte[] b_posy = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_posy, 0, b_posy.Length);
            float fPosy = System.BitConverter.ToInt32(b_posy, 0) / f_power;
            i = i + b_posy.Length;

            byte[] b_posz = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_posz, 0, b_posz.Length);
            float fPosz = System.BitConverter.ToInt32(b_posz, 0) / f_power;
            i = i + b_posz.Length;

            /////////旋转
            byte[] b_x = new byte[nLenInf];
            // The rotation is four raw quaternion components in x, y, z, w order, used as stored
            // without renormalising, so an identity rotation is written as 0, 0, 0, 10000.
            System.Array.Copy(b_all, i, b_x, 0, nLenInf);
            float fx = System.BitConverter.ToInt32(b_x, 0) / f_power;
            i = i + b_x.Length;

            byte[] b_y = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_y, 0, nLenInf);
            float fy = System.BitConverter.ToInt32(b_y, 0) / f_power;
            i = i + b_y.Length;

            byte[] b_z = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_z, 0, nLenInf);
            float fz = System.BitConverter.ToInt32(b_z, 0) / f_power;
            i = i + b_z.Length;

            byte[] b_w = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_w, 0, nLenInf);
            float fw = System.BitConverter.ToInt32(b_w, 0) / f_power;
            i = i + b_w.Length;


            /////////缩放
            byte[] b_Scalex = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_Scalex, 0, nLenInf);
            float b_Scalefx = System.BitConverter.ToInt32(b_Scalex, 0) / f_power;
            i = i + b_Scalex.Length;

            byte[] b_Scaley = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_Scaley, 0, nLenInf);
            float b_Scalefy = System.BitConverter.ToInt32(b_Scaley, 0) / f_power;
            i = i + b_Scaley.Length;

            byte[] b_Scalez = new byte[nLenInf];
            System.Array.Copy(b_all, i, b_Scalez, 0, nLenInf);
            float b_Scalefz = System.BitConverter.ToInt32(b_Scalez, 0) / f_power;
            i = i + b_Scalez.Length;

            // After the ten fixed fields (3 position, 4 rotation, 3 scale, 40 bytes in all), i
            // points either at the component-specific fields or at the next record.
            SceneChildInfo sceneChilde = new SceneChildInfo();
            sceneChilde.m_v3Pos = new Vector3(fPosx, fPosy, fPosz);
            sceneChilde.m_v3Scale = new Vector3(b_Scalefx, b_Scalefy, b_Scalefz);
            sceneChilde.m_qua = new Quaternion(fx, fy, fz, fw);
            sceneChilde.m_strName = strModelName;

            // Star mode keeps only the fixed fields and moves on to the next record without
            // loading the prefab.
            if (m_bCreateChilde == false)
            {
                m_listStarInfo.Add(sceneChilde);
                continue;
            }

            string strChildPath = "Prefab/" + strModelName;

            Object go_pre = Resources.Load(strChildPath);
            if (go_pre != null)
            {
                // The object is created at the origin and then parented, so the file's position,
                // rotation and scale apply as local values relative to the root.
                GameObject go_new = (GameObject)GameObject.Instantiate(go_pre, Vector3.zero, Quaternion.Euler(Vector3.zero));
                go_new.transform.parent = go_scene.transform;
                go_new.name = sceneChilde.m_strName;
                go_new.transform.localPosition = sceneChilde.m_v3Pos;
                go_new.transform.localRotation = sceneChilde.m_qua;
                go_new.transform.localScale = sceneChilde.m_v3Scale;

                //////////代表支持往复移动的 物件 ///////////////
                RelMoveRotate rmr = go_new.GetComponent<RelMoveRotate>();
                // Extra fields exist only for prefabs carrying the matching component. They are
                // read in a fixed order: RelMoveRotate 3 values, ItemRollingRock 3, GameSpring 1,
                // RndPropMgr 6, then the guide index 1. The byte layout of each record therefore
                // follows from which components its prefab has.
                if (rmr != null)
                {
                    // The start position is captured from the local position already applied
                    // above, before the motion values are read.
                    rmr.SetInitPos(go_new.transform.localPosition);
                    /////////移动速度
                    byte[] b_r_speed = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_r_speed, 0, b_r_speed.Length);
                    float fSpeed = System.BitConverter.ToInt32(b_r_speed, 0) / f_power;
                    rmr.MoveSpeed = fSpeed;
                    i = i + b_r_speed.Length;
                    /////////移动距离
                    byte[] b_r_dis = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_r_dis, 0, b_r_dis.Length);
                    float fDis = System.BitConverter.ToInt32(b_r_dis, 0) / f_power;
                    rmr.MoveDis = fDis;
                    i = i + b_r_dis.Length;
                    /////////碰撞半径
                    byte[] b_r_radius = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_r_radius, 0, b_r_radius.Length);
                    float fRadius = System.BitConverter.ToInt32(b_r_radius, 0) / f_power;
                    rmr.Radius = fRadius;
                    i = i + b_r_radius.Length;
                }
                //旋转轮
                ItemRollingRock go_RollingRock = go_new.GetComponent<ItemRollingRock>();
                if (go_RollingRock != null)
                {
                    //////////触发距离
                    byte[] b_triggerDis = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_triggerDis, 0, b_triggerDis.Length);
                    float fTriggerDis = System.BitConverter.ToInt32(b_triggerDis, 0) / f_power;
                    go_RollingRock.triggerDis = fTriggerDis;
                    i = i + b_triggerDis.Length;
                    //////////移动距离
                    byte[] b_moveDis = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_moveDis, 0, b_moveDis.Length);
                    float fMoveDis = System.BitConverter.ToInt32(b_moveDis, 0) / f_power;
                    go_RollingRock.moveDis = fMoveDis;
                    i = i + b_moveDis.Length;
                    /////////移动速度
                    byte[] b_moveSpeed = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_moveSpeed, 0, b_moveSpeed.Length);
                    float fMoveSpeed = System.BitConverter.ToInt32(b_moveSpeed, 0) / f_power;
                    go_RollingRock.moveSpeed = fMoveSpeed;
                    i = i + b_moveSpeed.Length;
                }


                //顶部弹簧的插入的索引
                GameSpring gameSpring = go_new.GetComponent<GameSpring>();
                if (gameSpring != null)
                {
                    byte[] b_pathIndex = new byte[nLenInf];
                    System.Array.Copy(b_all, i, b_pathIndex, 0, b_pathIndex.Length);
                    float fPathIndex = System.BitConverter.ToInt32(b_pathIndex, 0) / f_power;
                    // The path index is passed as the scaled float, so a stored 30000 arrives as
                    // 3.
                    gameSpring.SetPathIndex(fPathIndex);
                    i = i + b_pathIndex.Length;
                }

                //道具的开关
                RndPropMgr go_propMgr = go_new.GetComponent<RndPropMgr>();
                if (go_propMgr != null)
                {
                    // Six values are consumed in file order into indexes 0 to 5 before SetToolBool
                    // receives the whole array.
                    float[] fToolData = new float[6];   //道具的数量
                    int nLen = fToolData.Length;
                    //////////道具的独特属性
                    byte[] b_toolInf = null;
                    for (int j = 0; j < nLen; j++)
                    {
                        b_toolInf = new byte[nLenInf];
                        System.Array.Copy(b_all, i, b_toolInf, 0, b_toolInf.Length);
                        float fToolInf = System.BitConverter.ToInt32(b_toolInf, 0) / f_power;
                        i = i + b_toolInf.Length;

                        fToolData[j] = fToolInf;
                    }
                    go_propMgr.SetToolBool(fToolData);

                }

                //引导的索引
                Transform tr_guide = go_new.transform.Find("go_guide");
                // Only a direct child named go_guide that also has an OpGuideItem adds a field to
                // the record.
                if (tr_guide != null)
                {
                    OpGuideItem gameGuide = tr_guide.GetComponent<OpGuideItem>();
                    if (gameGuide != null)
                    {
                        byte[] b_guideIndex = new byte[nLenInf];
                        System.Array.Copy(b_all, i, b_guideIndex, 0, b_guideIndex.Length);
                        float fIndex = System.BitConverter.ToInt32(b_guideIndex, 0) / f_power;
                        // The cast truncates: a stored 20000 gives 2, and 25000 also gives 2.
                        gameGuide.m_nType = (int)fIndex;
                        i = i + b_guideIndex.Length;
                    }
                }
            }
            else
            {
                // A prefab that fails to load is only logged, and none of its optional fields are
                // read.
                Debug.Log(string.Format("!!!!!!!!!!!!! {0} : {1} ", go_scene.transform.name, strChildPath));
            }
        }

        // The root object is created by the first record in either mode; in star mode it has no
        // children.
        return go_scene;
    }
}
