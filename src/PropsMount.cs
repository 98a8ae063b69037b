/*
 * Runs a mount item the player rides. InitMountInfo starts the mount's looping clip and remaps the
 * player's animations. It then resets the flight state from the player's transforms, registers the
 * mount with PlayerControl and queues a voice line. After that, LateUpdate moves the mount's local
 * position over 0.77 seconds, from a scaled start height and z offset toward targetPos, and stops
 * once it finishes or isThrow_b is set. GoJump copies the path waypoints into points and moves one
 * axis onto the player's lane. Subclasses override the animation mapping and initBaseInfo to
 * change distance and upward speed.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 场景中道具坐骑
/// </summary>
[AddComponentMenu("Baba/Item/Props/PropsMountBase")]
public class PropsMountBase : ItemBase
{

    #region variable
    /// <summary>
    /// Waypoint transforms. Awake sizes points from this array, so it must be assigned before Awake
    /// runs. GoJump, GetPathsPosition and OnDrawGizmos all read it directly.
    /// </summary>
    public Transform[] path;
    /// <summary>
    /// Final local position of the flight. LateUpdate snaps to it when the ratio reaches 1, and it
    /// uses its x unchanged and offsets y and z from it while in flight.
    /// </summary>
    public Vector3 targetPos;
    protected float totalTime_f;    //整个跳跃过程的play动画的总时间
    protected float passTime_f;     //已播放的动画时间
    protected float beginHeight_f;  //开始的高度
    protected float topHeight_f;    //最高点的高度
    protected float frontZ_f;       //前进的距离
    protected Transform parent_tran;    //player父结点
    protected Transform parParent_tran;     // player上父结点
    protected Transform parParParent_tran;  //player上上父结点
    protected Transform self_tran;  //自己本身
    protected bool isFinish_b;   //是否完成起飞动画
    protected string m_soundName_str;

    /// <summary>
    /// Upward speed returned by getUpYSpeed. PropsMountSuperMan raises it to 9 in its initBaseInfo.
    /// </summary>
    public float upV_y_f = 6.0f;

    /// <summary>
    /// Overwritten from the player body's local scale in initBaseInfo. The start and top heights
    /// are multiplied by the y value, and LateUpdate divides the height back by it.
    /// </summary>
    protected float scaleHeight_f = 1;
    protected float scaleWidth_f = 1;

    #endregion variable

    #region Get/Set
    /// <summary>
    /// Multiplied by animTime_f, this gives the flight duration: 0.7 * 1.1 = 0.77 seconds.
    /// </summary>
    public static float animScale_f{ get{ return 0.7f;}}

    public static float animTime_f{ get{ return 1.1f; } }

    public Vector3[] points { get; set; }

    #endregion Get/Set

    //-------------------------------------------------

    #region Unity API
    protected override void Awake()
    {
        base.Awake();
        Obj = gameObject;
        // Same length as path. GoJump relies on this when it indexes path by points.Length.
        points = new Vector3[path.Length];
    }
    #endregion Unity API

    //-------------------------------------------------

    #region Public

    //初始化跳跃的Y信息
    protected virtual void initBaseInfo()
    {
        //等player显示调用
        parent_tran = PlayerControl.Pc.PlayerBody;
        // Reads the body scale, so this must run after the player body is shown, as the note above
        // says.
        scaleWidth_f = parent_tran.localScale.x;
        scaleHeight_f = parent_tran.localScale.y;

        parParent_tran = PlayerControl.Pc.PlayerRigid;
        parParParent_tran = PlayerControl.Pc.Player;

        self_tran = transform;
        totalTime_f = animScale_f * animTime_f;
        // Resetting the timer lets a later InitMountInfo replay the flight from the start.
        passTime_f = 0;


        beginHeight_f = 1.5f;

        topHeight_f = 1.6f;

        frontZ_f = -20f;
        Vector3 pos = self_tran.localPosition;
        pos.Set(0f, self_tran.localPosition.y, frontZ_f);

        // Heights follow the body's y scale; for example, a scale of 2 gives a start of 3.0 and a
        // top of 3.2.
        beginHeight_f *= scaleHeight_f;
        topHeight_f *= scaleHeight_f;

        //动画的状态
        isFinish_b = false;

        //队坐骑具体效果的状态
        isThrow_b = false;
    }

    /// <summary>
    /// 初始化坐骑的动画及对player物体的操作
    /// </summary>
    public void InitMountInfo()
    {
        // Animations are swapped and the player is forced to Stand before initBaseInfo captures
        // the transforms and timing that LateUpdate depends on.
        PlayAnimation();    //播放坐骑的动画
        ChangePlayerAnimDict(); //换side动画
        PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Stand);   //强制转为stand动画,朝前面跑
        initBaseInfo();
        // Registers this object as the player's current mount.
        PlayerControl.Pc.SetPropsMountObj(Obj, true, false);
        //开始条坐骑的语音效果
        StartPlaySound();
    }

    public void StartPlaySound()
    {
        // The voice clip is chosen by a substring of the object name. If nothing matches, the
        // field keeps its earlier value, which starts as null, and no sound plays.
        if (name.Contains("child_anjila"))
        {
            m_soundName_str = "voice_wangdao_anjila";
        }
        else if (name.Contains("child_haimi"))
        {
            m_soundName_str = "voice_xiaozhi_haimi";
        }
        else if (name.Contains("child_tiantian"))
        {
            m_soundName_str = "voice_liangge_tiantian";
        }
        if (m_soundName_str != null)
        {
            StartCoroutine("startPlaySound");
        }
    }

    private IEnumerator startPlaySound()
    {
        // The voice starts half a second after mounting.
        yield return new WaitForSeconds(0.5f);
        Sound.getInstance().Play(m_soundName_str, 1f, false, true);
    }

    protected virtual void PlayAnimation()
    {
        animation["block_1"].wrapMode = WrapMode.Loop;
        animation.CrossFade("block_1");
    }

    protected void ThrowComplete()
    {
        SceneControl.Instance.UnLoadResObject(Obj, Obj.name);
    }

    void LateUpdate()
    {
        // Both flags stop the flight: isFinish_b once the target is reached, and isThrow_b once
        // the mount has been thrown.
        if (isFinish_b || isThrow_b)
            return;
        passTime_f += Time.deltaTime;
        float ratio_f = passTime_f / totalTime_f;
        // Reaching a ratio of 1 snaps the mount exactly onto targetPos, so the last frame's
        // deltaTime cannot overshoot it.
        if (ratio_f >= 1)
        {
            isFinish_b = true;
            self_tran.localPosition = targetPos;
            finishEffectCallback();
        }
        else
        {
            // Worked example with scale 1, ratio 0.5 and parent heights summing to 0.5: 1.5 + 0.5
            // * 0.1 = 1.55, then 1.55 - 0.5 = 1.05, then 1.05 / 1 = 1.05, plus targetPos.y.
            // Subtracting the parents' y cancels their height, so the mount tracks a height in
            // world terms.
            float height_f = ratio_f * (topHeight_f - beginHeight_f) + beginHeight_f;
            height_f -= parParent_tran.localPosition.y + parParParent_tran.localPosition.y;
            height_f /= scaleHeight_f;
            height_f += targetPos.y;
            // The z offset shrinks linearly to zero; for example, at ratio 0.5 it is -20 * 0.5 =
            // -10 behind targetPos.z.
            float z_f = frontZ_f * (1 - ratio_f) + targetPos.z;
            self_tran.localPosition = new Vector3(targetPos.x, height_f, z_f);
        }
    }

    /// <summary>
    ///起飞完成回调
    /// </summary>
    protected void finishEffectCallback()
    {

    }

    /// <summary>
    /// 换player的动画名
    /// </summary>
    protected virtual void ChangePlayerAnimDict()
    {

    }

    public virtual void ChangeAnimation(AnimManagerBase.EnAnimState en_state)
    {

    }

    void OnDrawGizmos()
    {
        // Draws the path in the editor only.
        iTween.DrawLine(path, Color.yellow);
        iTween.DrawPath(path, Color.red);
    }

    /// <summary>
    /// 逻辑被玩家撞上后跳动的效果
    /// </summary>
    public void GoJump()
    {
        // An empty path leaves points untouched.
        if (path.Length < 1)
        {
            return;
        }

        for (int i = 0; i < points.Length; i++)
        {
            points[i] = path[i].position;
        }

        //修改所画线某一坐标与player一致

        for (int i = 0; i < points.Length; ++i)
        {
            // Replaces the lateral coordinate with the player's, so the jump path lies in the
            // player's lane. Forword and Back replace x; Left and Right replace z.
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
            }
        }
    }

    public float getUpYSpeed()
    {
        return upV_y_f;
    }

    public Vector3[] GetPathsPosition()
    {
        if (points != null)
        {
            // Returns a fresh array of the live waypoint positions rather than the lane-adjusted
            // points. It returns null until Awake has created points.
            Vector3[] vectors = new Vector3[path.Length];
            for (int i = 0; i < path.Length; i++)
            {
                vectors[i] = path[i].position;
            }
            return vectors;
        }
        return null;
    }

    #endregion Public

}

/// <summary>
/// 小飞坐骑
/// </summary>
[AddComponentMenu("Baba/Item/Props/PropsMountAbsorbs")]
public class PropsMountGyroFly : PropsMountBase
{
    #region Private

    /// <summary>
    /// The gyro mount shows block_1 for both stand and run, and block_2 for jump.
    /// </summary>
    protected override void ChangePlayerAnimDict()
    {
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Stand, "block_1");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Run, "block_1");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Jump, "block_2");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Block_10, "block_10");
    }

    public override void ChangeAnimation(AnimManagerBase.EnAnimState en_state)
    {
    }

    #endregion Private
}

/// <summary>
/// 王导坐骑
/// </summary>
[AddComponentMenu("Baba/Item/Props/PropsMountAbsorbs")]
public class PropsMountSuperMan : PropsMountBase
{
    #region Private

    protected override void initBaseInfo()
    {
        base.initBaseInfo();

        // Runs after base.initBaseInfo, so it doubles the -20 already set, giving a start 40 units
        // back.
        frontZ_f *= 2f;
        upV_y_f = 9f;
    }

    protected override void ChangePlayerAnimDict()
    {
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Stand, "block_3");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Run, "block_3");
        PlayerAnimManager.Am.ChangeOneAnimDict(AnimManagerBase.EnAnimState.Block_10, "block_10");
    }

    public override void ChangeAnimation(AnimManagerBase.EnAnimState en_state)
    {
    }

    #endregion Private
}
