/*
 * Base component for collectible props. It plays idle animations when enabled and shows Stand on
 * the player's touch. It also gives subclasses helpers for a name label above the prop, a mount on
 * the player and a jump path. Subclasses override OnTriggerEnter and use m_fFriteTouchTime as a
 * 3-second cooldown.
 */
using UnityEngine;
/**
 *
 *	    初始化的时候也调用了静止的动作
 *
 **/
[AddComponentMenu("Baba/Item/Props/PropsBase")]
public class PropsBase : AnimManagerBase {
    /// <summary>
    /// Time of the last activation. It starts at 0, so touches in the first 3 s of game time are
    /// ignored.
    /// </summary>
    protected float m_fFriteTouchTime;
    protected Vector3[] standJumpPoins = new Vector3[] {
            new Vector3(0f, 0f, 0f),
            new Vector3(0f, 1.2f, 0f),
            new Vector3(0f, 1.7f, 0f),
            new Vector3(0f, 1.3f, 0f),
            new Vector3(0f, 0.9f, 0f),
        };

    protected virtual void OnEnable() {
        //播放原始状态时的动作。
        CrossFade(EnAnimState.StandBy);
        CrossFadeQueue(EnAnimState.Stand, EnAnimState.None, 1f);
    }
    //有大米检测的部分
    protected override void OnTriggerEnter(Collider other) {
        // Only a collider named exactly "playerBody" counts.
        if (other.gameObject.name.Equals("playerBody")) {
            CrossFade(EnAnimState.Stand);
        }
    }
    /**
     *	为道具获取到的产生路经
     *	获取上飞的坐标 F
     */
    public Vector3[] JumpPoints() {
        //记录上个坐标
        Vector3 v3_oldPos = PlayerControl.Pc.PlayerRigid.position;
        // Offsets the stored heights from the rigid body's position, the same result as
        // PropControler.JumpPoints.
        int n = standJumpPoins.Length;
        Vector3[] result_vec3s = new Vector3[n];
        float scale_f = 1f;

        for (int i = 0; i < n; ++i) {
            result_vec3s[i].x = v3_oldPos.x;
            result_vec3s[i].y = standJumpPoins[i].y * scale_f + v3_oldPos.y;
            result_vec3s[i].z = v3_oldPos.z;
        }
        return result_vec3s;
    }
    protected void addPropsMount(string name_str) {
        GameObject go_obj = SceneControl.Instance.LoadResObject("prefab", name_str);
        go_obj.transform.parent = PlayerControl.Pc.PlayerBody;
        go_obj.transform.localEulerAngles = Vector3.zero;
        go_obj.transform.localPosition = new Vector3(0f, 0f, -2f);
        PropsMountBase propsBase = go_obj.GetComponent<PropsMountBase>();
        if (propsBase) {
            propsBase.InitMountInfo();
        }
    }
    /**
     *	添加道具上边的名字
     */
    protected void addPropName(string name_str) {
        // Without a SceneControl no label is created.
        if (SceneControl.Instance == null) {
            return;
        }
        GameObject go_obj = SceneControl.Instance.LoadResObject("prefab", "item_name");
        go_obj.transform.parent = gameObject.transform;
        go_obj.transform.localPosition = Vector3.zero;
        go_obj.transform.localEulerAngles = Vector3.zero;
        // The label text is expected at the child path "panel/Label" of the item_name prefab.
        UILabel label_ui = go_obj.transform.FindChild("panel/Label").GetComponent<UILabel>();
        if (label_ui) {
            label_ui.text = name_str;
        }
    }
}
