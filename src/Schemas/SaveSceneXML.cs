using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/*
 * 保存场景信息
 */
public class SaveSceneXML : MonoBehaviour
{
    private List<string> m_listStrPath = new List<string>(); //文件夹的名字
    private Dictionary<string, List<string>> m_dicPrefabInfo = new Dictionary<string, List<string>>(); //路径下所有的prefab
    private string m_strTestLog = "saving........";

    // Use this for initialization
    void Start()
    {
        m_listStrPath.Add("city");
        m_listStrPath.Add("forest");
        m_listStrPath.Add("guide");
        m_listStrPath.Add("out");
        m_listStrPath.Add("fly");
        m_listStrPath.Add("stargame");
        for (int indexTemp = 0; indexTemp < 30; indexTemp++)
        {
            m_listStrPath.Add("stagegame/stage" + indexTemp);
        }
        int listCount = m_listStrPath.Count;
        for (int indexTemp = 0; indexTemp < listCount; indexTemp++)
        {
            m_dicPrefabInfo.Add(m_listStrPath[indexTemp], new List<string>());
            OnBeginErgodicFile(indexTemp);
        }
        OnBeginSave();
    }

    /*
     * 遍历所有的预设
     */
    private void OnBeginErgodicFile(int n_dicIndex)
    {
        string str_pathTemp = m_listStrPath[n_dicIndex];        
        string path = Application.dataPath + "/Resources/test_xmlScene/task/" + str_pathTemp;
        try
        {
            m_dicPrefabInfo[str_pathTemp] = GetPrefabNameList(new System.IO.DirectoryInfo(path), path);
        }
        catch
        {
            Debug.LogError("遍历文件夹出错 : " + path);
        }
    }

    private List<string> GetPrefabNameList(System.IO.FileSystemInfo info, string str_parentPath)
    {
        List<string> list_nameTemp = new List<string>();
        if (info.Exists)
        {
            System.IO.DirectoryInfo dir = info as System.IO.DirectoryInfo;
            if (dir != null)
            {
                System.IO.FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
                int fileLength = fileinfo.Length;
                for (int i = 0; i < fileLength; i++)
                {
                    System.IO.FileInfo file = fileinfo[i] as System.IO.FileInfo;
                    if (file != null)
                    {
                        if(!file.Name.Contains(".meta"))
                        {
                            string str_nameTemp = file.Name.Replace(".prefab", string.Empty);
                            list_nameTemp.Add(str_nameTemp);
                        }
                    }
                }
            }
        }

        return list_nameTemp;
    }

    /*
     * 开始保存
     */
    private void OnBeginSave()
    {
        StartCoroutine(OnSaveOneTxt());
    }

    private IEnumerator OnSaveOneTxt()
    {
        int n_pathCount = m_listStrPath.Count;
        string str_pathTemp = string.Empty;
        int n_fileCount = 0;
        for (int indexPath = 0; indexPath < n_pathCount; indexPath++)
        {
            str_pathTemp = m_listStrPath[indexPath];
            List<string> list_strNameTemp = m_dicPrefabInfo[str_pathTemp];
            n_fileCount = list_strNameTemp.Count;
            string str_sortDis = "z";
            if (str_pathTemp == "stargame")
            {
                str_sortDis = "y";
            }
            for (int indexFile = 0; indexFile < n_fileCount; indexFile++)
            {
                GameObject go_temp = Resources.Load("test_xmlScene/task/" + str_pathTemp + "/" + list_strNameTemp[indexFile]) as GameObject;
                OnSave(go_temp.transform, str_pathTemp, str_sortDis);
                yield return 0;
            }
        }

        m_strTestLog = "OK ~~~~~~~~~~~~~~~";
    }

    /*
     * 保存
     */
    private void OnSave(Transform tf_scene, string str_pathName, string str_sortDis = "z")
    {
        List<GameObject> list_object = new List<GameObject>();
        int n_childCount = tf_scene.childCount;
        for (int indexChild = 0; indexChild < n_childCount; indexChild++)
        {
            GameObject go_temp = tf_scene.GetChild(indexChild).gameObject;
            list_object.Add(go_temp);
        }
        list_object.TrimExcess();
        if (str_sortDis == "z")
        {
            list_object.Sort(Sort.SortForwardSelf);
        }
        else if (str_sortDis == "y")
        {
            list_object.Sort(Sort.SortHeightSelf);
        }
        SaveBinaryInfoToLocal(tf_scene.name, list_object, str_pathName);
    }

    private void SaveBinaryInfoToLocal(string str_saveName, List<GameObject> list_object, string str_pathName)
    {
        float f_accuracy = 10000;
        string strS = Application.dataPath + "/StreamingAssets/test_sceneInfo/task/" + str_pathName + "/" + str_saveName + ".txt";
        //删除原始文件
        if (System.IO.File.Exists(strS))
        {
            System.IO.File.Delete(strS);
        }

        System.IO.FileStream stream = new System.IO.FileStream(strS, System.IO.FileMode.Create);
        System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);

