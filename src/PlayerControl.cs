/*
 * Drives the player character in an endless runner. Once IsUpdate is on, every frame moves the
 * root along Game's MoveDirection, turns keyboard keys or touch swipes into lane changes, jumps
 * and rolls, runs prop timers, slow motion and the physics step, and ends with a swept check for
 * death obstacles. The object hierarchy is player root, then playerRigid (holding the Rigidbody),
 * then playerBody, which is this component's own transform; Start finds all three, so it must run
 * before Update does any work. Most state lives on Game.GetInstance() (runState, propsState,
 * ColState, playerState, funnyGameType, moveSpeedState) and is both read and written here, so the
 * order of calls inside Update and inside each event matters. Turns, springs, mini-games, prop
 * pickups, death and revive are event methods called from outside; several of them hand a callback
 * method name as a string to PlayerITween, which calls back into this class when a tween ends.
 */
using UnityEngine;
using System.Collections;
using System;
using Schemas;
using System.Collections.Generic;

[AddComponentMenu("Baba/Player/PlayerControl")]
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Set to the instance running Awake, so it points at the last one created; many methods below
    /// call through Pc rather than this.
    /// </summary>
    public static PlayerControl Pc = null;
    /// <summary>
    /// The root, grandparent of this transform, found in Start; PlayerMoveAndCalculateSomething
    /// translates it forward each frame, and turns, springs and teleports move or rotate it.
    /// </summary>
    private Transform player = null; //玩家的物体对象的根
    /// <summary>
    /// Parent of this transform, found in Start; it carries the Rigidbody, the touch-follow point
    /// and the lock-camera anchor, and it is scaled up during the slide game.
    /// </summary>
    private Transform playerRigid = null; //玩家的刚体
    /// <summary>
    /// Found on playerRigid in Start, where Unity gravity is turned off; vertical motion is left to
    /// heightControl.
    /// </summary>
    public Rigidbody rigid = null; //玩家的刚体对象
    public Transform Player
    {
        get { return player; }
    }
    public Transform PlayerRigid
    {
        get { return playerRigid; }
    }
    /// <summary>
    /// Start assigns this component's own transform here; lane offsets (local x), banking (local z
    /// rotation) and collider changes all act on it.
    /// </summary>
    private Transform playerBody = null; //玩家的模型
    public Transform PlayerBody
    {
        get { return playerBody; }
    }
    /// <summary>
    /// Found by child name in Start; null if the body has no such child.
    /// </summary>
    public Transform ThrowForwardAchor { get; private set; }
    public Transform ThrowBackAchor { get; private set; }
    /// <summary>
    /// Body local x as cached by InspectorRangeOfLocalX; ResPlayerBodyLocalX reads this cached
    /// value when flight ends instead of reading the transform again.
    /// </summary>
    private float localX = 0f; //玩家x轴坐标
    /// <summary>
    /// MoveHorizonalActionEvent copies RelativeAxis here before changing it, so ResMoveEvent can
    /// send the body back to the lane it came from.
    /// </summary>
    private float lastRelativeAxis = 0; //左or右--绝对值大于等于1--上次的横坐标
    /// <summary>
    /// Set by SpringEvent; BlinkSuperManEvnet adds 8 blinks when it is true and then clears it, so
    /// it affects only the next blink run.
    /// </summary>
    private bool isDoubleShine_b = false; //是否要平时的2倍闪烁秒数
    /// <summary>
    /// When above zero, BlinkSuperManEvnet uses shineTime_n * 5 toggles of 0.2 s, one second per
    /// unit, instead of its default count; it is reset to 0 once read.
    /// </summary>
    private int shineTime_n = 0; //闪烁秒数
    /// <summary>
    /// Sideways tilt from AccessAcceleration, always within -1 to 1; ModifyBodyInFly and
    /// MoveWithRunStateGyroSli read it.
    /// </summary>
    public float gameAcceleration = 0f; //游戏加速度
    //移动状态
    private SidesState sidesState = SidesState.None;
    //上一次的移动状态
    private SidesState preSidesState = SidesState.None;
    //曲线运动状态--当前判定路线是否在做曲线运动
    private PlayerControl.CurveState curveState = CurveState.None;
    //移动速度增量倍数
    private float moveSpeedIncreaseFactor;
    //触摸标志位
    private bool isTouch = false;
    //屏幕上坐标
    private Vector2 figerDelPos = new Vector2(0, 0);


    /// <summary>
    /// Created in Start as a child of PlayerRigid; ControlInMobileTouchFollow moves it to the
    /// finger's world point, and closeToTouchPoint reads its local position.
    /// </summary>
    private GameObject touchPos_obj { get; set; }
    private Transform touchPos_trans { get; set; }
    /// <summary>
    /// Created in Start as a child of PlayerRigid at half of (0, 1.6, -7.5); GetCameraLockAnchor
    /// hands its transform out.
    /// </summary>
    private GameObject touchModeCameraLock_obj { get; set; }
    /// <summary>
    /// Distance from the camera at which a finger's screen point becomes a world point in
    /// ControlInMobileTouchFollow; set once in Start.
    /// </summary>
    private float touchModeCameraDeep_f { get; set; }
    //射线起点
    public Transform RayLineStart_tran { get; set; }
    //高速公路事件委托
    private delegate void HighwayEventArgs();
    /// <summary>
    /// Invoked at the end of TurnRelativeEnd when it has subscribers; JustHighWay clears every
    /// subscriber.
    /// </summary>
    private event HighwayEventArgs Highway;
    /// <summary>
    /// Stored by GameTurnEvent and read again in TurnRelativeEnd.
    /// </summary>
    private Transform[] path = null; //方向路径
    /// <summary>
    /// Compared with Time.time (scaled time). PropsManager resets it every frame while no prop is
    /// active, and the prop events set it at pickup, so elapsed time counts from the pickup.
    /// </summary>
    private float propsStartTime = 0f; //道具开始时间
    /// <summary>
    /// Uses Time.realtimeSinceStartup, so slow motion and pause do not stretch the 0.4 s highway
    /// timeout in HighWayManager.
    /// </summary>
    private float highWayStartTime = 0f; //高速公路开始时间
    /// <summary>
    /// Set by HighWayEvent and cleared by HighWayManager once 0.4 s pass without another
    /// HighWayEvent call; SpringEvent uses it to pick the base speed over the current speed.
    /// </summary>
    private bool isHighWay = false; //是否在高速公路上跑
    /// <summary>
    /// Current mount object; SetPropsMountObj replaces it, and RemovePropsStateImmediately destroys
    /// it outright.
    /// </summary>
    private GameObject propsMountObj = null; //道具的组建
    private float bufferSpeed = 0f; //缓冲时旧的速度
    //慢动作持续时间
    private float slowMotionDur = 0f;

    /// <summary>
    /// Set by ReallyPlayerDeath when the fatal block's name contains "chalu"; on revive the body is
    /// then sent to local x -1 and the flag is cleared.
    /// </summary>
    private bool isDeadOnCrossBlock_b = false;
    /// <summary>
    /// World y of the body at death; OnResureSuccessDo puts the rigid back at this height and then
    /// zeroes it.
    /// </summary>
    private float deadHeight_f = 0f;
    /// <summary>
    /// Multiplier in setRayUpDis when turning collider height and center into heightControl's
    /// upward ray offset.
    /// </summary>
    private float playerBodyScale_f = 0.6f;

    private List<Vector3> vectorList = new List<Vector3>();
    private float reallyTimeScale = 1f;

    //滑板小游戏参数
    public float slideGameScale_f = 1.5f;
    /// <summary>
    /// Speed passed to PlayerITween for every slide-game move in ModifyBodyInFly.
    /// </summary>
    public float moveSpeedScale_f = 0.5f;
    /// <summary>
    /// Lateral slide offset before it is divided by slideGameScale_f; with the defaults 0.8 / 1.5
    /// the sides sit at about ±0.533.
    /// </summary>
    private float slideX_f = 0.8f;
    /// <summary>
    /// Slide-game side height; ModifyBodyInFly subtracts downSlideY_f, so the sides sit at 0.21 -
    /// 0.1 = 0.11 and the center at -0.1.
    /// </summary>
    private float slideY_f = 0.21f;
    private float downSlideY_f = 0.1f;

    /// <summary>
    /// Created in Awake; lane moves, jumps, turn paths, spring paths and the death move all go
    /// through it.
    /// </summary>
    private PlayerITween m_playerItween = null;

    //枪的transform

    private Transform m_tfGun = null;

    //子弹控制器

    public BulletControl m_bulletControl { get; set; }

    /// <summary>
    /// Created in Start; it owns jump speed, gravity and the upward ray offset, and Update calls
    /// UpdateHeight on it each frame.
    /// </summary>
    public HeightControl heightControl { get; set; }

    /// <summary>
    /// Target lane on local x. MoveHorizonalActionEvent moves it by one per swipe, MovePlayerBody
    /// sets it directly, and InspectorRangeOfLocalX pulls the body back once it passes ±1.
    /// </summary>
    public float RelativeAxis { get; set; }

    //自由跑控制

    private FreeControl m_freeControl = null;

    //星星收集控制变量

    private GameObject m_starsGame_obj = null;

    /// <summary>
    /// Picks the lane rule in InspectorRangeOfLocalX; TurnRelativeEnd sets it back to false.
    /// </summary>
    public bool isOneWay { get; set; }

    /// <summary>
    /// Lets other code find out whether a turn or spring tween is moving the player instead of the
    /// forward translation.
    /// </summary>
    public PlayerControl.CurveState GetPlayerCurveState()
    {
        return this.curveState;
    }

    /// <summary>
    /// When true, PlaySlideAnim plays nothing.
    /// </summary>
    public bool IsLockSlideAmin_b { get; set; }

    #region Boss战方法变量
    /// <summary>
    /// When true, ReallyPlayerDeath removes boss obstacles and OnResureSuccessDo takes the boss
    /// revive path.
    /// </summary>
    public bool m_bIsPlayingBoss { get; set; }
    /// <summary>
    /// Incremented by OnBeginBossFright through Pc.
    /// </summary>
    public int m_nPlayBossTimes { get; set; }

    #endregion
    /// <summary>
    /// Runs before Start, so it only sets up state that needs no hierarchy lookups; the hierarchy
    /// fields stay null until Start.
    /// </summary>
    private void Awake ()
    {
        // Called before anything else in Awake so later code sees Game's data already set up.
        Game.GetInstance().InitDataOnlyOne();
        Pc = this;
        m_playerItween = new PlayerITween();
        
        m_tfGun = null;

        m_bulletControl = null;

        m_freeControl = null;

        IsUpdate = false;

        m_bIsPlayingBoss = false;
        m_nPlayBossTimes = 0;
        // Repeats every 2 s, but WaitToUpdate cancels the repeat on its first run, so it fires
        // once, 1 s after Awake; until then IsUpdate stays false and Update does nothing.
        InvokeRepeating("WaitToUpdate", 1f, 2f);

        //可以跳跃
        IsJumpLock_b = false;


        float fScreenW = Screen.width;
        // Minimum swipe length in pixels for ControlInMobileTouch, scaled to the screen; a
        // 1080-pixel-wide screen gives 1080 / 32 = 33.75.
        m_fTouchDis = fScreenW / 32;
    }

    /// <summary>
    /// Gate for all of Update; WaitToUpdate sets it.
    /// </summary>
    public bool IsUpdate { get; set; }
	/// <summary>
	/// Uses player, which Start sets, so it relies on Start having run before the 1 s invoke fires;
	/// it turns the root by -180 degrees about y, plays StandBy_4 followed by Run, then stops the
	/// repeating invoke.
	/// </summary>
	public void WaitToUpdate()
	{
        IsUpdate = true;
        player.Rotate(0f, -180f, 0f);
		PlayerAnimManager.Am.PlayFadeQueue(AnimManagerBase.EnAnimState.StandBy_4, AnimManagerBase.EnAnimState.Run, 1.0f);
        CancelInvoke("WaitToUpdate");
    }

    /// <summary>
    /// Set by both mini-game entry methods and cleared by both exit methods, so a second trigger
    /// during the 1.5 s lead-in is ignored.
    /// </summary>
    private bool IsStartingFunnyGame_b { get; set; } //是否正在开启魔幻道具中

	/// <summary>
	/// Needs this object to have a parent carrying a Rigidbody and a grandparent root; otherwise
	/// playerRigid or player is null and the later setup fails.
	/// </summary>
	private void Start ()
	{
        playerBody = this.transform;
        playerRigid = playerBody.parent;
        Vector3 v3_tmp = new Vector3(0f, 0f, 0f);
        // The rigid is pinned to its parent's origin; SpringEvent later relies on its local y
        // being 0.
        playerRigid.localPosition = v3_tmp;
        rigid = playerRigid.GetComponent<Rigidbody>();
        player = playerRigid.parent;
        ThrowForwardAchor = playerBody.FindChild("ThrowForwardAchor");
        ThrowBackAchor = playerBody.FindChild("ThrowBackAchor");
        // MenuEvent sets this back to false when leaving to the menu.
        ReturnKeyCallback.setIsRunning(true);
        //初始化道具持续时间
        initPropsDuring();

        //添加相机控制
        AddMainCameControl();

        //添加自由跑控制
        CreateFreeControl();

        // Adds zero so the counter display is refreshed without the pickup sound or animation
        // (NaeCasualEvent only plays those for positive amounts).
        NaeCasualEvent(0);

        // Without mission control, the start-of-run item panel opens; CloseUseItemsPanel closes it
        // later on a spring.
        if ( null == SceneControl.Instance.m_missionControl )
            UIManager.getInstance().activePanel("StartUseItemsPanel", true, false, false, false);


        //轨道视角

        touchPos_obj = new GameObject();
        touchPos_trans = touchPos_obj.transform;
        touchPos_trans.name = "touchPos_obj";
        touchPos_trans.parent = PlayerRigid;
        touchPos_trans.localPosition = Vector3.zero;

        touchModeCameraLock_obj = new GameObject();
        
        Transform tfLockCameraPos_trans = touchModeCameraLock_obj.transform;

        tfLockCameraPos_trans.name = "lockCameraPos";
        tfLockCameraPos_trans.parent = PlayerRigid;
        Vector3 lockCameraLocalPos_v3 = new Vector3(0, 1.6f, -7.5f);
        tfLockCameraPos_trans.localPosition = lockCameraLocalPos_v3 * 0.5f;
        // Depth is 0.9 times the length of the y-z offset: 0.9 * sqrt(1.6² + 7.5²) = 0.9 *
        // sqrt(58.81) ≈ 6.90 units in front of the camera.
        touchModeCameraDeep_f = 0.9f
            * Mathf.Sqrt(lockCameraLocalPos_v3.y * lockCameraLocalPos_v3.y + lockCameraLocalPos_v3.z * lockCameraLocalPos_v3.z);



        //射线起点的父节点
        GameObject RayLineStart_obj = new GameObject();
        RayLineStart_tran = RayLineStart_obj.transform;
        RayLineStart_tran.parent = PlayerBody;
        // Ray start sits 1.2 above the body; setRayForward later changes only its z.
        RayLineStart_tran.localPosition = Vector3.up * 1.2f;
        RayLineStart_tran.name = "RayLineStartPos";

        heightControl = new HeightControl();
        // Unity gravity stays off for the whole run; ResRigidbody instead turns on heightControl's
        // own gravity.
        rigid.useGravity = false;
        ResRigidbody();
        // Resets the body colliders and sets the ray offsets from the default collider shape.
        ResCapsuleCollider();


        // The panel may not exist yet, so its setup is skipped rather than failing.
        if (MainScenePanel.Msp != null)
        {
            MainScenePanel.Msp.InitCandyShow();
            MainScenePanel.Msp.ShowNaeDb(false);
            MainScenePanel.Msp.SetHpCount(Game.GetInstance().m_nHp);
        }

        IsStartingFunnyGame_b = false;

    }


    /// <summary>
    /// 添加相机游戏控制
    /// </summary>
    /// 
    private void AddMainCameControl ()
    {
        // Adds MainCameControl to the camera tagged MainCamera only when it has none, so a
        // restarted scene does not stack two; a scene with no tagged camera leaves CameraObj null.
        GameObject CameraObj = GameObject.FindWithTag("MainCamera");
        MainCameControl cameraCS = CameraObj.GetComponent<MainCameControl>();
        if (cameraCS != null)
            return;
        else
            CameraObj.AddComponent<MainCameControl>();
    }


	/// <summary>
	/// Acts only while Game's flag says the panel was opened at the start of the run, and clears
	/// that flag so later calls do nothing.
	/// </summary>
	public void CloseUseItemsPanel()
    {
        if (Game.GetInstance().isStartUseItemsPanel_b)
        {
            Game.GetInstance().isStartUseItemsPanel_b = false;
            if (UIManager.getInstance().isPanelActive("StartUseItemsPanel"))
            {
                UIManager.getInstance().activePanel("StartUseItemsPanel", false, false, false, false);
            }
        }
    }

    /// <summary>
    /// Order matters: prePos_vec3 is taken before any movement so checkGameDeathTrigger, which runs
    /// last, sweeps the whole path the body covered this frame.
    /// </summary>
    private void Update()
    {
        if ( IsUpdate )
        {
            // Start of this frame's swept death check.
            prePos_vec3 = PlayerBody.position;

            PlayerMoveAndCalculateSomething(true);

            MoveWithRunState();
            InspectorRangeOfLocalX();
            PropsManager();
            HighWayManager();
            InsSlowMotion();
            // Runs after InsSlowMotion; each of the two may write Time.fixedDeltaTime.
            updatePhysicsfixedDeltaTime();

            heightControl.UpdateHeight();

            checkGameDeathTrigger();
        }
    }

    /// <summary>
    /// Last level written to Time.fixedDeltaTime; starts at -1 so the first call always writes.
    /// </summary>
    private int physicsfixedLevel_n = -1;
    /// <summary>
    /// Fixed physics step per speed level, indexes 0 to 5; levels 2 to 5 all give 0.016667.
    /// </summary>
    private float[] physicsfixedTime_fs = new float[] { 0.02f, 0.018f, 0.016667f, 0.016667f, 0.016667f, 0.016667f };
    /// <summary>
    /// Maps speed to a level as (speed - 9) / 2 with integer division, clamped to 0..5: speed 14
    /// gives 5 / 2 = 2, so 0.016667; speed 10 gives 0; speed 25 gives 8, clamped to 5.
    /// </summary>
    private void updatePhysicsfixedDeltaTime()
    {
        int maxLevel = 5;
        int speed = (int)Game.GetInstance().moveSpeedState.getSpeed();
        int level = speed - 9;
        level /= 2;
        if ( level < 0 )
            level = 0;
        else if ( level > maxLevel )
            level = maxLevel;

        // Writes only when the level changes, so other code that sets Time.fixedDeltaTime is not
        // overwritten every frame.
        if ( level != physicsfixedLevel_n )
        {
            physicsfixedLevel_n = level;
            float timefixedDelta = physicsfixedTime_fs[level];
            if ( timefixedDelta < .01f )
                Debug.LogError("ERROR physics fixed time == 0");
            Time.fixedDeltaTime = timefixedDelta;
        }
    }

    /// <summary>
    /// Only a fallback; Awake replaces it with the screen-based value.
    /// </summary>
    private float m_fTouchDis = 10f;

    /// <summary>
    /// Raises both ends of the death linecast 0.26 above the body's pivot.
    /// </summary>
    private Vector3 checkUp_vec3 = Vector3.up * 0.26f;
    private Vector3 prePos_vec3 = Vector3.zero;
    private bool isHit_b = false;
    private RaycastHit hitInfo_rh;
    private GameDeath call_script = null;
    /// <summary>
    /// Casts a line from last frame's position to this frame's, both raised by checkUp_vec3,
    /// against layer mask 0x8000, so an obstacle crossed between two frames is still caught; on a
    /// hit, the GameDeath component on the hit object gets OnTriggerDeath with the body.
    /// </summary>
    private void checkGameDeathTrigger()
    {
        // Once dead, no further death checks run.
        if ( Game.GetInstance().playerState == PlayerState.Death )
        {
            return;
        }

        isHit_b = Physics.Linecast(prePos_vec3 + checkUp_vec3, PlayerBody.position + checkUp_vec3, out hitInfo_rh, 0x8000);
        if ( isHit_b )
        {
            call_script = null;
            call_script = hitInfo_rh.transform.gameObject.GetComponent<GameDeath>();
            if ( call_script )
                call_script.OnTriggerDeath(PlayerBody);
        }
    }

    /// <summary>
    /// 开始Boss战
    /// </summary>
    public void OnBeginBossFright()
    {
        // Reached through Pc, so it counts on the last awakened instance.
        MainScenePanel.Msp.OnBeginBossFlashScreen(true, true);

        Pc.m_nPlayBossTimes++;
    }

    #region 慢动作方法
    /// <summary>
    /// 慢动作事件
    /// </summary>
    /// <param name="duration">慢动作持续时间</param>
    public void SlowMotionEvent(float duration, float newTimeScale)
    {
        // The timescale takes effect at once; the duration is clamped to 0..2 s, so asking for 5 s
        // gives 2 s, and InsSlowMotion then raises the timescale back step by step.
        slowMotionDur = duration;
        Time.timeScale = newTimeScale;
        slowMotionDur = Mathf.Clamp(slowMotionDur, 0f, 2f);
    }

    /// <summary>
    /// 执行慢动作
    /// </summary>
    private void InsSlowMotion()
    {
        if (Time.realtimeSinceStartup > 0)
        {
            slowMotionDur -= Time.fixedDeltaTime;
            if (slowMotionDur <= 0)
            {
                //如果已经重置了Time.timeScale，还继续执行其他代码会影响到很多其他onwer，所以加了个返回处理
                if ( 0 == Time.timeScale )
                    return;
                Time.timeScale = 1f;
            }
            else
            {
                Time.timeScale += Time.fixedDeltaTime;
                Time.fixedDeltaTime = Time.timeScale * 0.02f;
            }
        }
    }
    #endregion

    /// <summary>
    /// 初始化道具持续时间
    /// </summary>
    private void initPropsDuring()
    {
        //取得所有装备保送时间
        int xiaozhiType = ItemMannger.instance.xiaozhiItem_constId;
        // Builds a six-entry duration table indexed by item id. Config items with ids 0 to 5 give
        // the base times, and pet and character bonuses add to one id, or to all six when their
        // item_id is -2. Example: base 10 for id 2, pet bonus 3 for all, character bonus 5 for id
        // 2 gives 18.
        int wangdaoType = ItemMannger.instance.wangdaoItem_constId;
        int lianggeType = ItemMannger.instance.lianggeItem_constId;
        int laoguoType = ItemMannger.instance.laoguoItem_constId;
        int xiaotianType = ItemMannger.instance.xiaotianItem_constId;
        int jiaoshouType = ItemMannger.instance.jiaoshouItem_constId;

        // Any id outside 0 to 5 is dropped here; the ItemMannger constant ids used as indexes
        // below must also fall in 0 to 5.
        float[] all_dur = new float[6]; //取得备好用的时间

        foreach (ItemConfigItem item in ItemMannger.instance.itemList){
            int id = item.id;
            if ( id>=0 && id<6 ) all_dur [id] = item.last_time;
        }
        //在配置宠物时间阶段
        int item_pet_fly = DataManager.instance.dataAI.petList[PetManager.instance.nowID].petConfigData_Ability.item_id;
        int add_time_pet_fly = DataManager.instance.dataAI.petList[PetManager.instance.nowID].petConfigData_Ability.add_item_time;
        if (item_pet_fly >= 0 && item_pet_fly < 6)
        {
            all_dur[item_pet_fly] += add_time_pet_fly;
        }
        else if (item_pet_fly == -2)
        {
            for (int i = 0; i < 6; ++i)
            {
                all_dur[i] += add_time_pet_fly;
            }
        }

        //【客栈服务员 特权】
        int item_char_ability = CharacterManager.instance.CharacterData.characterConfigData_Ability.item_id;
        if (item_char_ability >= 0 && item_char_ability < 6)
        {
            all_dur[item_char_ability] += CharacterManager.instance.CharacterData.characterConfigData_Ability.add_item;
        }
        else if (item_char_ability == -2)
        {
            for (int i = 0; i < 6; ++i)
            {
                all_dur[i] += CharacterManager.instance.CharacterData.characterConfigData_Ability.add_item;
            }
        }

        // Each prop's duration goes to Game by its constant id, and its touch count is reset to 0
        // for the new run.
        Game.GetInstance().propsGyroFlyTime_f = all_dur[xiaozhiType];
        Game.GetInstance().propsGyroFlyTouchCount_n = 0;

        Game.GetInstance().propsSuperTime_f = all_dur[wangdaoType];
        Game.GetInstance().propsSuperTouchCount_n = 0;

        Game.GetInstance().propsAbsorbStarsTime_f = all_dur[lianggeType];
        Game.GetInstance().propsAbsorbStarsTouchCount_n = 0;

        Game.GetInstance().propsAttackTime_f = all_dur[laoguoType];
        Game.GetInstance().propsAttackTouchCount_n = 0;

        Game.GetInstance().propsDoubleStarsTime_f = all_dur[xiaotianType];
        Game.GetInstance().propsDoubleStarsTouchCount_n = 0;

        Game.GetInstance().propsResistTime_f = all_dur[jiaoshouType];
        Game.GetInstance().propsResistTouchCount_n = 0;
    }

    /// <summary>
    /// Both Run and GyroFly take the normal keyboard and swipe path, Buffer takes no input, GyroSli
    /// follows the tilt, and GyroTouchMove (the fly-up star game) makes the body follow the finger.
    /// </summary>
    private void MoveWithRunState()
    {
        switch (Game.GetInstance().runState)
        {
            case RunState.Run:
                MoveWithRunStateRun();
                break;
            case RunState.GyroFly:
                MoveWithRunStateRun();
                break;
            case RunState.Buffer:
                break;
            case RunState.GyroSli:
                MoveWithRunStateGyroSli();
                break;
            case RunState.GyroTouchMove:
                ControlInMobileTouchFollow();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 检测小游戏出现问题的时候，是否是游戏还在继续。
    /// </summary>
    private void checkFunnyGameError()
    {


    }

    /// <summary>
    /// 进入小游戏之前重置当前的道具
    /// </summary>
    private void beforeEnterSmallGameClear()
    {
        // Clears any prop, stops every tween on the root and on the rigid, and locks the speed
        // state for the mini-game; AfterExitFlyUp and AfterSlideGame undo the lock.
        Pc.RemovePropsStateImmediately();
        ClearAllItweens(Player.gameObject);
        ClearAllItweens(PlayerRigid.gameObject);
        Game.GetInstance().moveSpeedState.isFunnyGameLock_b = true; //20150814
    }

    #region *******************飞翔小游戏逻辑

    /// <summary>
    /// 整个算法的入口
    /// </summary>
    public void BeforeEnterFlyUp()
    {

        // Does nothing while dead or during another mini-game, so only one mini-game can start at
        // a time.
        if ( Game.GetInstance().playerState == PlayerState.Death ||
             Game.GetInstance().funnyGameType != FunnyGame.None)
        {
            return;
        }

        // Guards the 1.5 s lead-in; the flag stays set until AfterExitFlyUp clears it.
        if ( IsStartingFunnyGame_b ) return; //如果"正在"开启...
        IsStartingFunnyGame_b = true; //...要正在开启游戏

        MainScenePanel.Msp.OnBeginBossFlashScreen(false, false);

        PropPanel.SetPanelStage(false);


        Pc.RemovePropsStateImmediately();

        // Two units give a two-second blink (10 toggles of 0.2 s); passing true restarts any blink
        // already running.
        shineTime_n = 2;
        SetBlinkSuperManEvnetCoroutine(true);

        Game.GetInstance().moveSpeedState.isFunnyGameLock_b = true;
        checkFunnyGameError();
        StopCoroutine("TrueEnterFlyUp");
        // Started by name and stopped by name first, so a new call replaces a pending lead-in
        // instead of running two.
        StartCoroutine("TrueEnterFlyUp");
    }

    /// <summary>
    /// After the 1.5 s lead-in it checks death and mini-game state again, since either can change
    /// during the wait, and only then switches the player into the fly-up star game.
    /// </summary>
    private IEnumerator TrueEnterFlyUp()
    {

        yield return new WaitForSeconds(1.5f);
        checkFunnyGameError();

        if ( Game.GetInstance().playerState != PlayerState.Death &&
             Game.GetInstance().funnyGameType == FunnyGame.None )
        {
            SpringEventCancel();


            beforeEnterSmallGameClear();

            // GyroTouchMove makes MoveWithRunState follow the finger and makes
            // InspectorRangeOfLocalX skip its lane clamp.
            Game.GetInstance().runState = RunState.GyroTouchMove;
            Game.GetInstance().funnyGameType = FunnyGame.AbsorbStarsGame;
            MainCameControl.Mc.isLockCamera = true;
            SetRigidBody();
            // The star-game component goes on the rigid object, so its logic runs beside this
            // script.
            PlayerRigid.gameObject.AddComponent<FlyUpGetStarControl>();

            // Waits one frame before stopping the music and changing the animation.
            yield return 0;


            Music.GetInstance().Stop(Music.MusicType.Run);
            Music.GetInstance().Stop(Music.MusicType.Citie);
            Music.GetInstance().Stop(Music.MusicType.DragonRun);
            Music.GetInstance().Stop(Music.MusicType.Fly);
            PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Fly_1);

            DataManager.instance.LitGameNum();//喜洋洋贡献

            string str_effectName = "Effect_chongci";
            SceneControl.Instance.ReconsResouceLoad("prefab", str_effectName, Pc.PlayerBody,
                new Vector3(-0.1f, 1.4f, 0), 0f, false
                );

            checkFunnyGameError();
        }
    }

    /// <summary>
    /// 退出飞翔小游戏的逻辑
    /// </summary>
    public void AfterExitFlyUp()
    {
        // Undoes TrueEnterFlyUp: unlocks speed, removes the effect child by name, returns to Run
        // with no mini-game, unlocks the camera, re-centers the body and turns heightControl
        // gravity back on.
        checkFunnyGameError();
        
        Game.GetInstance().moveSpeedState.isFunnyGameLock_b = false;

        //清除特效
        Transform effect = PlayerBody.FindChild("Effect_chongci");
        if (null != effect)
            Destroy(effect.gameObject);

        Game.GetInstance().runState = RunState.Run;
        Game.GetInstance().funnyGameType = FunnyGame.None;
        MainCameControl.Mc.isLockCamera = false;
        PlayerBody.localPosition = Vector3.zero;
        ResRigidbody();

        // Three units give a three-second blink (15 toggles); no force-stop is passed here.
        shineTime_n = 3;
        SetBlinkSuperManEvnetCoroutine(false);
        // Cleared last, so a new mini-game can only start once the exit has fully run.
        IsStartingFunnyGame_b = false;
    }
    #endregion

    #region*******************滑板小游戏逻辑

    /// <summary>
    /// 整个算法的入口
    /// </summary>
    public void BeforeEnterSlideGame()
    {
        // Same guards and lead-in as BeforeEnterFlyUp, plus a camera anchor reset before the
        // delayed start.
        if ( Game.GetInstance().playerState == PlayerState.Death ||
             Game.GetInstance().funnyGameType != FunnyGame.None )
        {
            return;
        }


        if ( IsStartingFunnyGame_b ) return; //如果"正在"开启...
        IsStartingFunnyGame_b = true; //...要正在开启游戏

        MainScenePanel.Msp.OnBeginBossFlashScreen(false, false);

        Pc.RemovePropsStateImmediately();

        shineTime_n = 2;
        SetBlinkSuperManEvnetCoroutine(true);

        Game.GetInstance().moveSpeedState.isFunnyGameLock_b = true;
        MainCameControl.Mc.ResetCamAnchor(0f, 0f, 0.5f);
        checkFunnyGameError();
        //小游戏过场的时候
        StopCoroutine("TrueEnterSlideGame");
        StartCoroutine("TrueEnterSlideGame");
    }

    /// <summary>
    /// Switches to the slide game after 1.5 s if the player is still alive and no other mini-game
    /// took over.
    /// </summary>
    private IEnumerator TrueEnterSlideGame()
    {
        checkFunnyGameError();
        yield return new WaitForSeconds(1.5f); //20150721 暂时改为1.5s之后开始游戏

        if ( Game.GetInstance().playerState != PlayerState.Death &&
             Game.GetInstance().funnyGameType == FunnyGame.None )
        {
            // Seeds the previous side as Middle so the first left or right in ModifyBodyInFly
            // counts as a change and plays its turn animation.
            preSidesState = SidesState.Middle;
            SpringEventCancel();

            beforeEnterSmallGameClear();
            IsJumpLock_b = false;

            SetRigidBody();
            PlayerRigid.gameObject.AddComponent<SlideGameControl>();


            // GyroFly keeps the normal swipe input path in MoveWithRunState.
            Game.GetInstance().runState = RunState.GyroFly;
            MainCameControl.Mc.UniFollowEvent(-0.4f, -2f);
            Game.GetInstance().funnyGameType = FunnyGame.SlideGame;

            //加特效开始
            string str_effectName = "Effects-suduxian";
			SceneControl.Instance.ReconsResouceLoad("prefab", str_effectName, Pc.PlayerBody,
                new Vector3(-0.1f,1.4f,0), 0f, false
                );

            yield return 0;

            Music.GetInstance().Stop(Music.MusicType.Run);
            Music.GetInstance().Stop(Music.MusicType.Citie);
            Music.GetInstance().Stop(Music.MusicType.DragonRun);
            Music.GetInstance().Stop(Music.MusicType.Fly);
            // Grows the rigid by slideGameScale_f; AfterSlideGame sets the scale straight back to
            // 1 rather than dividing.
            PlayerRigid.localScale *= slideGameScale_f;

            
            DataManager.instance.HighwayNum();//滑板贡献

            MainCameControl.Mc.IsLazyFollow_b = true;

            // Four checks 0.5 s apart, about 2 s, keep a slide animation playing while the game
            // starts; the checks are skipped once the player is dead.
            for (int i = 0; i < 4; i++)
            {
                if ( Game.GetInstance().playerState != PlayerState.Death )
                {
                    CheckIsPlaySlideAnim();
                    yield return new WaitForSeconds(0.5f);
                }
            }
            checkFunnyGameError();
        }
    }

    /// <summary>
    /// Starts Slide only when none of the three slide animations is playing, so a turn animation in
    /// progress is not cut off.
    /// </summary>
    private void CheckIsPlaySlideAnim()
    {
        if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Slide) ||
             PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Slide_2) ||
             PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Slide_3) )
        {
            return;

        }
        PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Slide);

    }

    /// <summary>
    /// A left turn plays Slide_2 and a right turn plays Slide_3, each followed by Slide; a turn is
    /// skipped while the same direction's animation is still playing.
    /// </summary>
    private void PlaySlideAnim(bool isLeft_b = true)
    {
        if ( IsLockSlideAmin_b )
        {
            return;
        }
        if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Slide_2) && isLeft_b)
        {
            return; //如果还在转弯中，后面的墙   都不会再进行转弯动作
        }
        if ( !isLeft_b && PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Slide_3) )
        {
            return;
        }


        AnimManagerBase.EnAnimState preState = AnimManagerBase.EnAnimState.Slide_3;
        if ( isLeft_b )
        {
            preState = AnimManagerBase.EnAnimState.Slide_2;
        }
        PlayerAnimManager.Am.CrossFadeQueue(preState, AnimManagerBase.EnAnimState.Slide, 1f);

    }

    /// <summary>
    /// 退出滑板小游戏
    /// </summary>
    public void AfterSlideGame()
    {
        // Stops tweens on body and rigid before resetting them, so no tween pulls them back
        // afterwards.
        checkFunnyGameError();
        ClearAllItweens(PlayerBody.gameObject);

        ClearAllItweens(PlayerRigid.gameObject);

        //清除特效
        Transform effect = PlayerBody.FindChild("Effects-suduxian");
        if ( null != effect )
            Destroy(effect.gameObject);


        // Sets the scale straight back to 1, undoing the multiplication done on entry.
        PlayerRigid.localScale = new Vector3(1, 1, 1);
        IsJumpLock_b = false;
        Game.GetInstance().moveSpeedState.isFunnyGameLock_b = false; //20150814


        PlayerBody.localPosition = Vector3.zero;
        PlayerBody.localEulerAngles = Vector3.zero;
        ResRigidbody();
        PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Run);

        Game.GetInstance().runState = RunState.Run;
        Game.GetInstance().funnyGameType = FunnyGame.None;


        MainCameControl.Mc.ResetCamAnchor(0f, 0f, 0.5f);
        MainCameControl.Mc.IsLazyFollow_b = false;

        SetBlinkSuperManEvnetCoroutine(false);
        IsStartingFunnyGame_b = false;
    }
    #endregion

    /// <summary>
    /// 奔跑模式
    /// </summary>
    private void MoveWithRunStateRun()
    {
        // Input is read only while alive and not crossing a spring.
        switch (Game.GetInstance().playerState)
        {
            case PlayerState.Alive:
                if ( PlayerControl.CurveState.CrossSpring == curveState ) break; //The follow is prohibited if springing --20150209 -- is crossing spring

                // Both readers are called into separate variables so a key press cannot skip the
                // touch update through short-circuit evaluation.
                bool bKeyDown = ControlInStandaloneNormal();
                bool bTouchUp = ControlInMobileTouch();

                if (bTouchUp || bKeyDown)
                {
                    // Any recognized input resets the timer on m_freeControl.
                    if ( m_freeControl )
                        m_freeControl.SetBeginTime();
                }
                break;
            case PlayerState.Death:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 检查跑窗范围 x轴
    /// </summary>
    private void InspectorRangeOfLocalX()
    {
        
        // In finger-follow mode the body moves freely, so no lane clamp applies.
        if ( Game.GetInstance().runState == RunState.GyroTouchMove )
        {
            return;
        }
        localX = playerBody.localPosition.x;

        // Two-way roads allow -1 to 1; a body past either edge is tweened back to it.
        if (isOneWay == false)
        {
            if (localX > 1)
            {
                MovePlayerBody(1);

                sidesState = SidesState.Left;
            }
            else if (localX < -1)
            {
                MovePlayerBody(-1);

                sidesState = SidesState.Right;
            }
        }
        else if (localX < 0 )
        {
            if (localX < -1 || localX > -.5)
            {
                MovePlayerBody(-1);

                sidesState = SidesState.Right;
            }
            
        }
        else if (localX > 1 || localX < .5)
        {
            MovePlayerBody(1);
            sidesState = SidesState.Left;
        }

    }

    #region 奔跑状态操作
    /// <summary>
    /// 独立平台--操作（键盘）
    /// </summary>
    private bool ControlInStandaloneNormal()
    {
        // Reads A and D for sideways moves and W and S for jump and roll, each pair only when
        // HandState allows that axis; returns true if any of the four fired this frame.
        bool bHave = false;

        if (BossControl.IsPlayerCanContorl() && Game.GetInstance().FnishStartRoad )
        {
            if ( Game.GetInstance().HandState == HandState.Horizontal ||
                 Game.GetInstance().HandState == HandState.All )
            {
                if ( Input.GetKeyDown(KeyCode.A) )
                {
                    bHave = true;
                    MoveHorizonalActionEvent();
                }
                else if ( Input.GetKeyDown(KeyCode.D) )
                {
                    bHave = true;
                    MoveHorizonalActionEvent(false);
                }
            }

            
            if ( Game.GetInstance().HandState == HandState.Vertical ||
                 Game.GetInstance().HandState == HandState.All )
            {
                if ( Input.GetKeyDown(KeyCode.W) )
                {
                    bHave = true;
                    MoveUpActionEvent();
                }
                else if ( Input.GetKeyDown(KeyCode.S) )
                {
                    bHave = true;
                    MoveDownActionEvent();
                }
            }
        }
        return bHave;
    }

    /// <summary>
    /// Screen point where the tracked touch began; ControlInMobileTouch measures swipe length from
    /// it.
    /// </summary>
    private Vector2 m_v2TouchBegin { get; set; }

    /// <summary>
    /// 移动设备上--操作
    /// 判断滑动的距离有没有达到识别为左右滑动
    /// </summary>
    private bool ControlInMobileTouch()
    {
        // Only touch 0 is read. A swipe fires during Moved once it is at least m_fTouchDis from
        // where it began, and its larger axis picks the action; from (100,200) to (150,210) the
        // length is about 51, so with a 33.75 threshold it fires, and since |50| > |10| it is a
        // right move.
        bool bHave = false;
        if (Input.touchCount > 0)
        {
            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    isTouch = true;
                    m_v2TouchBegin =  Input.GetTouch ( 0 ).position;
                    break;
                case TouchPhase.Moved:
                    if ( Game.GetInstance().HandState == HandState.None )
                    {
                        return bHave;
                    }
                    // isTouch is set on Began and cleared by every action method, so one swipe
                    // fires at most one action.
                    if ( isTouch && BossControl.IsPlayerCanContorl() && Game.GetInstance().FnishStartRoad)
                    {
                        Vector2 m_v2TouchEnd = Input.GetTouch(0).position;

                        float fTouchDis = Mathf.Abs(Vector2.Distance(m_v2TouchBegin, m_v2TouchEnd));

                        if ( fTouchDis >= m_fTouchDis )
                        {
                            Vector2 v2TouchDir = Vector2.zero;
                            v2TouchDir.x = m_v2TouchEnd.x - m_v2TouchBegin.x;
                            v2TouchDir.y = m_v2TouchEnd.y - m_v2TouchBegin.y;

                            if ( Mathf.Abs(v2TouchDir.x) > Mathf.Abs(v2TouchDir.y) )
                            {
                                // A horizontal swipe while only vertical moves are allowed returns
                                // false and leaves isTouch set, so the same swipe can still turn
                                // vertical and fire.
                                if ( Game.GetInstance().HandState == HandState.Vertical ) //非横向操作中
                                    return false;
                                if ( v2TouchDir.x > 0 )
                                    MoveHorizonalActionEvent(false);
                                else
                                    MoveHorizonalActionEvent(true);
                                bHave = true;
                            }
                            else
                            {
                                if ( Game.GetInstance().HandState == HandState.Horizontal ) //非纵向操作中
                                    return false;
                                if ( v2TouchDir.y > 0 )
                                    MoveUpActionEvent();
                                else
                                    MoveDownActionEvent();
                                bHave = true;
                            }
                        }
                    }
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                    isTouch = false;
                    break;
                case TouchPhase.Canceled:
                    break;
                default:
                    break;
            }

        }
        return bHave;
    }
    
    /// <summary>
    /// Skipped while the game is paused or nearly frozen (timescale below 0.1), so the body does
    /// not jump to the finger during tips.
    /// </summary>
    private void ControlInMobileTouchFollow()
    {
        if ( Time.timeScale < .1f )
        {
            return;
        }


        if ( Input.touchCount < 1 ) return;

        Vector2 v2 = Input.GetTouch(0).position;

        Vector3 fingerPos = new Vector3();
        fingerPos.x = v2.x;
        fingerPos.y = v2.y;
        fingerPos.z = touchModeCameraDeep_f;
        
        // Converts the finger position at touchModeCameraDeep_f depth to a world point and moves
        // touchPos_trans there; closeToTouchPoint then reads it in PlayerRigid's local space.
        touchPos_trans.position = MainCameControl.Mc.camera.ScreenToWorldPoint(fingerPos);

        closeToTouchPoint();
    }

    /// <summary>
    /// 前进后退。
    /// </summary>
    private void closeToTouchPoint()
    {
        // The target is 55% of the touch point's local x and y, with z held at 0. With a target of
        // 1.1 (touch x 2), a body at 0.5 and a 0.02 s frame, the gap of 0.6 exceeds 3 * 0.02, so
        // Fly_3 plays. The body is then placed on the target directly, not tweened.
        Vector3 destLocalPos_v3 = touchPos_trans.localPosition;
        destLocalPos_v3.x *= 0.55f;
        destLocalPos_v3.y *= 0.55f;

        destLocalPos_v3.z = 0;

        if ( Mathf.Abs(destLocalPos_v3.x - PlayerBody.localPosition.x) > 3f * Time.deltaTime )
        {
            if ( destLocalPos_v3.x < PlayerBody.localPosition.x )
            {
                if ( !PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Fly_2) )
                {
                    PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Fly_2);
                }
            }
            else
            {
                if ( !PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Fly_3) )
                {
                    PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Fly_3);
                }
            }
        }
        else
        {
            // Within the threshold, Fly_1 starts only if none of the fly animations is playing, so
            // a side animation runs to its end.
            if ( !PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Fly_1) &&
                 !PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Fly_2) &&
                 !PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Fly_3) )
            {
                PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Fly_1);
            }
        }

        PlayerBody.localPosition = destLocalPos_v3;
    }

