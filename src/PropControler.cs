/*
 * A lazily created singleton that starts power-up props on the player. OnBeginPropByType first
 * filters on the player's state and the active prop. For most types it then either freezes time
 * and shows a one-time guide tip, whose callback starts the prop, or starts the prop at once. Each
 * start handler clears other props and attaches mounts, effects or music only when that prop is
 * not already active. It then records the use in DataManager, bumps the prop's touch counter in
 * Game and passes fixed timing values to PlayerControl. JumpPoints and addPropsMount are shared
 * helpers for the handlers.
 */
using UnityEngine;


//============================================================================
//						道具管理器
//============================================================================
public class PropControler {
    /// <summary>
    /// The private constructor leaves GetInstance as the only way to get an instance.
    /// </summary>
    private PropControler() {
    }

    private static PropControler _instance = null;
    public static PropControler GetInstance() {
        // Created on first use and kept from then on.
        if (_instance == null) {
            _instance = new PropControler();
        }
        return _instance;
    }
    public void OnBeginPropByType(PropsState en_type, bool b_showGuide = true) {
        // A dead player ignores every prop.
        if (Game.GetInstance().playerState == PlayerState.Death) {
            return;
        }
        // While SurperMan is active, any other prop is dropped; collecting another SurperMan
        // passes and runs its handler again.
        if (Game.GetInstance().propsState == PropsState.SurperMan && en_type != PropsState.SurperMan) {
            return;
        }
        switch (en_type) {
            case PropsState.DoubleStars:
                // The tip shows only while this type's novice flag is set and the caller allows
                // guides. The flag is cleared at once so the tip shows one time, and timeScale 0
                // freezes play until the tip's callback runs the handler.
                if (DataManager.instance.GetToolsNovice(PropsState.DoubleStars) && b_showGuide) {
                    Time.timeScale = 0f;
                    GuidePanel.GetInstance().showTipeWord("“小田和森碟”父女会让“星星加倍”,请点击继续", OnBeginDoubleStarsProp);
                    DataManager.instance.SetToolsNovice(PropsState.DoubleStars, false);
                }
                else {
                    // The direct path passes dummy arguments so the handler keeps the (int,
                    // string) callback signature the tip needs.
                    OnBeginDoubleStarsProp(0, string.Empty);
                }
                break;
            case PropsState.SurperMan:
                if (DataManager.instance.GetToolsNovice(PropsState.SurperMan) && b_showGuide) {
                    Time.timeScale = 0f;
                    GuidePanel.GetInstance().showTipeWord("“王导”会召唤“小恐龙”无敌前进,请点击继续", OnBeginSurperManProp);
                    DataManager.instance.SetToolsNovice(PropsState.SurperMan, false);
                }
                else {
                    OnBeginSurperManProp(0, string.Empty);
                }
                break;
            case PropsState.Fly:
                // Fly has no guide tip, so b_showGuide has no effect here.
                OnBeginFlyProp();
                break;
            case PropsState.Attack:
                if (DataManager.instance.GetToolsNovice(PropsState.Attack) && b_showGuide) {
                    Time.timeScale = 0f;
                    GuidePanel.GetInstance().showTipeWord("“老郭”会给你“电磁枪”击碎一切障碍,请点击继续", OnBeginAttackProp);
                    DataManager.instance.SetToolsNovice(PropsState.Attack, false);
                }
                else {
                    OnBeginAttackProp(0, string.Empty);
                }
                break;
            case PropsState.Resist:
                if (DataManager.instance.GetToolsNovice(PropsState.Resist) && b_showGuide) {
                    Time.timeScale = 0f;
                    GuidePanel.GetInstance().showTipeWord("“叫兽父子”会给你一层免疫伤害“护盾”,请点击继续", OnBeginResistProp);
                    DataManager.instance.SetToolsNovice(PropsState.Resist, false);
                }
                else {
                    OnBeginResistProp(0, string.Empty);
                }
                break;
            case PropsState.AbsorbStars:
                if (DataManager.instance.GetToolsNovice(PropsState.AbsorbStars) && b_showGuide) {
                    Time.timeScale = 0f;
                    GuidePanel.GetInstance().showTipeWord("“亮哥”会召唤“天天”让你“吸引星星”,请点击继续", OnBeginAbsorbProp);
                    DataManager.instance.SetToolsNovice(PropsState.AbsorbStars, false);
                }
                else {
                    OnBeginAbsorbProp(0, string.Empty);
                }
                break;
            default:
                break;
        }
    }
    private void OnBeginAbsorbProp(int n_value, string str_value) {
        Sound.getInstance().Play("voice_liangge", 1f, false, true);
        Music.GetInstance().Play(Music.MusicType.Citie, false, 1f, false);
        // Setup runs only on first activation; collecting the prop again while it is active skips
        // it but still runs the steps below.
        if (Game.GetInstance().propsState != PropsState.AbsorbStars) {
            PlayerControl.Pc.RemoveAllProps();
            PlayerControl.Pc.AddAttackGun("citie");
            addPropsMount("child_tiantian");
        }
        DataManager.instance.LianggeItem();
        PlayerControl.Pc.ResumeHandState();
        // The counter goes up on every activation, including repeats.
        ++Game.GetInstance().propsAbsorbStarsTouchCount_n;
        // The rise path comes from JumpPoints at the player's current position.
        PlayerControl.Pc.UniversalPropsEvent(
            PropsState.AbsorbStars,
            Game.GetInstance().propsAbsorbStarsTime_f,
            JumpPoints(),
            new Vector3(0f, 0.5f, 1f),
            0.3f,
            1.5f,
            1.1f
        );
        //启动吸引星星的
        SceneControl.Instance.CaptureStarWithPropState(SceneControl.Instance.curObstacle, Vector3.zero);
    }
    private void OnBeginResistProp(int n_value, string str_value) {
        Sound.getInstance().Play("voice_jiaoshou", 1f, false, true);
        if (Game.GetInstance().propsState != PropsState.Resist) {
            PlayerControl.Pc.RemoveAllProps();
            //启动特效
            string child_prefabName = "Effects-baohuzhao1";
            // Attaches the shield effect to the player body, 0.8 units up.
            SceneControl.Instance.ReconsResouceLoad("prefab", child_prefabName, PlayerControl.Pc.PlayerBody, Vector3.up * 0.8f, 0f, false);
        }
        DataManager.instance.JiaoshouItem();
        Vector3 v3_colorScale = new Vector3(0, 0.5f, 0f);
        ++Game.GetInstance().propsResistTouchCount_n;
        PlayerControl.Pc.UniversalPropsEvent(
            PropsState.Resist,
            Game.GetInstance().propsResistTime_f,
            null, //上飞的坐标 F
            v3_colorScale,
            -1f,
            -1f,
            1.1f
        );
    }
    private void OnBeginAttackProp(int n_value, string str_value) {
        //射击的动作
        if (Game.GetInstance().propsState != PropsState.Attack) {
            PlayerControl.Pc.RemoveAllProps();
            PlayerControl.Pc.AddAttackGun("jiqiang");
            //Run,MoveLeft和MoveRight都变成block_7.这样就有持着枪的动作了
            PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Run, "block_7");
            PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.MoveLeft, "block_7");
            PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.MoveRight, "block_7");
            // Plays Run at once so the newly mapped gun-holding clip shows right away.
            PlayerAnimManager.Am.Play(AnimManagerBase.EnAnimState.Run, 0f);
            // The bullet control is created only on first activation.
            PlayerControl.Pc.CreateBulletControl();
        }
        DataManager.instance.LaoguoItem();
        Vector3 v3_colorScale = new Vector3(0, 0.5f, 0f);
        ++Game.GetInstance().propsAttackTouchCount_n;
        PlayerControl.Pc.UniversalPropsEvent(
            PropsState.Attack,
            Game.GetInstance().propsAttackTime_f,
            null, //上飞的坐标 F
            v3_colorScale,
            -1f,
            -1f,
            1.1f
         );
        Sound.getInstance().Play("voice_laoguo", 1f, false, true);
        Sound.getInstance().Play("voice_gun", 1f, false, true);
    }
    private void OnBeginFlyProp() {
        Sound.getInstance().Play("voice_xiaozhi", 1f, false, true);
        if (Game.GetInstance().propsState != PropsState.Fly) {
            PlayerControl.Pc.RemoveAllProps();
            //申请小鹏怪兽
            addPropsMount("child_haimi");
            Music.GetInstance().Play(Music.MusicType.Fly, false, 1f, false);
            Music.GetInstance().Stop(Music.MusicType.Run);
        }
        DataManager.instance.XiaozhiItem();
        // Stops any camera tween before changing the follow offset, so the two do not fight.
        MainCameControl.Mc.RemoveCamerItween();
        //飞到上天的时候通过修改主摄像机的跟随目标来调整视角,往下的0.4和向后的2.5
        MainCameControl.Mc.UniFollowEvent(-0.4f, -2.5f);
        PlayerControl.Pc.FlyPropsEvent(
            PropsState.Fly,
            Game.GetInstance().propsGyroFlyTime_f,
            JumpPoints(),
            5.0f,//下降起始后的飞行高度
            new Vector3(0, 0.5f, 0f),
            0.8f,//拉伸的过程时间
            2.0f,//花瓣飞行的时间
            1.1f,//完成飞行动作的时间预留
            2.0f
        );
        ++Game.GetInstance().propsGyroFlyTouchCount_n;

        //启动捕获星星，以我飞到的为中心
        Vector3 world_pos = PlayerControl.Pc.Player.position;
        // Converts the player's world position into the current section's local space. With no
        // rotation or scale, a section at world z 100 and a player at z 103 give a local z of 3.
        Vector3 pos_bone = SceneControl.Instance.curObstacle.Section.transform.InverseTransformPoint(world_pos);
        SceneControl.Instance.CaptureStarWithPropState(SceneControl.Instance.curObstacle, pos_bone);
        // The fly view gets both the current and the next obstacle.
        FlyViewControl.GetInstance().BeginFlyView(SceneControl.Instance.curObstacle, SceneControl.Instance.nextObstacle);
    }
    private void OnBeginDoubleStarsProp(int n_value, string str_value) {
        // Unlike the other handlers, this clears props even when DoubleStars is already active.
        PlayerControl.Pc.RemoveAllProps();
        Vector3 v3_colorScale = new Vector3(0, 0.5f, 0f);
        ++Game.GetInstance().propsDoubleStarsTouchCount_n;
        PlayerControl.Pc.UniversalPropsEvent(
            PropsState.DoubleStars,
            Game.GetInstance().propsDoubleStarsTime_f,
            null, //上飞的坐标 F
            v3_colorScale,
            -1f,
            -1f,
            1.1f
        );
        Sound.getInstance().Play("voice_xiaotian", 1f, false, true);
        DataManager.instance.XiaotianItem();
        // The doubled display is turned on only when isUseStarless_b is false.
        if (!Game.GetInstance().isUseStarless_b) {
            SceneControl.Instance.SetShowingOrieListDouble(true);
        }
    }
    private void OnBeginSurperManProp(int n_value, string str_value) {
        Sound.getInstance().Play("voice_wangdao", 1f, false, true);
        if (Game.GetInstance().propsState != PropsState.SurperMan) {
            PlayerControl.Pc.RemoveAllProps();
            addPropsMount("child_anjila");
            Sound.getInstance().Play("voice_dragon", 1f, false, true);
            //启动王导的音乐
            Music.GetInstance().Play(Music.MusicType.DragonRun, true, 1f, false);
        }
        DataManager.instance.WangdaoItem();
        //基础状态使用横向的移动而已
        PlayerControl.Pc.SetNonHand(HandState.Horizontal);
        //上飞到天上的道具动作
        ++Game.GetInstance().propsSuperTouchCount_n;
        PlayerControl.Pc.UniversalPropsEvent(
            PropsState.SurperMan,
            Game.GetInstance().propsSuperTime_f,
            JumpPoints(),
            new Vector3(0, 2f, 1f),
            2.5f,
            6.0f,
            1.1f
        );
        //翻滚速度增加。这个和其他的不同，这个是要景物都动起来的，star，景物signal等的速度增加
        Game.GetInstance().moveSpeedState.b_isDinosour = true;
    }
    protected void addPropsMount(string name_str) {
        // Loads the mount prefab, parents it to the player body with no rotation and 2 units back
        // on local z, then initialises it if it has a PropsMountBase.
        GameObject go_obj = SceneControl.Instance.LoadResObject("prefab", name_str);
        go_obj.transform.parent = PlayerControl.Pc.PlayerBody;
        go_obj.transform.localEulerAngles = Vector3.zero;
        go_obj.transform.localPosition = new Vector3(0f, 0f, -2f);
        PropsMountBase propsBase = go_obj.GetComponent<PropsMountBase>();
        if (propsBase) {
            propsBase.InitMountInfo();
        }
    }
    /// <summary>
    /// Builds a five-point world path above the rigid body from fixed height offsets. Example:
    /// position (2,1,50) gives y values 1, 2.2, 2.7, 2.3 and 1.9, with x and z unchanged, so the
    /// path ends 0.9 above the start.
    /// </summary>
    protected Vector3[] JumpPoints() {
        //记录上个坐标
        Vector3 v3_oldPos = PlayerControl.Pc.PlayerRigid.position;
        Vector3[] points = new Vector3[] {
            new Vector3(0f, 0f, 0f),
            new Vector3(0f, 1.2f, 0f),
            new Vector3(0f, 1.7f, 0f),
            new Vector3(0f, 1.3f, 0f),
            new Vector3(0f, 0.9f, 0f),
        };
        int n = points.Length;
        Vector3[] result_vec3s = new Vector3[n];
        // A scale of 1 leaves the offsets as written.
        float scale_f = 1f;

        for (int i = 0; i < n; ++i) {
            result_vec3s[i].x = v3_oldPos.x;
            result_vec3s[i].y = points[i].y * scale_f + v3_oldPos.y;
            result_vec3s[i].z = v3_oldPos.z;
        }
        return result_vec3s;
    }
}