        int count = list_object.Count;
        GameObject go_gameTemp = null;
        for (int i = 0; i < count; i++)
        {
            go_gameTemp = list_object[i];
            if (go_gameTemp != null)
            {
                w.Write(str_saveName);
                w.Write(go_gameTemp.name);

                w.Write((int)(go_gameTemp.transform.localPosition.x * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localPosition.y * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localPosition.z * f_accuracy));

                w.Write((int)(go_gameTemp.transform.localRotation.x * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localRotation.y * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localRotation.z * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localRotation.w * f_accuracy));

                w.Write((int)(go_gameTemp.transform.localScale.x * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localScale.y * f_accuracy));
                w.Write((int)(go_gameTemp.transform.localScale.z * f_accuracy));

                RelMoveRotate go_moveRate = go_gameTemp.GetComponent<RelMoveRotate>();
                if (go_moveRate != null)
                {
                    w.Write((int)(go_moveRate.MoveSpeed * f_accuracy));
                    w.Write((int)(go_moveRate.MoveDis * f_accuracy));
                    w.Write((int)(go_moveRate.Radius * f_accuracy));
                }

                ItemRollingRock go_rollRock = go_gameTemp.GetComponent<ItemRollingRock>();
                if (go_rollRock != null)
                {
                    w.Write((int)(go_rollRock.triggerDis * f_accuracy));
                    w.Write((int)(go_rollRock.moveDis * f_accuracy));
                    w.Write((int)(go_rollRock.moveSpeed * f_accuracy));
                }

                GameSpring go_gameSpring = go_gameTemp.GetComponent<GameSpring>();
                if (go_gameSpring != null)
                {
                    go_gameSpring.InitData();
                    w.Write((int)(go_gameSpring.GetPathIndex() * f_accuracy));
                }

                RndPropMgr go_rndPropMgr = go_gameTemp.GetComponent<RndPropMgr>();
                if (go_rndPropMgr != null)
                {
                    go_rndPropMgr.InitData();
                    float[] f_arrayTemp = go_rndPropMgr.GetToolBool();
                    int n_arrayCount = f_arrayTemp.Length;
                    for (int indexArray = 0; indexArray < n_arrayCount; indexArray++)
                    {
                        w.Write((int)(f_arrayTemp[indexArray] * f_accuracy));
                    }
                }

                Transform tf_guieItem = go_gameTemp.transform.Find("go_guide");
                if (tf_guieItem != null)
                {
                    OpGuideItem op_item = tf_guieItem.GetComponent<OpGuideItem>();
                    if (op_item != null)
                    {
                        w.Write((int)(op_item.m_nType * f_accuracy));
                    }
                }
            }
        }

        w.Flush();
        w.Close();

        stream.Close();
    }

    void OnGUI()
    {
        GUI.color = Color.red;
        GUI.skin.label.fontSize = 30;
        GUI.Label(new Rect(10, Screen.height - 210, Screen.width, 50),  m_strTestLog);
    }
}
namespace Schemas
{

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    public class MissionConfig
    {

        private MissionConfigMissionItem[] missionInfoField;

        [System.Xml.Serialization.XmlArrayItemAttribute("MissionItem", IsNullable = false)]
        public MissionConfigMissionItem[] MissionInfo
        {
            get
            {
                return this.missionInfoField;
            }
            set
            {
                this.missionInfoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MissionConfigMissionItem
    {

        private MissionConfigMissionItemResName[] resNameField;

        private MissionConfigMissionItemMissionPassInfo[] missionPassInfoField;

        private int idField;

        private int missionTypeField;

        private int sceneViewTypeField;

        private float initSpeedField;

        private string roleNameField;

        [System.Xml.Serialization.XmlElementAttribute("ResName")]
        public MissionConfigMissionItemResName[] ResName
        {
            get
            {
                return this.resNameField;
            }
            set
            {
                this.resNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("MissionPassInfo")]
        public MissionConfigMissionItemMissionPassInfo[] MissionPassInfo
        {
            get
            {
                return this.missionPassInfoField;
            }
            set
            {
                this.missionPassInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MissionType
        {
            get
            {
                return this.missionTypeField;
            }
            set
            {
                this.missionTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SceneViewType
        {
            get
            {
                return this.sceneViewTypeField;
            }
            set
            {
                this.sceneViewTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float InitSpeed
        {
            get
            {
                return this.initSpeedField;
            }
            set
            {
                this.initSpeedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RoleName
        {
            get
            {
                return this.roleNameField;
            }
            set
            {
                this.roleNameField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MissionConfigMissionItemResName
    {

        private string sceneNameField;

        private string obstacleNameField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SceneName
        {
            get
            {
                return this.sceneNameField;
            }
            set
            {
                this.sceneNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObstacleName
        {
            get
            {
                return this.obstacleNameField;
            }
            set
            {
                this.obstacleNameField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MissionConfigMissionItemMissionPassInfo
    {

        private MissionConfigMissionItemMissionPassInfoRewardInfo[] rewardInfoField;

        private float pass_valField;

        [System.Xml.Serialization.XmlElementAttribute("RewardInfo")]
        public MissionConfigMissionItemMissionPassInfoRewardInfo[] RewardInfo
        {
            get
            {
                return this.rewardInfoField;
            }
            set
            {
                this.rewardInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float pass_val
        {
            get
            {
                return this.pass_valField;
            }
            set
            {
                this.pass_valField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MissionConfigMissionItemMissionPassInfoRewardInfo
    {

        private int reward_typeField;

        private int reward_numField;

        private int frist_reward_numField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int reward_type
        {
            get
            {
                return this.reward_typeField;
            }
            set
            {
                this.reward_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int reward_num
        {
            get
            {
                return this.reward_numField;
            }
            set
            {
                this.reward_numField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int frist_reward_num
        {
            get
            {
                return this.frist_reward_numField;
            }
            set
            {
                this.frist_reward_numField = value;
            }
        }
    }
}