#endregion
    /// <summary>
    /// Reads the tilt and then applies it through ModifyBodyInFly.
    /// </summary>
    private void MoveWithRunStateGyroFly()
    {
        AccessAcceleration();
        ModifyBodyInFly();
    }

    /// <summary>
    /// Works over two frames: from None, a tilt past ±0.4 picks Left, Right or Middle (a negative
    /// tilt means Left), and the next call tweens to that side, banks ±20 degrees or levels out,
    /// records the side in preSidesState and goes back to None.
    /// </summary>
    private void ModifyBodyInFly()
    {
        //飞翔中
        switch (sidesState)
        {
            case SidesState.None:
                if (0.4f < -gameAcceleration)
                {
                    sidesState = SidesState.Left;
                }
                else if (0.4 < gameAcceleration)
                {
                    sidesState = SidesState.Right;
                }
                else
                {
                    sidesState = SidesState.Middle;
                }
                break;
            case SidesState.Left:
                if ( Game.GetInstance().funnyGameType == FunnyGame.SlideGame )
                {
                    // In the slide game the side target is slideX_f / slideGameScale_f at the
                    // raised side height, and the turn animation plays only when the side differs
                    // from the last one.
                    m_playerItween.MoveXYItween(-1f * slideX_f / slideGameScale_f,
                        slideY_f - downSlideY_f, moveSpeedScale_f);
                    if ( sidesState != preSidesState )
                        PlaySlideAnim(true);
                }
                else
                {
                    m_playerItween.MoveXItween(-1f);
                }

                iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", -20, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
                
                preSidesState = sidesState;
                sidesState = SidesState.None;
                break;
            case SidesState.Right:
                if ( Game.GetInstance().funnyGameType == FunnyGame.SlideGame )
                {
                    m_playerItween.MoveXYItween(slideX_f / slideGameScale_f, 
                        slideY_f - downSlideY_f, moveSpeedScale_f);
                    if ( sidesState != preSidesState )
                        PlaySlideAnim(false);
                }
                else
                {
                    m_playerItween.MoveXItween(1f);
                }

                iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", 20, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
                preSidesState = sidesState;
                sidesState = SidesState.None;
                break;
            case SidesState.Middle:
                // Middle re-centers only when the body is more than 0.1 from center, so a centered
                // body gets no new tweens.
                if (Mathf.Abs(playerBody.localPosition.x) > 0.1f)
                {
                    if ( Game.GetInstance().funnyGameType == FunnyGame.SlideGame )
                    {

                        m_playerItween.MoveXYItween(0, -downSlideY_f, moveSpeedScale_f);
                        if ( sidesState != preSidesState )
                        {
                            // Coming back from the right plays the left-turn animation, and from
                            // anywhere else the right-turn one.
                            if ( preSidesState == SidesState.Right )
                                PlaySlideAnim(true);
                            else PlaySlideAnim(false);
                        }
                    }
                    else
                    {
                        m_playerItween.MoveXItween(0);
                    }
                    iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
                }

                preSidesState = sidesState;
                sidesState = SidesState.None;
                break;
            default:
                break;
        }
    }

    //阻止其他的方向修改主角的姿态
    private IEnumerator ModifyBodyInFlyEnd(int length = 5)
    {
        // Clears any pending side first, then every 0.5 s, up to length times (2.5 s by default),
        // tweens the bank back to 0 until the local z angle is exactly 0.
        sidesState = SidesState.None; //防止出现多余的左右操作修改姿态

        for (int i = 0; i < length; i++)
        {
            yield return new WaitForSeconds(0.5f);

            if ( playerBody.localEulerAngles.z != 0 )
            {
                iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
            }
            else
            {
                break;
            }

        }
    }

    /// <summary>
    /// Body x follows the tilt through a 2 s MoveUpdate, and the roll is twice the tilt in degrees;
    /// a tilt of 0.5 gives target x 0.5 and 1 degree of roll.
    /// </summary>
    private void MoveWithRunStateGyroSli()
    {
        AccessAcceleration();
        iTween.MoveUpdate(PlayerBody.gameObject, iTween.Hash("x", gameAcceleration, "time", 2f, "islocal", true));
        playerBody.localEulerAngles = Vector3.forward * gameAcceleration * 2f;
    }

    /// <summary>
    /// 是否返回不接受跳跃的请求
    /// </summary>
    public bool IsJumpLock_b { get; set; }
    /// <summary>
    /// 获取加速度
    /// </summary>
    private void AccessAcceleration()
    {
        // Tilt is scaled by 1.5 and clamped to ±1: 0.8 becomes 1.2, then 1. It is zeroed while
        // IsJumpLock_b is set.
        gameAcceleration = (Input.acceleration.x * 1.5f);

        gameAcceleration = gameAcceleration > 1 ? 1 : gameAcceleration;
        gameAcceleration = gameAcceleration < -1 ? -1 : gameAcceleration;

        if ( IsJumpLock_b ) { gameAcceleration = 0; }
    }

    //移动玩家player
    private void MovePlayerBody(float x)
    {
        // Records the target lane and starts the PlayerITween move to it.
        RelativeAxis = x;
        m_playerItween.MoveXItween(RelativeAxis);
    }
  
    /// <summary>
    /// 恢复移动
    /// </summary>
    /// <param name="pos">只用于判断是不是超人无敌状态</param>
    public void ResMoveEvent(Vector3 pos)
    {
        // Only acts in Run. Sends a body on an edge lane (|x| ≥ 1) to the center, and otherwise
        // back to the lane saved in lastRelativeAxis.
        if (Game.GetInstance().runState != RunState.Run)
        {
            return;
        }

        //魔幻杀手无敌状态时，判断层级
        if (Game.GetInstance().propsState == PropsState.BlinkSuperMan)
        {
            // While blinking, distance is measured on the axis across the run direction: x when
            // moving along z, z when moving along x.
            float block_axis = 0;
            switch (Game.GetInstance().moveAxis)
            {
                case MoveAxis.Forword:
                case MoveAxis.Back:
                    block_axis = playerBody.position.x - pos.x;
                    break;
                case MoveAxis.Left:
                case MoveAxis.Right:
                    block_axis = playerBody.position.z - pos.z;
                    break;
                default:
                    break;
            }

            block_axis = block_axis > 0 ? block_axis : -block_axis;
            // While blinking, nothing happens when pos is within 0.3 of the body on that axis.
            if (block_axis < 0.3f)
            {
                return;
            }
        }
        
        //如果主角当前位置
        if (playerBody.localPosition.x >= 1 || playerBody.localPosition.x <= -1)
        {
            MovePlayerBody(0);
        }
        else
        {
            MovePlayerBody(lastRelativeAxis);
        }

    }

    /// <summary>
    /// Saves the current lane, applies the guide rule, flips direction when the camera faces front,
    /// moves the lane by one, and starts a tween that calls MoveHorizontalEnd to clear sidesState.
    /// Example: lane 0, a left swipe, camera not front gives lane -1, sidesState Left and the
    /// MoveLeft animation.
    /// </summary>
    public void MoveHorizonalActionEvent(bool left = true )
    {
        lastRelativeAxis = RelativeAxis;
        bool left_changeValue = left;

        // During a guide step, only the direction the guide asks for goes through; every other
        // move is ignored.
        if ( Game.GetInstance().guideDirection != EnGuideDirection.None &&
              ((left_changeValue == true && Game.GetInstance().guideDirection != EnGuideDirection.GuideLeft) || 
                (left_changeValue == false && Game.GetInstance().guideDirection != EnGuideDirection.GuideRight)))
        {
            return;
        }

        // Camera facing the front reverses the screen direction, so left and right swap.
        if (MainCameControl.Mc.GetIsFront())
        {
            left_changeValue = !left_changeValue;
        }

        if (left_changeValue)
        {
            RelativeAxis--;
            this.sidesState = SidesState.Left;
        }
        else
        {
            RelativeAxis++;
            this.sidesState = SidesState.Right;
        }

        Sound.getInstance().Play("voice_jump");
        AnimManagerBase.EnAnimState preState = AnimManagerBase.EnAnimState.MoveRight;

        if ( left_changeValue ) preState = AnimManagerBase.EnAnimState.MoveLeft;

        // A mount under AbsorbStars gets the same side animation as the player.
        if ( Game.GetInstance().propsState == PropsState.AbsorbStars && propsMountObj )
        {
            PropsMountAbsorbs scriptPropsMountAbsorbs;
            scriptPropsMountAbsorbs =
                propsMountObj.GetComponent<PropsMountAbsorbs>();
            if ( scriptPropsMountAbsorbs )
            {
                scriptPropsMountAbsorbs.ChangeAnimation(preState);
            }
        }

        PlayerAnimManager.Am.StopAndCrossFade(preState);

        // Queues Run after the side move so running resumes when it ends.
        PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.None, AnimManagerBase.EnAnimState.Run, 1f);

        m_playerItween.MoveXItween(RelativeAxis, "MoveHorizontalEnd");

        // In GyroFly the body also banks: 0 degrees in the center lane and ±10 on the sides.
        if (Game.GetInstance().runState == RunState.GyroFly)
        {
            if (RelativeAxis == 0f)
            {
                iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            }
            else if (RelativeAxis == 1f)
            {
                iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", 10f, "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            }
            else if (RelativeAxis == -1f)
            {
                iTween.RotateTo(PlayerBody.gameObject, iTween.Hash("z", -10f, "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            }
        }

        isTouch = false;
    }

    /// <summary>
    /// Called by name through the callback string given to MoveXItween, so renaming it breaks that
    /// link.
    /// </summary>
    private void MoveHorizontalEnd()
    {
        this.sidesState = SidesState.None;
    }

    /// <summary>
    /// 按比率移动斜坡
    /// </summary>
    /// <param name="pecent">移动的比率</param>
    public void MoveSlopeActionEvent(float pecent)
    {
        float speed = Game.GetInstance().moveSpeedState.getSpeed();
        speed *= Mathf.Tan(0.5235987901878357f);
    }

    /// <summary>
    /// 上的处理方法
    /// </summary>
    public void MoveUpActionEvent()
    {
        // Jumps only from Ground, so there is no double jump; ColState becomes OverHead at once.
        if ( Game.GetInstance().guideDirection != EnGuideDirection.None && Game.GetInstance().guideDirection != EnGuideDirection.GuideUp )
        {
            return;
        }

        if ( Game.GetInstance().ColState == SpecialColState.Ground )
        {
            Sound.getInstance().Play("voice_jump");
            Music.GetInstance().Stop(Music.MusicType.Run);


            Game.GetInstance().ColState = SpecialColState.OverHead;
			AnimManagerBase.EnAnimState animatorState = AnimManagerBase.EnAnimState.Jump;
			if(Game.GetInstance().propsState==PropsState.None) {

				// Random.Range on ints gives 0 to 99, and odd values, half of them, pick Jump_2,
				// but only when no prop is active.
				int randomJumpAst= UnityEngine.Random.Range (0, 100);
				if (randomJumpAst %2 == 1) {

					animatorState = AnimManagerBase.EnAnimState.Jump_2;

				}

			}
            PlayerAnimManager.Am.StopAndCrossFade(animatorState);
            if ( Game.GetInstance().propsState == PropsState.AbsorbStars && propsMountObj )
            {
                PropsMountAbsorbs scriptPropsMountAbsorbs;
                scriptPropsMountAbsorbs =
                    propsMountObj.GetComponent<PropsMountAbsorbs>();
                if ( scriptPropsMountAbsorbs )
                {
                    scriptPropsMountAbsorbs.ChangeAnimation(AnimManagerBase.EnAnimState.Jump);
                    scriptPropsMountAbsorbs.addFinishAnimation(AnimManagerBase.EnAnimState.Stand);
                }

            }


            float runSpeed = Game.GetInstance().moveSpeedState.getSpeed();
            float gravity_f = heightControl.Gravity;
            // The physics manager works out the launch speed from the run speed and may change
            // gravity through the ref; the jump is applied first and the returned gravity stored
            // after.
            float upSpeed = PhisicsManager.GetInstance().GetUpSpeed(runSpeed, ref gravity_f);
            heightControl.Jump(upSpeed);
            heightControl.Gravity = gravity_f;
            isTouch = false;
        }

    }

    /// <summary>
    /// 下的处理方法
    /// </summary>
    public void MoveDownActionEvent()
    {
        // On the ground it plays a roll and then Run; in the air it leaves any spring and drives
        // the body down, and OverHead becomes Fall.
        if (Game.GetInstance().guideDirection != EnGuideDirection.None && Game.GetInstance().guideDirection != EnGuideDirection.GuideDown)
        {
            return;
        }

        switch (Game.GetInstance().ColState)
        {
            case SpecialColState.Ground:
                Sound.getInstance().Play("voice_jump");
                AnimManagerBase.EnAnimState preState = AnimManagerBase.EnAnimState.Roll_1;

                PlayerAnimManager.Am.CrossFadeQueue(  0.15f, preState, AnimManagerBase.EnAnimState.Run, 1f);

                if (Game.GetInstance().propsState == PropsState.AbsorbStars)
                {

                    if ( propsMountObj )
                    {
                        PlayerAnimManager.Am.CrossFadeQueue(0.15f,AnimManagerBase.EnAnimState.Roll_1, AnimManagerBase.EnAnimState.Run, 1f);
                    }
                    if ( Game.GetInstance().propsState == PropsState.AbsorbStars && propsMountObj )
                    {
                        PropsMountAbsorbs scriptPropsMountAbsorbs;
                        scriptPropsMountAbsorbs =
                            propsMountObj.GetComponent<PropsMountAbsorbs>();
                        if ( scriptPropsMountAbsorbs )
                        {
                            scriptPropsMountAbsorbs.ChangeAnimation(AnimManagerBase.EnAnimState.Roll_1);
                            scriptPropsMountAbsorbs.addFinishAnimation(AnimManagerBase.EnAnimState.Stand);
                        }

                    }
                }
         
                break;
            case SpecialColState.OverHead:
                Game.GetInstance().ColState = SpecialColState.Fall;
                SpringEventCancel();
                // Downward speed comes from current gravity and is negated before heightControl
                // gets it.
                heightControl.setUpSpeed( PhisicsManager.GetInstance().GetDownSpeed(heightControl.Gravity) * -1f);
                break;
            case SpecialColState.Fall:
                SpringEventCancel();
                heightControl.setUpSpeed( PhisicsManager.GetInstance().GetDownSpeed(heightControl.Gravity) * -1f);
                break;
            default:
                break;
        }
        isTouch = false;
    }

    #region 【魔幻杀手和超人状态下 逃离不了的方法】
    /// <summary>
    /// 玩家站在地面事件
    /// </summary>
    public void OnTriggerGroundEvent()
    {
        // Any spring is cancelled on landing, except a crossing spring, which runs to its end.
        if (curveState != PlayerControl.CurveState.CrossSpring)
        {
            SpringEventCancel();

        }

        if (Game.GetInstance().playerState == PlayerState.Death)
        {
            return;
        }

        // None and Fall both become Ground; on Ground or OverHead a roll in progress finishes into
        // Stand, and otherwise Run is started unless Run, Run_4 or Block_10 is already playing.
        switch (Game.GetInstance().ColState)
        {
            case SpecialColState.None:
                Game.GetInstance().ColState = SpecialColState.Ground;
                break;
            case SpecialColState.Ground:
            case SpecialColState.OverHead:
                if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Roll_1) )
                {
                    PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.None,
                        AnimManagerBase.EnAnimState.Stand, 1.5f);
                }
                else
                {
                    if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Run) )
                    {
                        // Already running means nothing else to do apart from marking Ground; the
                        // run music is not restarted.
                        Game.GetInstance().ColState = SpecialColState.Ground;
                        return;
                    }
                    // Run_4 is left running, and ColState is not changed on this path.
                    if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Run_4) )
                        return;
                    if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Block_10) )
                    {
                        //跳跃转跑步的过程中，玩家仿佛死了一样，跑起来好滑稽
                        Game.GetInstance().ColState = SpecialColState.Ground;
                        return;

                    }
                    PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Run);

                }
                
                Game.GetInstance().ColState = SpecialColState.Ground;
                // The run music starts on landing but is stopped again while AbsorbStars or
                // SurperMan is active.
                Music.GetInstance().Play(Music.MusicType.Run,false,1f,false);
                if ( Game.GetInstance().propsState == PropsState.AbsorbStars ||
                     Game.GetInstance().propsState == PropsState.SurperMan )
                {
                    Music.GetInstance().Stop(Music.MusicType.Run);
                }
                break;
            case SpecialColState.Fall:
                PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.Roll_1, AnimManagerBase.EnAnimState.Run, 1f);
                Game.GetInstance().ColState = SpecialColState.Ground;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 玩家第一次站在地面事件
    /// </summary>
    public void OnTriggerFristGroundEvent()
    {
        // Ignored while dead; Ground or OverHead turns the root 180 degrees about y and plays
        // Stand.
        if (Game.GetInstance().playerState != PlayerState.Death)
        {
            switch (Game.GetInstance().ColState)
            {
                case SpecialColState.None:
                    Game.GetInstance().ColState = SpecialColState.Ground;
                    break;
                case SpecialColState.Ground:
                case SpecialColState.OverHead:
                    player.Rotate(0, 180f, 0);

                    PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Stand);
                    Game.GetInstance().ColState = SpecialColState.Ground;

                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 经过我们的（检擦碰撞物体碰撞器是不是游戏死亡物体
    /// </summary>
    /// <returns></returns>
    public bool PassUsBy ()
    {
        return false;
    }

    /// <summary>
    /// 正在判断主角死亡方法（只有在没有超人和魔幻杀手的情况下）
    /// </summary>
    private bool ReallyPlayerDeath(GameObject block_obj = null, AnimManagerBase.EnAnimState en_dieNum = AnimManagerBase.EnAnimState.None)
    {
        // Returns true when the player is or was already dead, and false when a hit only costs one
        // HP: at 2 HP a hit leaves 1, plays Run_7 and starts a blink; at 1 HP the hit leaves 0 and
        // the full death follows.
        bool r_btrue = true;


        if (Game.GetInstance().playerState == PlayerState.Death)
        {
            return r_btrue;
        }

        Game.GetInstance().m_nHp--;
        MainScenePanel.Msp.SetHpCount(Game.GetInstance().m_nHp);
        if (Game.GetInstance().m_nHp > 0)
        {
            PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.Run_7, AnimManagerBase.EnAnimState.Run, 1f);
            SetBlinkSuperManEvnetCoroutine();
            return false;
        }

        SceneControl.Instance.OnCarPause(false);
        isDeadOnCrossBlock_b = false;

        // A block whose name contains "chalu" marks the death so the revive moves the body to lane
        // -1.
        if (block_obj != null && block_obj.name.Contains ("chalu"))
        {
            isDeadOnCrossBlock_b = true;
        }

        // Death is set before the mount is dropped below, so SetPropsMountObj throws the mount
        // instead of keeping it.
        Game.GetInstance().playerState = PlayerState.Death;
        Game.GetInstance().moveSpeedState.resetAllBoolState();
        Game.GetInstance().moveSpeedState.isOver_b = true;
        Game.GetInstance().moveSpeedState.updateDeathCutDistance(Game.GetInstance().MoveDistance);
        Game.GetInstance().PropsDuration = 0;
        Game.GetInstance().propsState = PropsState.None;


        
        // Saved so the revive can put the player back at this height.
        deadHeight_f = PlayerBody.position.y;

        MainScenePanel.Msp.ClearAllParticlaeEffect();

        UIManager.getInstance().activePanel("MainScenePanel", false, false, false, false);
        SetRigidBody();

        DeathCameraAnchor(en_dieNum,block_obj);

        Music.GetInstance().Pause(Music.MusicType.Run);
        SetPropsMountObj(null, false, false);

        MainCameControl.Mc.ResetCamAnchor(0f, 0f, 0.5f);
        //如果死在怪物战里面的话，清理子弹
        if ( m_bIsPlayingBoss )
        {
            BossObstacleManager.GetIntance().RemoveAllObstacle();
        }

        if ( GuidePanel.m_bHaveInstance )
        {
            GuidePanel.GetInstance().stopTips();
        }
        
        return r_btrue;
    }

    /// <summary>
    /// 结束小游戏的前方丈时候触发的逻辑
    /// </summary>
    public void OnEndGameDo(bool b_needResetCamera = true)
    {
        // Same run teardown as a death (speed state, props, UI, physics, music, mount) without
        // touching HP, playerState or any death animation; the camera reset can be skipped.
        SceneControl.Instance.OnCarPause(false);
        Game.GetInstance().moveSpeedState.resetAllBoolState();
        Game.GetInstance().moveSpeedState.isOver_b = true;
        Game.GetInstance().moveSpeedState.updateDeathCutDistance(Game.GetInstance().MoveDistance);
        Game.GetInstance().PropsDuration = 0;
        Game.GetInstance().propsState = PropsState.None;

        MainScenePanel.Msp.ClearAllParticlaeEffect();

        UIManager.getInstance().activePanel("MainScenePanel", false, false, false, false);

        SetRigidBody();
        Music.GetInstance().Pause(Music.MusicType.Run);
        SetPropsMountObj(null, false, false);
        if ( b_needResetCamera )
            MainCameControl.Mc.ResetCamAnchor(0f, 0f, 0.5f);
    }

    /// <summary>
    /// 死亡时相机锚对象移动
    /// </summary>
    private void DeathCameraAnchor(AnimManagerBase.EnAnimState en_dieNum = AnimManagerBase.EnAnimState.None, GameObject block_obj = null)
    {
        // Picks and plays a death animation, moves the body or root to suit it, plays the crash
        // sound, and shows the death panel after 3 s.
        string dieSoundStr = "voice_die_crash";
        float playSpeed_f = 1f;


        // 跌落动作特殊处理（从轮胎飞出跌倒重生，围墙拐角撞死不播放动作）
        bool isMoveElement_b = false;
        // A block whose parent has RelMoveRotate counts as a moving element, which rules out the
        // random death choice.
        if (block_obj != null)
        {
            if ( block_obj.transform.parent )
            {
                RelMoveRotate relMove = block_obj.transform.parent.gameObject.GetComponent<RelMoveRotate>();
                if ( relMove )
                    isMoveElement_b = true;
            }
        }
        PlayTouyunEffect();


        // An animation passed in by the caller is played as given.
        if (en_dieNum != AnimManagerBase.EnAnimState.None)
        {
            PlayerAnimManager.Am.Play(en_dieNum, 0);
        }
        else
        {
            AnimManagerBase.EnAnimState anim_die_num = AnimManagerBase.EnAnimState.Die_1;
            if (Game.GetInstance().propsState == PropsState.None 
                    && isMoveElement_b == false && 
                    Game.GetInstance().ColState != SpecialColState.OverHead && 
                    Game.GetInstance().ColState != SpecialColState.Fall )
            {
                // A random death needs no prop, a still block, a grounded state, a rigid below 0.2
                // and no jump playing. Range 0 to 99 mod 6 gives 0 to 5; 0 keeps Die_1 and 1 to 5
                // pick Die_2, 5, 6, 7 or 8.
                if ( PlayerRigid.position.y < 0.2f && 
                    PlayerAnimManager.Am.IsPlaying (AnimManagerBase.EnAnimState.Jump) == false &&
                    PlayerAnimManager.Am.IsPlaying (AnimManagerBase.EnAnimState.Jump_2) == false)
                {
                    int randAnimNum = UnityEngine.Random.Range(0, 100);
                    randAnimNum %= 6;
                    if (randAnimNum == 1)
                    {
                        anim_die_num = AnimManagerBase.EnAnimState.Die_2;
                    }
                    else if (randAnimNum == 2)
                    {
                        anim_die_num = AnimManagerBase.EnAnimState.Die_5;
                    }
                    else if (randAnimNum == 3)
                    {
                        anim_die_num = AnimManagerBase.EnAnimState.Die_6;
                    }
                    else if (randAnimNum == 4)
                    {
                        anim_die_num = AnimManagerBase.EnAnimState.Die_7;
                    }
                    else if (randAnimNum == 5)
                    {
                        anim_die_num = AnimManagerBase.EnAnimState.Die_8;
                    }
                    
                }
            }
            PlayerAnimManager.Am.Play(anim_die_num, 1f / playSpeed_f);
            if (anim_die_num == AnimManagerBase.EnAnimState.Die_1)
            {
                // Die_1 moves the body from the camera's death start anchor to its end anchor,
                // with the end's y floored at 0, but only when the rigid is above -1.
                if (playerRigid.position.y > -1f)
                {
                    Vector3 start_vec3 = MainCameControl.Mc.DeathAnchorStart + MainCameControl.Mc.Tranself.position;
                    Vector3 end_vec3 = MainCameControl.Mc.DeathAnchorEnd +  MainCameControl.Mc.Tranself.position;
                    if (end_vec3.y <= 0)
                    {
                        end_vec3.y = 0;
                    }
                    m_playerItween.DeathMovePosition(start_vec3, end_vec3, null, playSpeed_f);
                }
            }else
            {
                // Any other random death steps the root back by one MoveDirection and has the
                // camera follow.
                player.position -= Game.GetInstance().MoveDirection;
                MainCameControl.Mc.FollowPlayer();
            }
            
        }
        Sound.getInstance().Play(dieSoundStr,1f);

        Music.GetInstance().Stop(Music.MusicType.Citie);//20150821 增加
        
        Invoke("DeathCameraAnchorEnd" , 3);
    }

    /// <summary>
    /// 死亡时相机锚对象移动到末端
    /// </summary>
    public void DeathCameraAnchorEnd()
    {
        // Cancels the invoke in case this was called directly, turns heightControl gravity back
        // on, and shows the death panel.
        CancelInvoke("DeathCameraAnchorEnd");
        ResRigidbody();
        UIManager.getInstance().activePanel("PlayerDeathPanel", true, false, false, false);
    }

    /// <summary>
    /// 复活玩家的方法
    /// </summary>
    public void ResurePlayerEvent()
    {
        //瞬间商人特权--判 败者服 特权
        if ( SceneControl.Instance.m_missionControl != null )
        {
            // Free paths are tried in order: a mission below index 2 with no stars, free revive
            // count, infinite revive, free relive count; each ends the call. Only when all fail is
            // a paid revive of 4 requested, with OnResureSuccessDo as the success callback.
            int style = SceneControl.Instance.GetSelectMissionIndex();
            if ( style < 2 ) // 商人与败者 的通用做法也是只有二级或以下
            {
                int star = DataManager.instance.dataAI.m_missionData.GetStarsInfo(style);
                if (star <= 0)
                {
                    OnResureSuccessDo();
                    Sound.getInstance().Play("voice_click");
                    return; 
                }
            }
        }
        //剩余复活次数
        if (Game.GetInstance().ResureFreeNumber > 0)
        {
            Game.GetInstance().ResureFreeNumber--;
            OnResureSuccessDo();
            Sound.getInstance().Play("voice_click");
            return;
        }
        //高级永恒复活权
        if ( DataManager.instance.dataAI.m_bIsInfiniteRevive )
        {
            OnResureSuccessDo();
            Sound.getInstance().Play("voice_click");
            return;
        }
		//废矿复活权
		if(DataManager.instance.dataAI.m_nFreeRelive>0)
		{
			DataManager.instance.dataAI.m_nFreeRelive--;
			OnResureSuccessDo();
			Sound.getInstance().Play("voice_click");
			return;
		}

        //购买复活权

        DataEyeSDK.instance.CustomEvent("死亡复活", "点击");

        float cost_a = 4f;

        SdkMgr.GetMgr().Pay.Pay("revive", false, 0, cost_a,
            new CallBackEventHandler(OnResureSuccessDo), string.Empty);
        Sound.getInstance().Play("voice_click");
    }

    /// <summary>
    /// 购卡成功之后复活玩家
    /// </summary>
    private void OnResureSuccessDo()
    {
        // Resumes the cars, clears the body tweens, restores timescale 1 and puts the rigid back
        // at the death height before the state flags go back to alive.
        SceneControl.Instance.OnCarPause(true);
        SetRigidBody();
        Game.GetInstance().ResureNumber++;
        DataManager.instance.dataAI.resurrectionNum ++;

        ClearAllItweens(playerBody.gameObject);

        Time.timeScale = 1f;
        //修改角色的Y轴到死亡的时候的高度
        Vector3 tmp_v3 = PlayerRigid.position;
        tmp_v3.y = deadHeight_f; //20150215 -Y not need rise
        PlayerRigid.position = tmp_v3;

        //处理复活的时候的情况
        Vector3 tmpBody_v3 = PlayerBody.localPosition;
        // Snaps body x to the nearest lane: |x| < 0.1 gives 0, and anything else gives the sign,
        // so 0.7 becomes 1 and -0.05 becomes 0.
        if (Mathf.Abs(tmpBody_v3.x) < 0.1)
        {
            tmpBody_v3.x = 0;
        }
        else if (tmpBody_v3.x > 0)
        {
            tmpBody_v3.x = 1;
        }
        else
        {
            tmpBody_v3.x = -1;
        }
        tmpBody_v3.y = 0;
        tmpBody_v3.z = 0;
        Pc.PlayerBody.localPosition = tmpBody_v3;


        //提起相机
        if ( deadHeight_f < -0.2f )
        {
            if ( MainCameControl.Mc  ) {
				MainCameControl.Mc.InTunnelCamera ();
			}
        }

        deadHeight_f = 0;

        PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.Recover, AnimManagerBase.EnAnimState.Run,1f);


        Game.GetInstance().playerState = PlayerState.Alive;
        Game.GetInstance().runState = RunState.Run;
        Game.GetInstance().ColState = SpecialColState.Ground;

        Game.GetInstance().moveSpeedState.resetAllBoolState();
        Game.GetInstance().moveSpeedState.isOver_b = false;
        Game.GetInstance().moveSpeedState.updateEffectSpeed(Game.GetInstance().MoveDistance);

        UIManager.getInstance().activePanel("PlayerDeathPanel", false, false, false, false);
        UIManager.getInstance().activePanel("MainScenePanel", true ,false, false, false);


        // The revive starts a blink.
        SetBlinkSuperManEvnetCoroutine();

        //如果死亡的摸子是交叉路口
        if (isDeadOnCrossBlock_b)
        {
                iTween.MoveTo(PlayerBody.gameObject,
                    iTween.Hash("x", -1f,
                    "speed", 100,
                    "easetype", iTween.EaseType.linear,
                    "islocal", true));
            isDeadOnCrossBlock_b = false;
        }

        // A boss-fight revive hands off to the boss logic; a normal one goes through
        // TrueResurePlayer.
        if ( m_bIsPlayingBoss )
        {
            BossControl.BC.ReviveOnBossFight();
            ResRigidbody();
            PropPanel.SetPanelStage(false);
        }
        else
        {

            Game.GetInstance().moveSpeedState.isLockForward_b = true; //20150813

            TrueResurePlayer();
        }

        // In missions, the speed is fixed to the mission's starting speed.
        if ( SceneControl.Instance.m_missionControl != null )
        {
            int speed = (int)SceneControl.Instance.m_missionControl.GetMissionInitSpeed();
            Game.GetInstance().moveSpeedState.setIsUseFixSpeed(true, speed);
        }
		DataManager.instance.SaveData ();

        // Adds one HP back, so a player who died at 0 comes back with 1.
        Game.GetInstance().m_nHp++;
        MainScenePanel.Msp.SetHpCount(Game.GetInstance().m_nHp);

        // Outside missions and boss fights, a revive also starts the SurperMan prop.
        if ( SceneControl.Instance.m_missionControl == null && !m_bIsPlayingBoss )
        {
            PropControler.GetInstance().OnBeginPropByType(PropsState.SurperMan, false);
        }

        DataEyeSDK.instance.onChargeOnlySuccess(4d, "手机充值");


    }

    /// <summary>
    /// 正式复活角色
    /// </summary>
    private void TrueResurePlayer()
    {
        // Turns heightControl gravity back on only while the game is not over, then unlocks
        // forward movement.
        if ( !Game.GetInstance().moveSpeedState.isOver_b )
        {
           ResRigidbody();
        }
        Game.GetInstance().moveSpeedState.isLockForward_b = false;

    }

    /// <summary>
    /// 复活玩家fixiTween，ResurePlayerEvent调用
    /// </summary>
    public void ClearAllItweens(GameObject target_obj)
    {
        // Destroys every iTween component on the object; with none, the array is empty and the
        // loop does nothing. Destroy takes effect at the end of the frame.
        iTween[] tween = target_obj.GetComponents<iTween>();
        if (tween != null)
        {
            int tween_num = tween.Length;
            for (int i = 0; i < tween_num; i++)
            {
                Destroy(tween[i]);
            }
        }
    }

    /// <summary>
    /// item自动转向，只针对魔幻杀手和超人
    /// </summary>
    private void ItemAutoTurnEvent(GameObject obj)
    {
        // Only a "chalu" block sends the body to lane -1 at speed 10; other objects leave it
        // alone.
        if (obj == null)
        {
            return;
        }

        if ( obj.name.Contains("chalu"))
        {
            RelativeAxis = -1;

            iTween.MoveTo(PlayerBody.gameObject, 
                iTween.Hash("x", RelativeAxis, 
                "speed", 10, 
                "easetype", iTween.EaseType.linear, 
                "islocal", true));
        }
    }
    #endregion
    #region 高速公路方法
    /// <summary>
    /// The first call starts highway mode and, with no prop active, plays Run_4 before Run; every
    /// call refreshes the timestamp, so HighWayManager keeps the mode on only while calls keep
    /// coming within 0.4 s.
    /// </summary>
    public void HighWayEvent()
    {
        if (isHighWay == false)
        {
            isHighWay = true;
            Game.GetInstance().moveSpeedState.isGoHighWay_b = true;

            if (Game.GetInstance().propsState == PropsState.None)
            {
                PlayerAnimManager.Am.StopCurrentAnim(AnimManagerBase.EnAnimState.Run);
                PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.Run_4, AnimManagerBase.EnAnimState.Run, 1f);
            }
        }

        highWayStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 高速公路转道逻辑
    /// </summary>
    private void HighWayManager()
    {
        // Outside highway mode the timestamp just tracks the current time; inside, 0.4 s of real
        // time without a new HighWayEvent ends the mode.
        if (isHighWay == false)
        {
            highWayStartTime = Time.realtimeSinceStartup;
        }
        else
        {
            if ((Time.realtimeSinceStartup - highWayStartTime) > .4f)
            {
                isHighWay = false;
                Game.GetInstance().moveSpeedState.isGoHighWay_b = false;
            }
        }
    }
    #endregion

    #region 转弯方法

	/// <summary>
	/// Init the turn event.
	/// </summary>
	/// <param name="pm">All path.</param>
    public void GameTurnEvent(Transform[] pm)
    {
        // Expects at least two points and drops the first and last: a 5-point path tweens through
        // pm[1] to pm[3]. Turn state stops the forward translation until TurnRelativeEnd.
        path = pm;
        Transform[] x_tf = new Transform[pm.Length - 2];

        for (int j = 0; j < x_tf.Length; j++ )
        {
            x_tf[j] = pm[j + 1];
        }
        // [Curve Version] Set Turning Game state
        curveState = PlayerControl.CurveState.Turn;

        Game.GetInstance().moveSpeedState.isGoRound_b = true;

        m_playerItween.TurnWithRoadPath(x_tf, "TurnRelativeEnd", "TurnUpdate");


    }

    /// <summary>
    /// Called by name on each turn tween update.
    /// </summary>
    private void TurnUpdate()
    {
        m_playerItween.SpeedUp();
    }
    
    /// <summary>
    /// Snaps the root's yaw to the nearest 90 degrees (87 gives round(0.967) = 1, so 90; 268 gives
    /// 3, so 270), levels the body's roll and local yaw, then restores normal running and fires
    /// Highway.
    /// </summary>
    private void TurnRelativeEnd()
    {
        isOneWay = false;
        float turn_dir = path[path.Length - 1].position.y;

        int xx = Mathf.RoundToInt(player.eulerAngles.y / 90.0f);
        turn_dir = xx * 90;

        iTween.RotateTo(player.gameObject, iTween.Hash("y", turn_dir, "time", 0.5f, "easetype", iTween.EaseType.linear));


        if (Mathf.Abs(playerBody.eulerAngles.y) > 0f )
        {
            if (playerBody.localEulerAngles.z != 0)
            {
                Vector3 tempModifyLocalAngle = playerBody.localEulerAngles;
                tempModifyLocalAngle.z = 0;
                playerBody.localEulerAngles = tempModifyLocalAngle;
            }

            iTween.RotateTo(playerBody.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        }

        Game.GetInstance().moveSpeedState.isGoRound_b = false;
        // Going back to None lets PlayerMoveAndCalculateSomething translate forward again.
        curveState = CurveState.None;


        if (Highway != null)
        {
            Highway();
        }
    }
    
    #region 弹簧方法

    /// <summary>
    /// 弹簧触发事件
    /// </summary>
    /// <param name="path">移动路径</param>
    public void SpringEvent(Vector3[] path,bool isDoubleWaitTime_b=false,
        AnimManagerBase.EnAnimState en_state = AnimManagerBase.EnAnimState.Jump_2,
        PlayerControl.CurveState curve_type = PlayerControl.CurveState.Spring)
    {
        // Puts the player in the air on a spring path, with gravity off, and the path's length of
        // time depends on speed.
        isDoubleShine_b = isDoubleWaitTime_b;
        // [Curve Version]
        curveState = curve_type;

        Game.GetInstance().ColState = SpecialColState.OverHead;

        SetRigidBody();


        // On the highway the base speed is used instead of the current speed.
        float runSpeed = isHighWay ? Game.GetInstance().moveSpeedState.baseSpeed_f : Game.GetInstance().moveSpeedState.getSpeed();
        AnimManagerBase.EnAnimState spring_anim_state = en_state;

        PlayerAnimManager.Am.StopAndCrossFade(spring_anim_state);

        // Moves the rigid's world height onto the root and zeroes the rigid's local y, so the
        // spring path starts from the right height.
        float move_y = PlayerRigid.position.y;
        Vector3 v3 = Player.position;
        v3.y = move_y;
        Player.position = v3;

        v3 = PlayerRigid.localPosition;
        v3.y = 0;
        PlayerRigid.localPosition = v3; //极重要，如果playerRigid初始化local Y轴不为0，在弹簧小游戏的时候会不准



        // Path time is run speed * 1.2 clamped to 8..16: speed 10 gives 12, speed 5 gives 6 and
        // then 8, speed 20 gives 24 and then 16.
        float time = runSpeed * 1.2f;
        if (time > 16)
        {
            time = 16;
        } else if (time < 8)
        {
            time = 8;
        }

        m_playerItween.JumpWithSpringPath(path, time, "SpringEventEnd");

    }

    /// <summary>
    /// 取消弹簧事件
    /// </summary>
    private void SpringEventCancel()
    {
        //处理特殊情况   斜栏杆联合
        if ( curveState != CurveState.Spring && curveState != CurveState.CrossSpring)
        {
            return;
        }

        // Reached only for Spring or CrossSpring. Turns heightControl gravity back on, then moves
        // height back from the root to the rigid by zeroing the root's local y while keeping the
        // rigid's world y, and clears the root's tweens.
        CloseUseItemsPanel();


        ResRigidbody();
        curveState = PlayerControl.CurveState.None;

        float py = PlayerRigid.position.y;

        Vector3 pLocal = Player.localPosition;
        pLocal.y = 0;
        Player.localPosition = pLocal;

        pLocal = PlayerRigid.position;
        pLocal.y = py;
        PlayerRigid.position = pLocal;

        ClearAllItweens(Player.gameObject);
    }

    /// <summary>
    /// Called by name when the spring tween finishes; it lands the player on Ground.
    /// </summary>
    private void SpringEventEnd()
    {

        CloseUseItemsPanel();

        SpringEventCancel();
        Game.GetInstance().ColState = SpecialColState.Ground;
        curveState = PlayerControl.CurveState.None;
    }
    #endregion
    #endregion
    #region 球方法
    /// <summary>
    /// 球触发事件（增加金币数量事件）
    /// </summary>
    /// <param name="increaseNae">金币数量</param>
    public void NaeCasualEvent(int increaseNae)
    {
        // Only a positive amount plays the pickup sound and the counter animation; zero just
        // refreshes the display.
        Game.GetInstance().AddCasualNae(increaseNae);
        bool playAnim_b = true;
        if ( increaseNae < 1 ) playAnim_b = false;
        else Sound.getInstance().Play ("voice_naezhi");

        if ( MainScenePanel.Msp )
        {
            MainScenePanel.Msp.ShowNaeDb( playAnim_b );
        }
    }
    #endregion
    #region 道具方法
    /// <summary>
    /// 设置主角的原始移动工具
    /// 注意这个脚本相当于一个中央处理机
    /// </summary>
    /// <param name="newPropsMountObj"></param>
    public void SetPropsMountObj(GameObject newPropsMountObj, bool isJump_b = true, bool b_throwPos = false)
    {
        // The old mount is thrown when the player is dead or when asked; otherwise it keeps
        // standing and, if isJump_b, gives heightControl its upward speed. Clearing the mount
        // resets the animation table.
        if ( propsMountObj )
        {

            if (Game.GetInstance().playerState == PlayerState.Death)
            {
                propsMountObj.GetComponent<PropsMountBase>().ThrowPos();
            }
            else
            {
                PropsMountBase tmpPropsMountBase;
                tmpPropsMountBase = propsMountObj.GetComponent<PropsMountBase>();
                if ( b_throwPos )
                {
                    propsMountObj.GetComponent<PropsMountBase>().ThrowPos();
                }
                else
                {
                    tmpPropsMountBase.KeepStand();
                }


                if ( isJump_b )
                {
                    float up_speed = tmpPropsMountBase.getUpYSpeed();
                    heightControl.setUpSpeed(up_speed);
                }
            }

        }

        if (null == newPropsMountObj)
        {
            PlayerAnimManager.Am.ResetAnimDict();
        }
        propsMountObj = newPropsMountObj;
    }

    /// <summary>
    /// 设置主角的原始移动工具的动画状态
    /// </summary>
    /// <param name="en_state">新的动画状态</param>
    public void ChangeMountAnimation(AnimManagerBase.EnAnimState en_state)
    {
        // Does nothing when there is no mount.
        if ( null != propsMountObj )
        {
            propsMountObj.GetComponent<PropsMountBase>().ChangeAnimation(en_state);
        }
    }

    /// <summary>
    /// 推测主角死亡的相关逻辑
    /// </summary>
    /// <returns>如果为真的话，跌落（围墙拐角撞死不处理）</returns>
    public bool PossiblePlayerDeathEvent(GameObject poolObj = null, ItemBase item = null, AnimManagerBase.EnAnimState en_dieNum = AnimManagerBase.EnAnimState.None)
    {
        // What a hit does depends on the active prop. None, AbsorbStars and DoubleStars call
        // ReallyPlayerDeath and return its result. Resist uses up the shield and ends the prop.
        // Fly, SurperMan and BlinkSuperMan only auto-turn on crossing blocks. Attack returns
        // false.
        bool IsFall = false;
        isDeadOnCrossBlock_b = false;
        switch (Game.GetInstance().propsState)
        {
            case PropsState.None:
                IsFall = ReallyPlayerDeath(poolObj, en_dieNum);
                break;
            case PropsState.AbsorbStars:
                IsFall = ReallyPlayerDeath(poolObj, en_dieNum);
                if ( IsFall )
                {
                    RemoveAttackGun();
                    MainScenePanel.Msp.ShowItem(PropsState.AbsorbStars, 0f);
                }
                break;
            case PropsState.DoubleStars:
                IsFall = ReallyPlayerDeath(poolObj, en_dieNum);
                if ( IsFall )
                {
                    SceneControl.Instance.SetShowingOrieListDouble(false);
                    MainScenePanel.Msp.ShowItem(PropsState.DoubleStars, 0f);
                }
                break;
            case PropsState.Resist:
                ItemAutoTurnEvent(poolObj);
                // PropsEnd makes PropsManager start a blink on the next frame.
                Game.GetInstance().propsState = PropsState.PropsEnd;
                DestroyResistEffect();
                MainScenePanel.Msp.ShowItem(PropsState.Resist, 0f);
                DataManager.instance.ShieldHurtNum(); //保护罩贡献
                break;
            case PropsState.Fly:
                ItemAutoTurnEvent(poolObj);
                MainScenePanel.Msp.ShowItem(PropsState.Fly, 0f);
                break;
            case PropsState.Attack:
                IsFall = false;
                break;
            case PropsState.SurperMan:
                // SurperMan knocks away the item it hits unless the block is a crossing.
                if (poolObj != null && item != null)
                    if (!poolObj.name.Contains("chalu"))
                    {
                        item.ThrowPos();
                        DataManager.instance.DinosaurObstacleNum();
                    }
                ItemAutoTurnEvent(poolObj);
                MainScenePanel.Msp.ShowItem(PropsState.SurperMan, 0f);

                break;
            //无敌状态
            case PropsState.BlinkSuperMan:
                ItemAutoTurnEvent(poolObj);
                break;
            default:
                break;
        }

        return IsFall;
    }

    /// <summary>
    /// 道具计时器管理
    /// </summary>
    private void PropsManager()
    {
        // Called each frame. None keeps the start time current, timed props check expiry, PropsEnd
        // starts a blink, and BlinkSuperMan waits for the blink coroutine.
        switch (Game.GetInstance().propsState)
        {
            case PropsState.None:
                propsStartTime = Time.time;
                break;
            case PropsState.Fly:
                InspectPropsFlyDuration();
                break;
            case PropsState.Resist: //保护罩
                InspectPropsResistDuration();
                break;
            case PropsState.Attack: //冲击波
                InspectPropsAttackDuration();
                break;
            case PropsState.SurperMan:
                InspectPropsDuration(PropsState.PropsEnd);
                break;
            case PropsState.AbsorbStars:
                InspectPropsDuration(PropsState.PropsEnd);
                break;
            case PropsState.DoubleStars:
                InspectPropsDoubleDuration();
                break;
            case PropsState.PropsEnd:
                // The blink coroutine sets BlinkSuperMan before its first yield, which happens
                // inside this call, so the blink is not started again next frame.
                SetBlinkSuperManEvnetCoroutine();
                break;
            case PropsState.BlinkSuperMan:
                break;
            default:
                break;
        }
    }

    #region 【飞翔装备方法】
    /// <summary>
    /// 飞翔事件
    /// </summary>
    /// <param name="startPropsState">开始的startPropsState</param>
    /// <param name="duration">持续时间</param>
    /// <param name="movePath">飞行路径</param>
    /// <param name="height">飞行高度</param>
    /// <param name="center">碰撞体Box Center</param>
    /// <param name="radius">碰撞体Box Radius</param>
    /// <param name="colHeight">碰撞体Box Height</param>
    public void FlyPropsEvent(PropsState startPropsState, float duration, Vector3[] movePath,
        float height, Vector3 center, float radius, float colHeight, float jumpTime_f = 1.1f,
        float totalTime_f = 2f)
    {
        // Starts flight: sets the prop state and duration, turns gravity off, resizes the
        // collider, locks forward motion, and jumps along movePath; the jump then calls
        // FlyUpAgain, which rises and calls FlyUpAgainEnd.
        this.sidesState = SidesState.None;
        Game.GetInstance().AddPropsSum(1);
        propsStartTime = Time.time;
        PropsState old = Game.GetInstance().propsState;
        Game.GetInstance().propsState = startPropsState;
        Game.GetInstance().PropsDuration = duration;
        MainScenePanel.Msp.ShowItem(startPropsState, 1f);
        SetRigidBody();
        SetCapsuleCollider(center, radius, colHeight);
        PlayerAnimManager.Am.Play(AnimManagerBase.EnAnimState.Block_10, 1f / PropsMountBase.animScale_f);

        LockForward();
        m_playerItween.StandJumpWithPath(movePath, jumpTime_f * PropsMountBase.animScale_f, "FlyUpAgain");

        //播放动画
        PlayerAnimManager.Am.StopAndCrossFade(AnimManagerBase.EnAnimState.Block_10);


        if ( Game.GetInstance().ColState == SpecialColState.Ground )
        {
            //设置角色下落
            Game.GetInstance().ColState = SpecialColState.OverHead;
        }

        // Adds 2.6 s to the duration to cover the take-off.
        Game.GetInstance().PropsDuration += 2.6f;
        Game.GetInstance().moveSpeedState.isFly_b = true;
        gameAcceleration = 0f;
        Game.GetInstance().runState = RunState.GyroFly;

        if (old == PropsState.DoubleStars)
        {
            SceneControl.Instance.SetShowingOrieListDouble(false);
        }
        

        // The cast applies to duration before the multiply: 5.7 gives 5 * 30 = 150.
        DataManager.instance.FlyDistNum ((int)duration * 30); //飞翔贡献
    }

    /// <summary>
    /// 飞翔继续事件，FlyPropsEvent调用
    /// </summary>
    private void FlyUpAgain()
    {
        // Called by name when the take-off jump ends; forward motion is unlocked and an 8-unit
        // rise starts.
        Game.GetInstance().moveSpeedState.isLockFlyForward_b = true; //20150813 - 飞翔的时候不被碰撞，不被击退    
        UnLockForward();

        m_playerItween.JumpYItween(8f, "FlyUpAgainEnd", 0.5f, null, true);

        StartCoroutine("FlyUpAminAdapt");
    }

    /// <summary>
    /// 飞翔继续结束后事件，FlyUpAgain调用
    /// </summary>
    private void FlyUpAgainEnd()
    {
        // Called by name when the rise ends. A first-time fly tip sets the timescale to 0, which
        // InsSlowMotion leaves alone until the tip closes.
        MainCameControl.Mc.FlyToolCamera();
        Game.GetInstance().moveSpeedState.isLockFlyForward_b = false; //20150821 - 飞翔的时候不被碰撞，不被击退


        //新手引导
        if ( DataManager.instance.GetToolsNovice(PropsState.Fly) )
        {
            Time.timeScale = 0f;
            GuidePanel.GetInstance().showFlyTips();
            DataManager.instance.SetToolsNovice(PropsState.Fly, false);
        }
        
    }

    /// <summary>
    /// Started by name so resetAllPropsEvent can stop it.
    /// </summary>
    private IEnumerator FlyUpAminAdapt()
    {
        yield return new WaitForSeconds(0.2f);
        PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Block_1);
    }
    /// <summary>
    /// 锁定移动的方法
    /// </summary>
    private void LockForward()
    {
        Game.GetInstance().moveSpeedState.isLockForward_b = true;
    }
    /// <summary>
    /// 解锁移动的方法
    /// </summary>
    private void UnLockForward()
    {
        Game.GetInstance().moveSpeedState.isLockForward_b = false;
    }

    /// <summary>
    /// 检查飞翔道具的时间
    /// </summary>
    private void InspectPropsFlyDuration()
    {
        // Runs the shared expiry check without the landing animation, then ends flight once the
        // state has moved on.
        InspectPropsDuration(PropsState.PropsEnd, false);
        if (Game.GetInstance().propsState != PropsState.Fly)
        {
            RemovePropsFlyState();
        }
    }

    /// <summary>
    /// 去除飞翔道具的效果事件
    /// </summary>
    private void RemovePropsFlyState()
    {
        // Gives control back to running, turns heightControl gravity on, picks the nearest lane
        // and levels the bank over the next few seconds.
        Game.GetInstance().moveSpeedState.isFly_b = false;
        Game.GetInstance().runState = RunState.Run;
        ResRigidbody();
        ResPlayerBodyLocalX();
        StartCoroutine(ModifyBodyInFlyEnd(5));

		PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Block_2);
        FlyViewControl.GetInstance().EndFlyView();
    }

    /// <summary>
    /// Turns the cached x into a lane: -0.7 gives -1, 0.3 gives 0, 0.6 gives 1. Only RelativeAxis
    /// changes; no tween starts here.
    /// </summary>
    private void ResPlayerBodyLocalX()
    {
        if (localX < -.5)
        {
            RelativeAxis = -1;
        }
        else if (localX > .5)
        {
            RelativeAxis = 1;
        }
        else
        {
            RelativeAxis = 0;
        }
    }
    #endregion

    #region 【随机方法】
    /// <summary>
    /// 把第一个Vector3移动到第二个Vector3范围内的随机点方法
    /// </summary>
    /// <param name="throwPos">炸开位置</param>
    /// <returns>在第二个Vector3范围内的随机点</returns>
    public Vector3 ThrowPos(Vector3 throwPos)
    {
        // The int overload of Random.Range excludes the maximum, so offsets run from -10 to 9 on
        // x, 0 to 4 on y and -5 to 9 on z.
        throwPos.x += UnityEngine.Random.Range(-10, 10);
        throwPos.y += UnityEngine.Random.Range(0, 5);
        throwPos.z += UnityEngine.Random.Range(-5, 10);
        return throwPos;
    }
    #endregion

    /// <summary>
    /// 重置Rigid Body刚体
    /// </summary>
    private void SetRigidBody()
    {
        // Despite the name, only heightControl's gravity is switched off; the Rigidbody is left as
        // it is.
        heightControl.setIsUseUseGravity(false, true);
    }
    /// <summary>
    /// 回复Char Controller
    /// </summary>
    private void ResRigidbody()
    {
        // Turns heightControl's gravity back on and also unlocks forward movement.
        UnLockForward();
        heightControl.setIsUseUseGravity(true, true);
    }

    /// <summary>
    /// 设置Capsule Collider
    /// </summary>
    /// <param name="newCenter">新的Capsule Collider Center</param>
    /// <param name="newRadius">新的Capsule Collider Radius</param>
    /// <param name="newHeight">新的Capsule Collider Height</param>
    private void SetCapsuleCollider(Vector3 newCenter, float newRadius, float newHeight)
    {
        // Applies to every capsule on the body. The center is always replaced, while a radius or
        // height of zero or less keeps the current value; ray offsets are then set from the
        // resulting collider.
        CapsuleCollider[] colliders = playerBody.GetComponents<CapsuleCollider>();
        int length = colliders.Length;
        for (int i = 0; i < length; i++)
        {
            colliders[i].center = newCenter;
            if ( 0 < newRadius )
            {
                colliders[i].radius = newRadius;
            }
            if ( 0 < newHeight )
            {
                colliders[i].height = newHeight;
            }
            setRayUpDis( colliders[i].height, colliders[i].center.y);
            setRayForward(colliders[i].center.z);
        }
    }

    /// <summary>
    /// 回复玩家的胶囊型碰撞器
    /// </summary>
    private void ResCapsuleCollider()
    {
        // Default capsule: center y 0.45, radius 0.3, height 1; the upward ray offset becomes 0.6
        // * (0.5 - 0.45) = 0.03 and the ray z goes back to 0.
        CapsuleCollider[] colliders = playerBody.GetComponents<CapsuleCollider>();
        int length = colliders.Length;
        for (int i = 0; i < length; i++)
        {
            colliders[i].center = new Vector3(0f, 0.45f, 0f);
            colliders[i].radius = .3f;
            colliders[i].height = 1f;


            setRayUpDis(colliders[i].height, colliders[i].center.y);
            setRayForward( 0);
        }

    }

    /// <summary>
    /// Upward ray offset = playerBodyScale_f * (half height - center y).
    /// </summary>
    private void setRayUpDis(float height_f, float center_f)
    {
        heightControl.setUpVec3( playerBodyScale_f * (height_f * .5f -center_f));
    }

    /// <summary>
    /// Moves only the z of the ray start, keeping its height.
    /// </summary>
    private void setRayForward(float forward_f)
    {
        Vector3 tmp_vec3 = RayLineStart_tran.localPosition;
        tmp_vec3.z = forward_f;
        RayLineStart_tran.localPosition = tmp_vec3;
    }

    /// <summary>
    /// 重置 冲击波，保护罩，飞翔状态
    /// </summary>
    private void resetAllPropsEvent()
    {
        
        // Stops the prop coroutines and tweens on the rigid, turns heightControl gravity back on,
        // resets the camera rotation and unlocks both forward locks.
        StopCoroutine("StartCameraRorate");
        StopCoroutine("FlyUpAminAdapt");
        ResRigidbody();
        MainCameControl.Mc.ResetRotateToOrginPos();
        ClearAllItweens(PlayerRigid.gameObject);
        UnLockForward();
        Game.GetInstance().moveSpeedState.isLockFlyForward_b = false; //20150821
    }


    /// <summary>
    /// 普通道具--吸收星星
    /// </summary>
    /// <param name="startPropsState">道具State</param>
    ///  <param name="duration">持续时间</param>
    /// <param name="movePath">移动路线</param>
    /// <param name="colCenter">碰撞器中点</param>
    /// <param name="colRadius">碰撞器半径</param>
    /// <param name="colHeight">碰撞器底座</param>
    public void UniversalPropsEvent(PropsState startPropsState, float duration, Vector3[] movePath,
        Vector3 colCenter, float colRadius, float colHeight, float jumpTime_f = 1.1f)
    {
        // A path jump happens only when movePath is given and the state actually changes; picking
        // up the same prop again only restarts its timer and duration.
        propsStartTime = Time.time;

        PropsState startPre = Game.GetInstance().propsState;

       
        Game.GetInstance().AddPropsSum(1);
        Game.GetInstance().propsState = startPropsState;

        Game.GetInstance().PropsDuration = duration;
        MainScenePanel.Msp.ShowItem(startPropsState, 1f);

        if (movePath != null && startPre != Game.GetInstance().propsState)
        {
            PlayerAnimManager.Am.Play(AnimManagerBase.EnAnimState.Block_10, 1f / PropsMountBase.animScale_f);
            SetRigidBody();
            LockForward();
            m_playerItween.StandJumpWithPath(movePath, jumpTime_f * PropsMountBase.animScale_f, "ResRigidbody");

            // Adds 0.6 s to cover the pickup jump.
            Game.GetInstance().PropsDuration += 0.6f;

            if ( startPropsState == PropsState.SurperMan )
            {
                PlaySuperParticleEffect(); //播放超人特效
                MainCameControl.Mc.SetDinosaurPos();
            }

            if ( Game.GetInstance().ColState == SpecialColState.Ground )
            {
                //设置角色下落
                Game.GetInstance().ColState = SpecialColState.OverHead;
            }


        }

        //自动转向是问题
        if (startPre == PropsState.SurperMan && startPropsState != PropsState.SurperMan)
        {
            ResumeHandState();
            MainCameControl.Mc.ResetCamAnchor(0f, 0f, 0.5f);

            if (movePath == null)
            {
                UnLockForward();
                ResRigidbody();
                ResCapsuleCollider();
            }

        }

        // Runs after the SurperMan reset, so the new prop's collider replaces the defaults just
        // set.
        if (startPre != Game.GetInstance().propsState)
        {
            SetCapsuleCollider(colCenter, colRadius, colHeight);
        }

        if (startPre == PropsState.DoubleStars)
        {
            SceneControl.Instance.SetShowingOrieListDouble(false);
        }
    }

    /// <summary>
    /// 设置动作回调
    /// </summary>
    /// <param name="handState">手指移动的类型</param>
    public void SetNonHand(HandState handState)
    {
        // Limits input to the given axes and recenters the body.
        Game.GetInstance().HandState = handState;
        MovePlayerBody(0f);
    }

    /// <summary>
    /// 设置动作回调
    /// </summary>
    public void ResumeHandState()
    {
        // Opens input on every axis again.
        if (Game.GetInstance().HandState == HandState.All)
        {
            return;
        }

        Game.GetInstance().HandState = HandState.All;
    }

    private void PlaySuperParticleEffect()
    {
        
        // The effect is parented to the body so it moves with the player.
        GameObject parObj = SceneControl.Instance.LoadParticeResEffect("prefab", "Effect_konglong_chuxian");
        Transform parTf = parObj.transform;
        parTf.parent = Pc.PlayerBody;
        parTf.localEulerAngles = Vector3.zero;
        parTf.localPosition = new Vector3(0, 2.07f, -2);

    }

     private void PlayTouyunEffect()
    {
        
        GameObject parObj = SceneControl.Instance.LoadParticeResEffect("prefab", "Effect_touyun");
        Transform parTf = parObj.transform;
        parTf.parent = Pc.PlayerBody;
        parTf.localEulerAngles = Vector3.zero;
        parTf.localPosition = new Vector3(0, 1, 0);

    }

    /// <summary>
    /// Update the props state by LongTouch
    /// </summary>
    public void UpdatePropsTimesUI()
    {

        // Shows the remaining fraction 1 - elapsed / duration: 3 s into a 10 s prop gives 0.7. It
        // goes negative after expiry, and a zero duration gives a non-finite float rather than an
        // exception.
        var tmp = Time.time;
        var intridle = 1 - (tmp - propsStartTime) / Game.GetInstance().PropsDuration;
        MainScenePanel.Msp.ShowItem(Game.GetInstance().propsState, intridle);

    }

    /// <summary>
    /// 检查道具的时间
    /// </summary>
    /// <param name="endPropsState">检查完时间，会重置到那个状态而已</param>
    private void InspectPropsDuration(PropsState endPropsState, bool b_needJump = true, bool b_resetCamera = true)
    {
        // A prop expires once its elapsed time exceeds PropsDuration; its music is stopped,
        // RemovePropsState moves it to endPropsState, and if b_needJump, Jump (when dead) or Stand
        // is crossfaded.
        float tmp = Time.time;
        UpdatePropsTimesUI();
        if (tmp - propsStartTime > Game.GetInstance().PropsDuration)
        {
            if (Game.GetInstance().propsState == PropsState.Fly) //飞翔毁灭之翼
            { 
                Music.GetInstance().Stop(Music.MusicType.Fly);
            }
            else if (Game.GetInstance().propsState == PropsState.AbsorbStars) //超级强化月亮金币
            {
                Music.GetInstance().Stop(Music.MusicType.Citie);
            }
            else if (Game.GetInstance().propsState == PropsState.SurperMan) //机械舞王
            {
                Music.GetInstance().Stop(Music.MusicType.DragonRun);
            }
            
              RemovePropsState(endPropsState, b_resetCamera);
              
            if ( b_needJump )
            {
                if (Game.GetInstance().playerState == PlayerState.Death)
                {
                    PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Jump);
                }
                else
                {
                    PlayerAnimManager.Am.CrossFade(AnimManagerBase.EnAnimState.Stand);
                }
            }




            Game.GetInstance().moveSpeedState.b_isDinosour = false;

        }
    }

    /// <summary>
    /// Restores the default collider, drops the mount, sets the new state and gives input back; the
    /// camera reset is optional.
    /// </summary>
    private void RemovePropsState(PropsState endPropsState, bool b_needResetCamera = true)
    {
        ResCapsuleCollider();
        SetPropsMountObj(null);
        Game.GetInstance().propsState = endPropsState;

        if ( b_needResetCamera )
            MainCameControl.Mc.ResetCamAnchor(0f, 0f, 0.5f);
        ResumeHandState();
        RemoveAttackGun();
    }

    /// <summary>
    /// 立刻去除道具状态。
    /// </summary>
    public void RemovePropsStateImmediately()
    {
        // Acts only on an active prop, not None, PropsEnd or BlinkSuperMan. The mount is destroyed
        // directly, so RemovePropsState finds no mount to drop; DoubleStars, Attack and Resist
        // keep the camera as it is.
        if ( PropsState.None != Game.GetInstance().propsState &&
             PropsState.PropsEnd != Game.GetInstance().propsState &&
             PropsState.BlinkSuperMan != Game.GetInstance().propsState )
        {
            bool b_needResetCamera = true;
            resetAllPropsEvent();
            if ( propsMountObj )
            {
                Destroy( propsMountObj );
                propsMountObj = null;
            }
            MainScenePanel.Msp.ShowItem( Game.GetInstance().propsState, 0f );
            if ( Game.GetInstance().propsState == PropsState.DoubleStars )
            {
                RemovePropsDoubleState();
                b_needResetCamera = false;
            }
            else if ( Game.GetInstance().propsState == PropsState.Attack )
            {
                RemovePropsAttackState();
                b_needResetCamera = false;
            }
            else if ( Game.GetInstance().propsState == PropsState.Resist )
            {
                RemovePropsResistStage();
                b_needResetCamera = false;
            }
            else if ( Game.GetInstance().propsState == PropsState.Fly )
            {
                RemovePropsFlyState();
            }
            RemovePropsState( PropsState.PropsEnd, b_needResetCamera );
        }
    }
    #region 【保护罩方法】
    /// <summary>
    /// 检查保护罩道具的时间
    /// </summary>
    private void InspectPropsResistDuration()
    {
        // Shared expiry check with no landing animation or camera reset, then the shield effect is
        // removed once the state has moved on.
        InspectPropsDuration(PropsState.PropsEnd, false, false);
        if (Game.GetInstance().propsState != PropsState.Resist)
        {
            RemovePropsResistStage();
        }
    }

    /// <summary>
    /// 去除保护罩道具的效果事件
    /// </summary>
    private void RemovePropsResistStage()
    {
        DestroyResistEffect();
    }
    #endregion
    #region 【冲击波方法】
    /// <summary>
    /// 检查冲击波道具的时间
    /// </summary>
    private void InspectPropsAttackDuration()
    {
        InspectPropsDuration(PropsState.PropsEnd, false, false);
        if (Game.GetInstance().propsState != PropsState.Attack)
        {
            RemovePropsAttackState();
        }
    }

    /// <summary>
    /// 去除 冲击波 道具的效果事件
    /// </summary>
    private void RemovePropsAttackState()
    {
        
        // Resets the animation table, removes the bullet component and the gun, and plays Run at
        // once.
        PlayerAnimManager.Am.ResetAnimDict();
        
        //项目里面的自动释放子弹事件
        RemoveBulletControl();
        RemoveAttackGun();
        PlayerAnimManager.Am.Play(AnimManagerBase.EnAnimState.Run, 0);
    }

	#endregion
	#region 【双倍金币方法】
	/// <summary>
	/// 检查双倍星星道具的时间
	/// </summary>
	private void InspectPropsDoubleDuration()
	{
        // Shared expiry check, then double stars are turned off in the scene once the state has
        // moved on.
        InspectPropsDuration(PropsState.PropsEnd, false, false);
		if (Game.GetInstance().propsState != PropsState.DoubleStars)
        {
			RemovePropsDoubleState();

        }
	}

	/// <summary>
    /// 去除双倍星星道具的效果事件
	/// </summary>
	private void RemovePropsDoubleState()
	{
        SceneControl.Instance.SetShowingOrieListDouble(false);
    }
    #endregion

    /// <summary>
    /// 销毁保护罩的特效
    /// </summary>
    public void DestroyResistEffect()
    {
        // Looks only at direct children of this transform.
        Transform effect = base.transform.Find("Effects-baohuzhao1");

        if (null != effect)
            Destroy(effect.gameObject);
    }

    #region 【main时间】
    /// <summary>
    /// 闪烬时间
    /// </summary>
    /// <returns></returns>
    private IEnumerator BlinkSuperManEvnet()
    {
        // Marks the player invulnerable with BlinkSuperMan, then toggles every body renderer every
        // 0.2 s: 10 times by default, 18 after a double-time spring, or shineTime_n * 5 when set.
        // The last step forces every renderer on so the player always ends visible.
        Game.GetInstance().propsState = PropsState.BlinkSuperMan;
        // Renderers are collected once at the start; a destroyed one is skipped by the null check.
        SkinnedMeshRenderer[] skins = playerBody.GetComponentsInChildren<SkinnedMeshRenderer>();
        int totalCount_n = 10;
        if ( isDoubleShine_b ) {
            totalCount_n += 8;
        }
        isDoubleShine_b = false; //执行完成2个秒之后马上重置回去
        if ( shineTime_n > 0 )
        {
            totalCount_n = shineTime_n * 5; //2 sec ; 3 sec
        }
        shineTime_n = 0;
        int skinLength = skins.Length;
        for (int i = 0; i < totalCount_n; i++)
        {
            yield return new WaitForSeconds(.2f);
            for (int j = 0; j < skinLength; j++)
            {
                if ( skins[j] )
                {
                    if ( i >= totalCount_n - 1 )
                    {
                        skins[j].enabled = true;
                    }
                    else
                    {
                        skins[j].enabled = skins[j].enabled ? false : true;
                    }
                }
            }
        }
        // Only moves back to None if no other prop took over during the blink.
        Game.GetInstance().propsState = (Game.GetInstance().propsState == PropsState.BlinkSuperMan) ? PropsState.None : Game.GetInstance().propsState;
    }

    /// <summary>
    /// 这里是设置协同的地方
    /// </summary>
    public void SetBlinkSuperManEvnetCoroutine(bool isForceClose_b = false)
    {
        // Started by name so StopCoroutine by name works; without the force flag, a blink already
        // running keeps going next to the new one.
        if ( isForceClose_b )
        {
            StopCoroutine("BlinkSuperManEvnet");
        }
        StartCoroutine("BlinkSuperManEvnet");
    }
    #endregion
    #region 赞
    /// <summary>
    /// 陀螺斜事件
    /// </summary>
    public void GameGyroSliStartEvent()
    {
        // GyroSli makes MoveWithRunState follow the tilt; the tilt starts from zero.
        Game.GetInstance().runState = RunState.GyroSli;
        Pc.gameAcceleration = 0;
    }

    /// <summary>
    /// 陀螺斜结束事件
    /// </summary>
    public void GameGyroSliEndEvent()
    {
        // Back to normal running with tilt and body rotation cleared.
        Game.GetInstance().runState = RunState.Run;
        Pc.gameAcceleration = 0;
        Pc.PlayerBody.localEulerAngles = Vector3.zero;
    }
    #endregion
    #region 躲避方法
    /// <summary>
    /// 躲避事件
    /// </summary>
    public void GameKeepDownObstacleEvent(GameObject poolObj = null, ItemBase item = null)
    {
        //隔离掉一个动画，如果打滚中就不要去切换了
        if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Roll_1) )
        {
            return;
        }

        // A roll in progress ignores the obstacle; otherwise the hit goes through the usual
        // prop-aware death check.
        PossiblePlayerDeathEvent(poolObj, item);
    }
    #endregion
    #endregion

    /// <summary>
    /// Adds TotalStarUpRate stars, doubled under DoubleStars or Fly and times 5 for a big star:
    /// rate 1.2 under DoubleStars on a big star gives 1.2 * 2 * 5 = 12. Without MainScenePanel.Msp
    /// nothing is counted.
    /// </summary>
    public void IncreaseStarEvent( bool isBigStar_b = false )
	{
        if (Game.GetInstance().propsState == PropsState.AbsorbStars)
        {
            GameObject huabanEffect = SceneControl.Instance.LoadParticeResEffect("prefab", "huaban_particle");
            Transform tianchildTr = PlayerBody.FindChild("child_tiantian");


            if ( tianchildTr )
            {
                huabanEffect.transform.parent = tianchildTr;
                huabanEffect.transform.localPosition = Vector3.zero;
                huabanEffect.transform.localEulerAngles = Vector3.zero;
            }
        }

		if (!MainScenePanel.Msp) {
			return;
		}
        float increase_rate = getIncreaseStarRate();

        float increase_num_f = 1f * increase_rate;
        if ( isBigStar_b ) increase_num_f *= 5; //新需求--20150526
		Game.GetInstance().CurrantStar += increase_num_f;

        if ( null != SceneControl.Instance.m_missionControl )
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetStars, increase_num_f);
        }
        if ( Game.GetInstance().propsState == PropsState.AbsorbStars )
        {
            DataManager.instance.AbsorbStarNum(Mathf.FloorToInt(increase_num_f));

        }
    }

    /// <summary>
    /// Loaded once and reused by PlayStarGameParticle.
    /// </summary>
    private Transform starGameParticle_tran = null;
    private ParticleSystem starGameParticle_ps = null;

    /// <summary>
    /// Loads the effect the first time and keeps it under the body; later calls only replay it when
    /// it is not already playing, moving it to pos_vec3 and shifting local z.
    /// </summary>
    public void PlayStarGameParticle(Vector3 pos_vec3, float z_f)
    {
        if ( !starGameParticle_tran )
        {
            starGameParticle_tran = SceneControl.Instance.UseResourceHelperLoad("prefab", "Effects-guang").transform;
            starGameParticle_tran.parent = this.PlayerBody;
            starGameParticle_ps = starGameParticle_tran.gameObject.GetComponent<ParticleSystem>();
        }
        if ( starGameParticle_ps && !starGameParticle_ps.isPlaying )
        {
            starGameParticle_ps.Stop();
            starGameParticle_ps.Play();
            starGameParticle_tran.position = pos_vec3;
            upZPos(starGameParticle_tran, z_f);
        }
           
        
    }

	/// <summary>
	/// Places the burst 95% of the way from the body to the star, plus a height offset: body at
	/// (0,0,0) and star at (0,0,10) give (0, 0.2, 9.5). Star-game bursts sit higher and reuse the
	/// shared particle.
	/// </summary>
	public void IncreaseStarEffectCall(Transform star_tran, bool isStarGame_b = false, bool isAddStart_b = true, bool isBigStar_b = false)
	{
        //加星星效果
        string particleStr = "Effects-bao";//普通爆裂星星
        if (Game.GetInstance().propsState == PropsState.AbsorbStars)
        {
            particleStr = "Effects-xingxingbao"; //吸星状态爆裂星星
        }

        Vector3 high_v3 = new Vector3(0f, 0.2f, 0f);
        if ( isStarGame_b )
        {
            high_v3.y = 0.9f;
        }
        GameObject xingbaoTmp = SceneControl.Instance.LoadParticeResEffect("prefab", particleStr);
        Transform xingbaoTr = xingbaoTmp.transform;
        xingbaoTr.parent = Pc.PlayerBody;
        Vector3 temV3 = Pc.PlayerBody.position;

        xingbaoTr.position = temV3 + 0.95f * (star_tran.position - temV3) + high_v3; //为了解决效果跟着主角走的问题

        if ( isStarGame_b )
        {
            upZPos(xingbaoTr, -0.3f);
        }

        //小游戏的时候特殊处理
        if ( isStarGame_b )
        {
            PlayStarGameParticle(star_tran.position + high_v3, -0.3f);
        }
        else
        {
            GameObject guangTmp = SceneControl.Instance.LoadParticeResEffect("prefab", "Effects-guang");
            Transform guangTr = guangTmp.transform;
            guangTr.parent = Pc.PlayerBody;
            guangTr.position = star_tran.position + high_v3;
        }

        
        if (isAddStart_b) Pc.IncreaseStarEvent(isBigStar_b);
	}

    /// <summary>
    /// Shifts local z, leaving x and y as they are.
    /// </summary>
    private void upZPos(Transform tran , float z_f)
    {
        Vector3 pos_vec3 = tran.localPosition;
        pos_vec3.z += z_f;
        tran.localPosition = pos_vec3;
    }

    /// <summary>
    /// 获取金币的评率
    /// </summary>
    /// <returns>金币的评率</returns>
    public float getIncreaseStarRate()
    {
        // Fly counts as double stars too.
        float increase_rate = Game.GetInstance().TotalStarUpRate;

        if (Game.GetInstance().propsState == PropsState.DoubleStars || Game.GetInstance().propsState == PropsState.Fly)  //飞翔状态中的星星也是双倍
        {
            increase_rate *= 2; //双倍金星
        }
        return increase_rate;
    }

    /// <summary>
    /// Refreshed only every fifth frame, to limit panel lookups.
    /// </summary>
    private bool isShowloading_b = false;

    /// <summary>
    /// Moves the root forward only when no curve tween is running, adds run distance when no boss,
    /// no mini-game and no loading panel, shows a tip at each new 500 m (499 to 501 shows 500), and
    /// updates speed when the distance since the last death cut crosses a 50 m step (149 to 151
    /// crosses from step 2 to step 3).
    /// </summary>
    public void PlayerMoveAndCalculateSomething(bool isAddDistance_b = true)
    {
        if ( Time.frameCount % 5 == 0 )
        {
            isShowloading_b = UIManager.getInstance().isPanelActive("LoadingPanel");
        }

        if ( CurveState.None == curveState )
        {
            player.Translate(Game.GetInstance().MoveDirection * Game.GetInstance().moveSpeedState.getSpeed() * Time.deltaTime, Space.World);
        }


        // Measured before this frame's distance is added, so it can be compared with the value
        // taken afterwards.
        int temp_distance_py = (int)((Game.GetInstance().MoveDistance - Game.GetInstance().moveSpeedState.deathCutDistance_f) / 50);

        if ((BossControl.BC == null) &&
            isAddDistance_b && //增加距离的情况
            Game.GetInstance().funnyGameType == FunnyGame.None //不包括
            && isShowloading_b == false )  //加载界面显示的时候
        {
            //获取一个500米分之几的数值，并且在前后改变的时候提示玩家

            int former_Dis_i = (int)(Game.GetInstance().MoveDistance / 500);

            Game.GetInstance().AddMoveDistance(
                Game.GetInstance().moveSpeedState.getSpeed() * Time.deltaTime);
            int current_Dis_i = (int)(Game.GetInstance().MoveDistance / 500);
            if ( current_Dis_i > 0 && former_Dis_i != current_Dis_i )
            {
                MainScenePanel.Msp.ShowDisTips(current_Dis_i * 500);
            }
        }

        if ( null != SceneControl.Instance.m_missionControl )
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.RunDistance, Game.GetInstance().moveSpeedState.getSpeed() * Time.deltaTime);
        }

        if ( Game.GetInstance().propsState == PropsState.Resist )
        {
            DataManager.instance.ShieldDistNum ( Game.GetInstance().moveSpeedState.getSpeed() * Time.deltaTime ); //保护罩贡献
        }

        //增加游戏时间
        if (Game.GetInstance().playerState != PlayerState.Death)
        {
            // Play time stops counting while dead.
            Game.GetInstance().AddGamePlayTime(Time.deltaTime);
        }

        int cur_distance_py = (int)((Game.GetInstance().MoveDistance - Game.GetInstance().moveSpeedState.deathCutDistance_f) / 50);

        if ( MainScenePanel.Msp )
            MainScenePanel.Msp.ShowCurScore();


        if ( cur_distance_py > temp_distance_py ) //每跑过50米更新一次速度
        {
            Game.GetInstance().moveSpeedState.updateEffectSpeed(Game.GetInstance().MoveDistance);
        }
    }


    #region 活力加速--不用twcoop
    /// <summary>
    /// Raises base speed by one and removes every Highway subscriber, so it runs once per
    /// subscription.
    /// </summary>
    private void JustHighWay()
    {
        Game.GetInstance().moveSpeedState.baseSpeed_f++;
        Highway = null;
    }
    #endregion

    #region 【小游戏，Resist道具方法】

    /// <summary>
    /// Walks the bone names one level at a time, starting under the body, and stops at the first
    /// missing bone; only when the full path exists is the prefab attached there and found again by
    /// name for RemoveAttackGun.
    /// </summary>
    public void AddAttackGun(string str_hand)
    {
        string[] path_str = { "Bip001", "Bip001 Pelvis", "Bip001 Spine", "Bip001 Spine1", "Bip001 Neck",
                                "Bip001 L Clavicle", "Bip001 L UpperArm", "Bip001 L Forearm",
                                "Bip001 L Hand", "Bip001 L Finger0", "Bip001 L Finger01", "Bip001 L Finger02",
                                "Bone2014" };
        int path_len = path_str.Length;

        Transform p_tf = null;
        for ( int i = 0; i < path_len; i++ )
        {
            if ( null == p_tf )
            {
                p_tf = playerBody.Find(path_str[i]);
            }
            else
            {
                Transform tf_tmp = p_tf.Find(path_str[i]);
                p_tf = tf_tmp;
            }
            if ( null == p_tf ) { break; }
        }

        if ( null != p_tf )
        {
            SceneControl.Instance.ReconsResouceLoad("prefab", str_hand, p_tf,
                Vector3.zero, 0f);
            m_tfGun = p_tf.Find(str_hand); //取得枪的transform
        }
    }

    /// <summary>
    /// Safe to call with no gun; the field is cleared so a second call does nothing.
    /// </summary>
    public void RemoveAttackGun()
    {
        if ( null != m_tfGun )
        {
            Destroy(m_tfGun.gameObject);
            m_tfGun = null;
        }
    }
    #endregion


    #region 自由跑方法

    /// <summary>
    /// Removes any existing bullet component first so only one is attached.
    /// </summary>
    public void CreateBulletControl()
    {
        RemoveBulletControl();
        m_bulletControl = this.gameObject.AddComponent<BulletControl>();
    }

    /// <summary>
    /// Stops its timer before destroying it.
    /// </summary>
    public void RemoveBulletControl()
    {
        if ( m_bulletControl )
        {
            m_bulletControl.CloseTimer();
            DestroyObject(m_bulletControl);
            m_bulletControl = null;
        }
    }

    /// <summary>
    /// 去除所有的道具，Boss战模式
    /// </summary>
    public void RemoveAllProps()
    {
        // Throws the mount without a jump, then removes the gun and shield effect.
        SetPropsMountObj(null, false, true);

        //去除枪
        RemoveAttackGun();
        //去除保护罩特效
        DestroyResistEffect();
    }
    #endregion

    #region 自动控制方法
    /// <summary>
    /// Replaces any existing free-run component; MoveWithRunStateRun resets its timer on input.
    /// </summary>
    public void CreateFreeControl()
    {
        RemoveFreeControl();
        m_freeControl = this.gameObject.AddComponent<FreeControl>();
    }

    /// <summary>
    /// 去除自由跑控制
    /// </summary>
    public void RemoveFreeControl()
    {
        if ( m_freeControl )
        {
            m_freeControl.CloseInvoke();
            DestroyObject(m_freeControl);
            m_freeControl = null;
        }
    }

    /// <summary>
    /// 播放自由跑动画
    /// </summary>
    public void PlayFreeRunAnim()
    {
        // Only while Run is playing: picks Run_2 or Run_3 at about even odds, then queues Run
        // again.
        if ( PlayerAnimManager.Am.IsPlaying(AnimManagerBase.EnAnimState.Run) )
        {
            PlayerAnimManager.Am.StopCurrentAnim(AnimManagerBase.EnAnimState.Run);
            AnimManagerBase.EnAnimState en_tmp = AnimManagerBase.EnAnimState.Run_2;
            int rand_anim_num = UnityEngine.Random.Range(0, 100);
            if ( rand_anim_num % 2 == 1 )
            {
                en_tmp = AnimManagerBase.EnAnimState.Run_3;
            }
            PlayerAnimManager.Am.CrossFadeQueue(en_tmp, AnimManagerBase.EnAnimState.Run, 1f);
        }
    }
    #endregion

    public Transform GetCameraAnchor()
    {
        // Null if the body has no child of that name.
        Transform tempNull = Pc.PlayerBody.Find("CameraAnchor");
        return tempNull;
    }

    public Transform GetCameraLockAnchor()
    {
        return touchModeCameraLock_obj.transform;
    }

    /// <summary>
    /// Signed distance along the run direction, positive when tranself is ahead: moving Forword
    /// with tranself at z 12 and the body at z 10 gives 2.
    /// </summary>
    public float GetAxisDis(Transform tranself)
    {
        float val = 0;
        switch (Game.GetInstance().moveAxis)
        {
            case MoveAxis.Forword:
                val = tranself.position.z - playerBody.position.z;
                break;
            case MoveAxis.Back:
                val = playerBody.position.z - tranself.position.z;
                break;
            case MoveAxis.Left:
                val = playerBody.position.x - tranself.position.x;
                break;
            case MoveAxis.Right:
                val = tranself.position.x - playerBody.position.x;
                break;
            default:
                break;
        }
        return val;
    }

    /// <summary>
    /// Turns heightControl gravity off during the teleport, zeroes every local offset and rotation
    /// down the hierarchy, then restores physics, the collider and gravity.
    /// </summary>
    public void InitPlayerPos(Vector3 pos, Vector3 elu = default(Vector3))
    {
        heightControl.setIsUseUseGravity(false, true);
        player.position = pos;
        player.eulerAngles = elu;
        playerRigid.localPosition = Vector3.zero;
        playerRigid.localEulerAngles = Vector3.zero;
        playerBody.localPosition = Vector3.zero;
        playerBody.localEulerAngles = Vector3.zero;

        ResRigidbody();

        ResCapsuleCollider();
        heightControl.setIsUseUseGravity(true, true);
    }


    /// <summary>
    /// 点击菜单按钮方法
    /// </summary>
    public void MenuEvent()
    {
        // Resets the revive count and timescale, saves end-of-run data (end page only outside
        // missions), clears the scene and opens the character list.
        Game.GetInstance().ResureNumber = 0;
        Sound.getInstance().Play("voice_click");

        Time.timeScale = 1;

        if ( null == SceneControl.Instance.m_missionControl )
        {
            DataManager.instance.OnSaveEndPage();
        }
        DataManager.instance.OnSaveEndGameData();
        GameGiftControl.GetInstance().CleanGameGift();
        SceneControl.Instance.ResetUICameraMaskLayer();
        SceneControl.Instance.BackToMainClear();
        SceneControl.Instance.Clear();
        UIManager.getInstance().activePanel("InThePausePanel", false, false, false, false);
        UIManager.getInstance().activePanel("CharacterListPanel", true, false, false, false);
        CharacterListPanel.instance.ShowPanel1();
        ReturnKeyCallback.setIsRunning(false);

    }

    /// <summary>
    /// 游戏暂停方法
    /// </summary>
    public void PauseEvent()
    {
        // Sets timescale to 0, which InsSlowMotion leaves alone, and swaps the main panel for the
        // pause panel.
        if ( !ReturnKeyCallback.IsCanOpen() ) return;
        Sound.getInstance().Play("voice_pause");
        Time.timeScale = 0;
        UIManager.getInstance().activePanel("MainScenePanel", false, false, false, false);
        UIManager.getInstance().activePanel("InThePausePanel", true, false, false, false);
    }

    /// <summary>
    /// 游戏继续方法
    /// </summary>
    public void ContinueEvent()
    {
        // Only swaps the pause panel for the timer panel; the timescale is not changed here.
        Sound.getInstance().Play("voice_click");
        UIManager.getInstance().activePanel("InThePausePanel", false, false, false, false);
        UIManager.getInstance().activePanel("TimerPanel", true, false, false, false);
    }

    /// <summary>
    /// None lets the forward translation run; Turn and the spring states leave movement to path
    /// tweens, and CrossSpring also blocks input and survives landing.
    /// </summary>
    public enum CurveState
    {
        None = 0,
        Turn = 1,
        Spring = 2,
        CrossSpring = 3,
    }

    /// <summary>
    /// Side chosen for ModifyBodyInFly and the lane clamp; None means no side is waiting to be
    /// applied.
    /// </summary>
    private enum SidesState
    {
        None = 0,
        Left = 1,
        Right = 2,
        Middle = 3,
    }
}
