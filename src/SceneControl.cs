/*
 * Builds and runs an endless runner track: it loads config and saved data, prebuilds every track
 * piece of the chosen scene as a hidden object in sectionDic, then shows pieces one at a time at
 * AnchorPos as the player advances. Startup runs OnStart; StartGame then leads through
 * SectionsInfosParser, PreLoadSceneNameListParser, SectionProcessTor and
 * PreExecuteSectionsComplete, and each coroutine yields a frame per loaded item to move the
 * loading bar. During a run SectionWithSpeedParser picks the next view and obstacle from a
 * pre-simulated list, from special roads or from weighted random picks, while SetCurrentSection
 * and HidePreSection rotate the cur/pre/next references. Hidden pieces are parked at y = -300, and
 * several methods treat y < -100 as "not shown". Mission mode hands section choice to a
 * MissionSceneController, and boss mode parks the normal road and loops three straight views until
 * BattleBossExit restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 这是此段内容的描述： 
/// 场景控制器，负责生成赛道，速度，角度控制，摄像机控制，道具控制 
/// </summary> 
[AddComponentMenu("Baba/Scene/SceneControl")]
public class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Name of the active scene, set by SetSceneName from config; resource paths such as
    /// "task/&lt;name&gt;", special road names and the music name are built from it, so it must be
    /// set before any preload runs.
    /// </summary>
    public string CurSceneName { get; set; }
    /// <summary>
    /// Filled in OnStart; its Count bounds the wraparound in SetSceneName.
    /// </summary>
    List<string> sceneNameList = new List<string>();
    /// <summary>
    /// Ascending speed thresholds; the index of the first threshold that is &gt;= a speed is that
    /// speed's level (see DevideSpeedLevel).
    /// </summary>
    public int[] speedLevels { get; private set; }
    /// <summary>
    /// Last index of speedLevels, 7 with the eight thresholds from InitSpeedLevels; obstacles for
    /// randomly generated sections are always taken at this level.
    /// </summary>
    public int MaxSpeedLevel { get; private set; }
    // 记录圈数
    private int virSceneID;
    /// <summary>
    /// Singleton reference, assigned in Awake; if two instances wake, the later one wins.
    /// </summary>
    public static SceneControl Instance { get; private set; }

    /// <summary>
    /// Maps each SectionType to the view names of the current scene; rebuilt from config by
    /// SectionsInfosParser.
    /// </summary>
    Dictionary<SectionType, ViewInfo> viewDic = new Dictionary<SectionType, ViewInfo>();
    /// <summary>
    /// View name to a list with one ObstacleInfo per SpeedLevel value in enum order, so the list
    /// index equals the speed level passed to GetInfoFromObstacleDic.
    /// </summary>
    Dictionary<string, List<ObstacleInfo>> obstacleDic = new Dictionary<string, List<ObstacleInfo>>();
    /// <summary>
    /// Distance added per section type while PreLoadSceneNameListParser simulates the run.
    /// </summary>
    Dictionary<SectionType, float> lenghDic = new Dictionary<SectionType, float>();//不同类型赛道长度表

    //第一次加入游戏
    private int nonExtremeInfoIndex;
    /// <summary>
    /// Pre-simulated sequence of view/obstacle name pairs, consumed in order through
    /// nonExtremeInfoIndex by SectionWithSpeedParser; once it runs out, random picks take over.
    /// </summary>
    List<NonExtremeInfo> nonExtremeInfoList = new List<NonExtremeInfo>();
    /// <summary>
    /// Every loaded track piece keyed by its resource name. Lookups by transform name, as in
    /// GetSpecialSections and BattleBossEnter, assume the object's name matches its key;
    /// AddSectionDic keeps the first entry registered for a key.
    /// </summary>
    Dictionary<string, SectionInfo<IOptimize>> sectionDic = new Dictionary<string, SectionInfo<IOptimize>>();//赛道

    //最多三条
    public SectionInfo<IOptimize> curView { get; private set; }
    /// <summary>
    /// The view the player just left; SetCurrentSection shifts curView into it and HidePreSection
    /// parks it.
    /// </summary>
    private SectionInfo<IOptimize> preView;
    /// <summary>
    /// Set by SetCurrentSection; null while the player stands on a position that no obstacle piece
    /// matches.
    /// </summary>
    public SectionInfo<IOptimize> curObstacle { get; set; }
    private SectionInfo<IOptimize> preObstacle;
    /// <summary>
    /// World position where SectionWithSpeedParser and ForceNextSectionIsFork place the next view
    /// and obstacle; Clear resets it to zero.
    /// </summary>
    public Vector3 AnchorPos { get; set; }
    //锚点
    private SectionInfo<IOptimize> nextView;
    /// <summary>
    /// Obstacle of the coming section; GenMiniProp and OnCreateGift parent items to it so they
    /// appear ahead of the player.
    /// </summary>
    public SectionInfo<IOptimize> nextObstacle;

    /// <summary>
    /// The three straight views looped during a boss fight, null otherwise; HidePreSection skips
    /// parking them.
    /// </summary>
    private GameObject[] m_gBossRoad;

    /// <summary>
    /// Sections hidden by GetSpecialSections with their former position and rotation, restored and
    /// emptied by ResetSpecialSections.
    /// </summary>
    List<SpecialItemInfo> specialList = new List<SpecialItemInfo>();

    /// <summary>
    /// Start means the next preload adds the start road and LoadPlayer places the player on it;
    /// Game means a run is in progress.
    /// </summary>
    public enum GameState
    {
        None = 0,
        Start = 1,
        Game = 2
    }
    public GameState Gstate { get; set; }
    /// <summary>
    /// Count of straight sections shown since Clear; InsertSpecialRoad compares SectionNumber * 200
    /// with its distance table, and BossControl.IsNotLoadObstacles reads it.
    /// </summary>
    public int SectionNumber { get; set; }
    /// <summary>
    /// MoveDirection saved by GetSpecialSections and written back by ResetSpecialSections.
    /// </summary>
    public Vector3 LastMoveAxis { get; private set; }
    /// <summary>
    /// Set by ForceNextSectionIsFork after a boss; if the player takes that fork to the right, the
    /// scene's NewMap view is shown next. Taking it to the left clears the flag.
    /// </summary>
    public bool CanNewMap { get; private set; }

    //冲刺后获取存储下标
    public int FlyUpGetStarIndex { get; private set; }

    /// <summary>
    /// Obstacles currently shown, kept so the double-star state can be switched on all of them at
    /// once.
    /// </summary>
    public List<OreientationObstacle> m_showingOreientation = new List<OreientationObstacle>();

    /// <summary>
    /// Set of lightmap indexes seen on registered renderers; each key is stored as its own value.
    /// </summary>
    private Dictionary<int, int> m_dicLightMapIndex = new Dictionary<int, int>();

    /// <summary>
    /// Found in OnStart; its culling mask changes when a run starts and is set back by
    /// ResetUICameraMaskLayer.
    /// </summary>
    public Camera MainUICamara { get; set; }
    // 上一个使用角色0-3
    private int m_nLastRoldIndex = -1;

    /// <summary>
    /// -1 until SetSelectMissionIndex is called; StartMissionGame uses it for the mission's
    /// resource paths.
    /// </summary>
    private int m_nSelectMissionIndex = -1;

    /// <summary>
    /// Non-null only in mission mode; while it is set, SectionWithSpeedParser hands section
    /// placement to OnShowNextSection.
    /// </summary>
    public MissionSceneController m_missionControl { get; set; }

    /// <summary>
    /// Registers the singleton and loads config on wake, before OnStart and the parsers read
    /// ConfigGenetic.
    /// </summary>
    void Awake()
    {
        Instance = this;
        // 读取配置
        ConfigGenetic.GetInstance().LoadConfig();
    }

    // Use this for initialization 
    public void OnSceneStart()
    {
        // Entry point for startup; OnStart runs as a coroutine so it can spread its work over
        // frames.
        StartCoroutine(OnStart());
    }

    /// <summary>
    /// Steps depend on order: sceneNameList must be filled before SetSceneName, and speedLevels and
    /// lenghDic before any preload. InitLengthPool uses Dictionary.Add, so running OnStart twice on
    /// the same component would throw on duplicate keys.
    /// </summary>
    IEnumerator OnStart()
    {
        GameDataManager.getInstance().Load(); //读取数据
        // Lets one frame pass between loading saved data and applying its sound settings.
        yield return 0;
        Music.GetInstance().SetAllMusic(DataManager.instance.dataAI.isSoundClose);
        Sound.getInstance().SetAllSounds(DataManager.instance.dataAI.isSoundClose);
        // 加载音乐音效
        MainUICamara = GameObject.Find("UI Root/Camera").GetComponent<Camera>();

        ResourceConfig.loadFromLocal();
        sceneNameList = ConfigGenetic.GetInstance().GetSceneNames().ToList();
        // Starts at -1 so the first argument-less SetSceneName moves to index 0, or to the first
        // unlocked scene after it.
        virSceneID = -1;

        InitSpeedLevels();
        //初始化赛道预制
        InitLengthPool();
        //初始化参数
        InitParamers();

        ReturnKeyCallback script = this.gameObject.GetComponent<ReturnKeyCallback>();
        // Adds ReturnKeyCallback only when it is missing, so repeated starts don't stack
        // components.
        if (!(bool)script)
        {
            this.gameObject.AddComponent<ReturnKeyCallback>();
        }

        m_gBossRoad = null;

        UIGuideControl guide_control = transform.gameObject.GetComponent<UIGuideControl>();
        if (guide_control == null)
        {
            transform.gameObject.AddComponent<UIGuideControl>();
        }

        yield return 0;
        // Runs after another frame, once the components above exist.
        OnStartGrpFinish();

        SetSceneUnLock();

        UIManager.getInstance().activeHeartPanel(false);
    }

    /// <summary>
    /// On first launch, clears isFirst and enables vedioControl on "Main Camera" instead of opening
    /// the character list; later launches open the list directly.
    /// </summary>
    private void OnStartGrpFinish()
    {
        bool need_set = DataManager.instance.dataAI.isFirst;
        if (need_set)
        {
            DataManager.instance.dataAI.isFirst = false;

            GameObject go_mainCam = GameObject.Find("Main Camera");
            vedioControl vedio_cs = go_mainCam.GetComponent<vedioControl>();
            if (vedio_cs != null)
            {
                vedio_cs.enabled = true;
            }
        }
        else
        {
            OnOpenCharacterListPanel();
        }
    }

    public void OnOpenCharacterListPanel()
    {
        UIManager.getInstance().activePanel("CharacterListPanel", true, false, false, false);
    }

    /// <summary>
    /// Switches the iTween component on each item of the current obstacle on or off. It needs
    /// curObstacle's name in sectionDic and its Optimize to be an OreientationObstacle, which is
    /// what PreLoadSceneItem adds to Obstacle parts.
    /// </summary>
    public void OnCarPause(bool active)
    {
        if (curObstacle == null)
        {
            return;
        }
        SectionInfo<IOptimize> sectionInfo = sectionDic[curObstacle.Section.name];
        OreientationObstacle obstacle = sectionInfo.Optimize as OreientationObstacle;
        int num = obstacle.Items.Count;
        for (int i = 0; i < num; i++)
        {
            iTween itween = obstacle.Items[i].GetComponent<iTween>();
            if (!(bool)itween)
                continue;
            itween.enabled = active;
        }
    }

    // 判断是否需要更生场景
    void OnIsChangeRold()
    {
        // 判断是否有更新
        if (m_nLastRoldIndex != CharacterManager.instance.nowID)
        {
            // Reports the selected character's configured name only when nowID differs from the
            // last reported index; m_nLastRoldIndex starts at -1, so the first call always
            // reports.
            string str_name = CharacterManager.instance.characterList[CharacterManager.instance.nowID].characterConfigData.name;
            SdkMgr.GetMgr().OnUpdateKuGouRold(str_name);
        }
        m_nLastRoldIndex = CharacterManager.instance.nowID;
    }

    /// <summary>
    /// StartGameTrue yields at once, so OnIsChangeRold below runs before cached resources are
    /// cleared.
    /// </summary>
    public void StartGame()
    {
        LoadingPanel.GetIns(); //初始化
        StartCoroutine(StartGameTrue());

        OnIsChangeRold();
    }

    IEnumerator StartGameTrue()
    {
        yield return 0;
        ResourceHelper.ClearnAllCachedResources();

        // On the very first run the scene is forced to index 0, whatever virSceneID holds.
        if (DataManager.instance.GetIsFristRun())
        {
            DataManager.instance.SetIsFristRun(false);
            SetSceneName(0);
        }

        // StartMissionGame and NewPlayerGuide set the same mask value; ResetUICameraMaskLayer sets
        // a different one.
        MainUICamara.cullingMask = 512;
        Music.GetInstance().ChangeVolume(Music.MusicType.Back, 0f, 2f, 0f);

        // Builds the view and obstacle tables for the scene and goes on into preloading.
        SectionsInfosParser(CurSceneName);
    }

    private void NewPlayerGuide()
    {
        // Removes itself from SecLoadingPnl's callbacks, so each registration triggers it only
        // once.
        SecLoadingPnl.GetSlp().Remove(new EventDelegate.Callback(NewPlayerGuide));
        MainUICamara.cullingMask = 512;
        StartCoroutine(OpenGuideView());
    }

    IEnumerator OpenGuideView()
    {
        // Progress goes from 1/10 to 10/10, one step per frame; on the last step the guide is
        // created before 10/10 is shown.
        for (int i = 0; i < 10; i++)
        {
            if (i + 1 >= 10)
            {
                BasicOpGuide.GetBog();
            }
            LoadingPanel.GetIns().ShowLoadingProgress(i + 1, 10f, string.Empty);
            yield return 0;
        }
    }

    /// <summary>
    /// With id -1, advances virSceneID to the next unlocked scene and wraps at the end. Example
    /// with 5 scenes and virSceneID 4: it resets to -1, increments to 0, and keeps going to 1, 2
    /// and so on until unLock marks a scene open. A non-negative id is used as given.
    /// </summary>
    public void SetSceneName(int id = -1)
    {
        if (id < -1)
        {
            virSceneID = 0;
        }
        if (id == -1)
        {
            bool isFind = false;
            while (!isFind)
            {
                if (virSceneID >= sceneNameList.Count - 1)
                {
                    virSceneID = -1;
                }
                ++virSceneID;
                if (DataManager.instance.dataAI.unLock[virSceneID])
                {
                    isFind = true;
                }
            }
        }
        else
        {
            virSceneID = id;
        }
        CurSceneName = ConfigGenetic.GetInstance().GetScene(virSceneID).SceneName;
    }
    /// <summary>
    /// Used after a boss to name the scene reached through the new-map fork.
    /// </summary>
    public int GetNextSceneID()
    {
        int i = virSceneID + 1;
        if (!DataManager.instance.dataAI.unLock[i])
        {
            return 0;   //e.g,第五个场景后面没有开启，则在进入第五个场景时不创建第六个场景。
        }
        return i;
    }

    /// <summary>
    /// Unloads unreferenced assets and then forces a managed collection; Clear and
    /// PreLoadMissionSceneRes call it after dropping section objects.
    /// </summary>
    public void ActionGC()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    #region 生成赛道
    /// <summary>
    /// 初使化赛道长度
    /// </summary>
    void InitLengthPool()
    {
        // Turns and forks count 51.4 and straights 200. For example, straight, left, straight adds
        // up to 200 + 51.4 + 200 = 451.4 of simulated distance.
        lenghDic.Add(SectionType.Left, 51.4f);
        lenghDic.Add(SectionType.Right, lenghDic[SectionType.Left]);
        lenghDic.Add(SectionType.Fork, lenghDic[SectionType.Left]);
        lenghDic.Add(SectionType.Straight, 200);
    }
    #endregion

// 速度分解
void InitSpeedLevels()
    {
        // PreLoadSceneNameListParser stops simulating once speed passes the second-to-last value,
        // 23, so its sections use levels 0 to 6; level 7 is left for random generation.
        speedLevels = new int[] { 10, 11, 13, 15, 17, 20, 23, 24 };
        MaxSpeedLevel = speedLevels.Length - 1;
    }

    /// <summary>
    /// Resetting to Start makes the next preload add the start road; BackToMainClear calls this
    /// too.
    /// </summary>
    void InitParamers()
    {
        //游戏状态为游戏过程中，载入的场景为主要场景
        Gstate = GameState.Start;
    }

    /// <summary>
    /// For each SectionType, reads the scene's view names, then for each view reads one obstacle
    /// name list per SpeedLevel, and then starts the preload chain for the scene.
    /// </summary>
    public void SectionsInfosParser(string sceneName)
    {
        viewDic.Clear();
        SectionType[] enums = (SectionType[])Enum.GetValues(typeof(SectionType));
        foreach (SectionType item in enums)
        {
            ViewInfo viewInfo = new ViewInfo();
            int sectionType = (int)item;
            viewInfo.Names = ConfigGenetic.GetInstance().GetViewNames(CurSceneName, sectionType);
            viewInfo.InitIndexs();
            viewDic.Add(item, viewInfo);
            obstacleDic.Clear();

            int lenght = viewInfo.Names.Length;
            for (int i = 0; i < lenght; i++)
            {
                List<ObstacleInfo> obstacleInfoList = new List<ObstacleInfo>();
                // Enum order of SpeedLevel fixes the list index that GetInfoFromObstacleDic later
                // uses as the level.
                SpeedLevel[] levels = (SpeedLevel[])Enum.GetValues(typeof(SpeedLevel));//变速赛道种类表speedlevelpool
                foreach (SpeedLevel level in levels)
                {
                    ObstacleInfo obstacleInfo = new ObstacleInfo();
                    int obsLevel = (int)level;
                    obstacleInfo.Names = ConfigGenetic.GetInstance().GetObstacleNames(sceneName, sectionType, viewInfo.Names[i], obsLevel);
                    obstacleInfo.InitIndexs();
                    obstacleInfoList.Add(obstacleInfo);
                }
                obstacleDic.Add(viewInfo.Names[i], obstacleInfoList);
            }
        }
        //预加载场景赛道文件
        PreLoadSceneNameListParser(sceneName);
    }

    /// <summary>
    /// Tears down run-level objects: player, camera controller, boss, stars, pool contents and the
    /// mission controller. The static references are nulled so checks such as `if
    /// (PlayerControl.Pc)` in LoadPlayer see no player on the next run.
    /// </summary>
    public void BackToMainClear()
    {
        //清楚冲刺点击位置索引
        FlyUpGetStarIndex = 0;
        Destroy(PlayerControl.Pc.Player.gameObject);
        PlayerControl.Pc = null;
        Destroy(MainCameControl.Mc);
        MainCameControl.Mc = null;
        PlayerAnimManager.Am = null;
        if (BossControl.BC)
        {
            BossControl.BC.GetBossView().RemoveBoss();
            Destroy(BossControl.BC.GetBossView());
            Destroy(BossControl.BC);
            BossControl.BC = null;
        }
        StarMgr.GetInstance().Enable(false);
        //清空对象池，释放内存
        ObjectPool.GetInstance().Clear();
        InitParamers();

        if (m_missionControl != null)
        {
            m_missionControl.RemoveMissionScene();
            m_missionControl = null;
        }
    }

    /// <summary>
    /// 清空资源
    /// </summary>
    public void Clear()
    {
        // 20150609 飘的问题
        AnchorPos = Vector3.zero;
        // Resets the anchor and the game's map data before the section state below.
        Game.GetInstance().InitDataChangeMap();

        // Zeroing these restarts the special-road distance table and the pre-simulated list from
        // the beginning.
        SectionNumber = 0;
        nonExtremeInfoIndex = 0;

        preView = null;
        preObstacle = null;
        curView = null;
        curObstacle = null;
        nextView = null;
        nextObstacle = null;
        m_showingOreientation.Clear();

        nonExtremeInfoList.Clear();

        specialList.Clear();
        m_dicLightMapIndex.Clear();

        // Destroys every loaded section object before the dictionary drops its references to them.
        if (sectionDic != null && sectionDic.Count > 0)
        {
            foreach (var item in sectionDic.Values)
            {
                Destroy(item.Section);
            }
        }
        sectionDic.Clear();

        ActionGC();
        ResourceHelper.ClearnAllCachedResources();
    }

    private void PreLoadSceneNameListParser(string sceneName)
    {
        //清空
        Clear();
        //初始赛道（直线）
        SectionType sectionType = SectionType.Straight;
        //定义预制赛道上的百分比幅度
        int[] speedLevelPool = speedLevels;
        // Only a starting value; the loop reads the speed again for each simulated distance.
        float speed = Game.GetInstance().moveSpeedState.getSpeed();

        //  在赛道上前进的最小距离
        float accDis = 0;
        bool hasHitMax = false;

        // Simulates a run. Each pass reads the speed at accDis, picks a view and an obstacle for
        // that speed level, and advances accDis by the section length; it exits only when the
        // speed exceeds the threshold below.
        while (true)
        {
             
            //获取速度（速度受到道具影响）
            speed = Game.GetInstance().moveSpeedState.getRuleEffectSpeed(accDis);

            //当速度达到最大则停止赛道的获取
            if (speed > speedLevelPool[speedLevelPool.Length - 2])
            {
                //赛道锁
                hasHitMax = true;
                // speedLevelPool[Length - 2] is 23 with the default table, so the loop ends once
                // the simulated speed passes 23.
                nonExtremeInfoList.TrimExcess();
                break;
            }

            //创建赛道对象
            NonExtremeInfo nonExtremeInfo = new NonExtremeInfo();
            //分析赛道速度等级（0，1，2，3，4，5 ...）
            int speedLevel = DevideSpeedLevel(speedLevelPool, speed);
            // Example: speed 12 gives index 2, since 13 is the first threshold >= 12. -1 can't
            // occur here because speeds above 23 already ended the loop; the clamp also caps the
            // level at 6.
            speedLevel = Mathf.Clamp(speedLevel, 0, speedLevelPool.Length - 2);

            //获取路面赛道
            string viewName = viewDic[sectionType].GetName();
            //根据路面赛道名称和被分析的速度等级获取当前赛道名称
            string obstacleName = GetNameFromObstacleDic(viewName, speedLevel);
            //第一次加载第10段直线（直线赛道上随机，保证可以换弯道）
            if (sectionType == SectionType.Straight)
            {
                // Straight views are picked again until one has an obstacle at this speed level;
                // other types accept an empty obstacle name, which AddSectionDic then ignores.
                while (string.IsNullOrEmpty(obstacleName))
                {
                    viewName = viewDic[sectionType].GetName();
                    obstacleName = GetNameFromObstacleDic(viewName, speedLevel);
                }
            }

            nonExtremeInfo.ViewName = viewName;
            // Registers both names so SectionProcessTor instantiates them; names already present
            // are skipped.
            AddSectionDic(viewName, PartType.View, sectionType);
            nonExtremeInfo.ObstacleName = obstacleName;
            AddSectionDic(obstacleName, PartType.Obstacle, sectionType);
            //完成赛道赛道类文件的创建并添加到赛道链表中
            nonExtremeInfoList.Add(nonExtremeInfo);

            //根据当前赛道类型更新在当前赛道所走的偏移量
            accDis += lenghDic[sectionType];
            //随机赛道 直线或弯道随机一个
            sectionType = RandomNextSectionType(sectionType);
        }

        // Registers every view and its level-7 obstacles, since SectionWithSpeedParser draws from
        // these once the pre-simulated list is used up.
        if (hasHitMax)
        {
            //可能有精英道路，在字典中都添加上
            foreach (var item in viewDic)
            {
                int length = item.Value.Names.Length;
                for (int i = 0; i < length; i++)
                {
                    string viewName = item.Value.Names[i];
                    AddSectionDic(viewName, PartType.View, item.Key);
                    // Null when the view has no entry in obstacleDic, in which case only the view
                    // is registered.
                    ObstacleInfo obstacleInfo = GetInfoFromObstacleDic(viewName, MaxSpeedLevel);
                    if (obstacleInfo == null)
                    {
                        continue;
                    }
                    int length1 = obstacleInfo.Names.Length;
                    for (int j = 0; j < length1; j++)
                    {
                        AddSectionDic(obstacleInfo.Names[j], PartType.Obstacle, item.Key);
                    }
                }
            }
        }

        // 游戏界面（清除的为灰色路面）
        AddSectionDic(ConfigGenetic.GetInstance().GetScene(CurSceneName).NewMap, PartType.NewMap, SectionType.Straight);
        // The start road is added only for a fresh run (Gstate Start), and FnishStartRoad is reset
        // with it.
        if (Gstate == GameState.Start)
        {
            AddSectionDic(ConfigGenetic.GetInstance().GetScene(CurSceneName).StartName, PartType.Start, SectionType.Straight);
            Game.GetInstance().FnishStartRoad = false;
        }

        //特殊路段的添加
        int maxSpecialNumber = 6;
        string specialName = string.Empty;
        for (int i = 0; i < maxSpecialNumber; i++)
        {
            specialName = CurSceneName.ToLower() + "special00" + i;
            AddSectionDic(specialName, PartType.Obstacle, SectionType.Straight);
        }

        // Loading starts only after every key is registered.
        StartCoroutine(SectionProcessTor());
    }
    /// <summary>
    /// Total progress steps = sections + star games + 6 fly pieces + 6 tool prefabs. Example: 40
    /// sections and 3 star entries give 55 steps.
    /// </summary>
    IEnumerator SectionProcessTor()
    {
        // Keys are copied to an array so the loop can yield between items.
        string[] keys = sectionDic.Keys.ToArray();
        int length = keys.Length;
        int n_flyCount = FlyUpGetStarControl.m_gStarInfo.Length;
        int n_planeCount = 6;
        string[] g_strToolName = new string[]{"player_father_xiaozhi", "player_father_jiaoshoubaba"
             ,"player_father_laoguo", "player_father_wangdao", "player_father_liangge", "player_father_xiaotian"};
        int n_toolCount = g_strToolName.Length;
        int n_allPerc = length + n_flyCount + n_planeCount + n_toolCount;
        int n_curPerc = 0;
        string str_path = "task/" + CurSceneName.ToLower();
        for (int i = 0; i < length; i++)
        {
            string key = keys[i];
            PreLoadSceneItem(key, str_path);

            yield return null;
            n_curPerc++;
            LoadingPanel.GetIns().ShowLoadingProgress(n_curPerc, n_allPerc, string.Empty);
        }

        GameObject go_flyTemp = null;
        for (int i = 0; i < n_planeCount; i++)
        {
            // Creates the six fly-mode straight pieces "flystraight0" to "flystraight5" and hands
            // them to FlyViewControl.
            go_flyTemp = GameSceneControl.GetInstance().OnCreateGameScene("task/fly", "flystraight" + i);
            FlyViewControl.GetInstance().AddFlyView(go_flyTemp);
            yield return null;
            n_curPerc++;
            LoadingPanel.GetIns().ShowLoadingProgress(n_curPerc, n_allPerc, string.Empty);
        }

        // Star game scenes are kept in the static m_gStarInfo, so they are built only once per
        // process; later loads just move the bar by n_flyCount.
        if (FlyUpGetStarControl.m_gStarInfo[0] == null)
        {
            for (int i = 0; i < n_flyCount; i++)
            {
                // (i + 01) is i + 1, so names run "stargame001", "stargame002" and so on.
                GameSceneControl.GetInstance().OnCreateStarGameScene("task/stargame", "stargame00" + (i + 01));
                FlyUpGetStarControl.m_gStarInfo[i] = GameSceneControl.GetInstance().GetStarInfoList();
                yield return null;
                n_curPerc++;
                LoadingPanel.GetIns().ShowLoadingProgress(n_curPerc, n_allPerc, string.Empty);
            }
        }
        else
        {
            yield return null;
            n_curPerc += n_flyCount;
            LoadingPanel.GetIns().ShowLoadingProgress(n_curPerc, n_allPerc, string.Empty);
        }

        // Loading and at once returning these to the pool fills ObjectPool, so later LoadResObject
        // calls with the same names get a pooled instance.
        GameObject go_kongLong = Instance.LoadResObject("prefab", "child_anjila");
        UnLoadResObject(go_kongLong, "child_anjila");
        GameObject go_plane = Instance.LoadResObject("prefab", "child_haimi");
        UnLoadResObject(go_plane, "child_haimi");

        GameObject go_toolTemp = null;
        for (int i = 0; i < n_toolCount; i++)
        {
            go_toolTemp = Instance.LoadResObject("prefab", g_strToolName[i]);
            // A tool prefab that fails to load doesn't advance the progress count.
            if (go_toolTemp != null)
            {
                UnLoadResObject(go_toolTemp, g_strToolName[i]);
                yield return null;
                n_curPerc++;
                LoadingPanel.GetIns().ShowLoadingProgress(n_curPerc, n_allPerc, string.Empty);
            }
        }

        StartCoroutine(PreExecuteSectionsComplete());
    }
    IEnumerator PreExecuteSectionsComplete()
    {
        // Restores normal time before the run begins, then shows the main panel and the player.
        Time.timeScale = 1;
        UIManager.getInstance().activePanel("MainScenePanel");
        LoadPlayer();
        yield return null;
        // Places the first section with zero rotation; curView is null after Clear, so no anchor
        // adjustment runs for a previous section.
        SectionWithSpeedParser(Vector3.zero);
        // 锚点移动到下一个出生点
        nextView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.End);
        Music.GetInstance().Stop(Music.MusicType.Back);
        string bgm = "voice_" + CurSceneName.ToLower() + "bgm";
        Music.GetInstance().Play(Music.MusicType.Back, bgm, true);

        StarMgr.GetInstance().Enable(true);
        // Set last, so every step above runs while the state is still Start.
        Gstate = GameState.Game;
    }

    private void LoadMainPanel()
    {
        // Does nothing if the main panel already exists.
        if (MainScenePanel.Msp)
        {
            return;
        }
        UIManager.getInstance().activePanel("MainScenePanel");
    }

    // Modify character skin
    public void SetUpdataPlayerSkin(SkinnedMeshRenderer[] g_skins, int n_index, int n_level)
    {
        // Material folder per character, indexed by n_index, so n_index must be 0 to 8.
        string[] g_strMatDes = new string[]{"CurvedNoShadow", "CurvedAlphaCutout", "CurvedAlphaCutout", "CurvedAlphaCutoutCullOff",
        "CurvedAlphaCutout", "CurvedNoShadow", "CurvedAlphaCutoutCullOff", "CurvedNoShadow", "CurvedAlphaCutoutCullOff"};

        // Above level 5, each matching material is swapped for its "_lv" variant.
        if (n_level > 5)//Check whether to use the intensive materials
        {
            if (g_skins != null)
            {
                int n_curLayer = g_skins.Length;
                for (int i = 0; i < n_curLayer; i++)//All skinnedMeshRenderers
                {
                    SkinnedMeshRenderer skinth = g_skins[i];
                    string str_oriMatName = skinth.sharedMaterial.name;
                    // Example: material "player_goose_1" with n_index 1 loads
                    // "Materials/CurvedAlphaCutout/player_goose_1_lv". "player_goose_2" and names
                    // already containing "_lv" are left alone, so running this twice doesn't swap
                    // again.
                    if (str_oriMatName.Contains("player_goose_")
                        && !str_oriMatName.Equals("player_goose_2")
                        && !str_oriMatName.Contains("_lv"))
                    {
                        string str_newNameTemp = str_oriMatName + "_lv";//all need to be modified materials use string_lv
                        string str_uriTemp = "Materials/" + g_strMatDes[n_index] + "/" + str_newNameTemp;
                        // skinth is declared inside the loop, so each callback assigns the new
                        // material to its own renderer.
                        ResourceHelper.Instantiate(str_newNameTemp, str_uriTemp, delegate (string name, UnityEngine.Object res)
                        {
                            Material material_newLv = Instantiate(res) as Material;
                            material_newLv.name = str_newNameTemp;
                            skinth.material = material_newLv;
                        }, true, false);
                    }
                }
            }
        }
    }

    // Load player
    public void LoadPlayer(string str_startView = null)
    {
        // Missions pass their own start view; the normal run uses the scene's configured
        // StartName.
        string mName_startView = string.Empty;
        if (str_startView != null)
        {
            mName_startView = str_startView;
        }
        else
        {
            mName_startView = ConfigGenetic.GetInstance().GetScene(CurSceneName).StartName;
        }

        // An existing player is moved instead of rebuilt; otherwise a new one is created on the
        // start road.
        if (PlayerControl.Pc)
        {
            //当赛道回到起点时重设人物坐标
            Vector3 mPos = Vector3.zero;
            if (Gstate == GameState.Game)
            {
                // During a run the player goes back to z 0.2. From Start, the start road is placed
                // at the origin, the player goes to z -39, and WaitToUpdate fires one second
                // later. In any other state the player goes to zero.
                mPos = new Vector3(0f, 0f, 0.2f);
            }
            else if (Gstate == GameState.Start)
            {
                Gstate = GameState.Game;
                StartCoroutine(WaitToUpdate());
                mPos = new Vector3(0, 0, -39f);
                SetSectionPosAndEulur(GetSectionFromDic(mName_startView), Vector3.zero, Vector3.zero);
            }
            PlayerControl.Pc.InitPlayerPos(mPos);
            MainCameControl.Mc.FollowPlayer();
            PlayerControl.Pc.SetBlinkSuperManEvnetCoroutine(false);
            Music.GetInstance().ChangeVolume(Music.MusicType.Back, 0.4f, 2f, 0f);
        }
        else
        {
            SetSectionPosAndEulur(GetSectionFromDic(mName_startView), Vector3.zero, Vector3.zero);
            // Prefab name is "player_goose_<character index>", loaded through the pool-aware
            // helper.
            GameObject player = UseResourceHelperLoad("player", "player_goose_" + CharacterManager.instance.nowID);

            // 根据等级更新人物光效皮肤
            int n_chaIndex = CharacterManager.instance.nowID;
            SkinnedMeshRenderer[] g_skins = player.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
            int n_level = CharacterListPanel.instance.characterArr[n_chaIndex].level;
            SetUpdataPlayerSkin(g_skins, n_chaIndex, n_level);

            // A new player starts at z -39.5 on the start road, which was just placed at the
            // origin.
            player.transform.position = new Vector3(0f, 0f, -39.5f);
            Transform trans = player.transform.Find("playerRigid/playerBody");
            // Controllers are attached to the "playerRigid/playerBody" child, so that path must
            // exist in every player prefab.
            trans.gameObject.AddComponent<PlayerAnimManager>();
            trans.gameObject.AddComponent<PlayerControl>();
        }
    }

    IEnumerator WaitToUpdate()
    {
        // Waits one real-time second, under the current timeScale, before calling the player's own
        // WaitToUpdate.
        yield return new WaitForSeconds(1f);
        PlayerControl.Pc.WaitToUpdate();
    }

    /// <summary>
    /// 添加赛道
    /// </summary>
    public void AddSectionDic(string key, PartType partType, SectionType sectionType, IOptimize optimize = null, GameObject obj = null)
    {
        // Empty keys and keys already present are ignored, so the first registration decides a
        // key's PartType and SectionType.
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        //赛道中不含赛道段
        if (sectionDic.ContainsKey(key))
        {
            return;
        }
        // The GameObject and Optimize are usually null here; PreLoadSceneItem fills them when the
        // piece is loaded.
        sectionDic.Add(key, new SectionInfo<IOptimize>(partType, sectionType, obj, optimize));
    }

    /// <summary>
    /// 设置下一个赛道的属性
    /// </summary>
    /// <param name="preSectionEluer">pre section eluler.</param>
    public void SectionWithSpeedParser(Vector3 preSectionEluer)
    {
        // While a boss exists, no new section is placed; the boss roads are moved by
        // OnAddBossNextRoad instead.
        if (null != BossControl.BC)
        {
            return;
        }
        // In mission mode the mission controller decides the next pieces.
        if (null != m_missionControl)
        {
            OnShowNextSection();
            return;
        }

        string nextViewName = string.Empty;
        string nextObstacleName = string.Empty;
        if (curView != null)
        {
            switch (curView.SectionType)
            {
                case SectionType.Fork:
                    // The player's local x decides the branch: x <= 0 turns left (-90 degrees), x
                    // > 0 turns right (+90).
                    float curPlayerPosX = PlayerControl.Pc.PlayerBody.localPosition.x;
                    //根据角色位置（左右）判断岔道
                    if (curPlayerPosX <= 0)
                    {
                        preSectionEluer.y -= 90;
                        curView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.EndLeft);
                        CanNewMap = false;
                    }
                    else if (curPlayerPosX > 0)
                    {
                        preSectionEluer.y += 90;
                        curView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.EndRight);
                        //至此表示角色准备走新地图开辟的道路
                        if (CanNewMap)
                        {
                            nextViewName = ConfigGenetic.GetInstance().GetScene(CurSceneName).NewMap;
                            nextView = GetSectionFromDic(nextViewName);
                            // 在锚点生成
                            SetSectionPosAndEulur(nextView, AnchorPos, preSectionEluer);
                            CanNewMap = false;
                            return;
                        }
                    }
                    break;
                case SectionType.Right:
                    preSectionEluer.y += 90;
                    curView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.End);
                    break;
                case SectionType.Left:
                    preSectionEluer.y -= 90;
                    curView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.End);
                    break;
                case SectionType.Straight:
                    curView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.End);
                    break;
                default:
                    break;
            }
        }

        // A special road takes priority over the pre-simulated and random picks.
        string[] specialObstalce = InsertSpecialRoad();
        //可能是boss路线或者特殊的（平坦）路线
        if (specialObstalce != null)
        {
            nextView = GetSectionFromDic(specialObstalce[0]);
            nextObstacleName = specialObstalce[1];
            // Special roads count as straight sections toward the distance table.
            SectionNumber++;
        }
        else
        {
            //优先读取预生成的赛道数据
            if (nonExtremeInfoIndex < nonExtremeInfoList.Count)
            {
                // Uses the next pre-simulated pair; only straight views raise SectionNumber.
                nextViewName = nonExtremeInfoList[nonExtremeInfoIndex].ViewName;
                nextObstacleName = nonExtremeInfoList[nonExtremeInfoIndex].ObstacleName;
                ++nonExtremeInfoIndex;
                SectionType type = GetSectionFromDic(nextViewName).SectionType;
                if (type == SectionType.Straight)
                {
                    SectionNumber++;
                }
            }
            else
            {
                //随机新的赛道数据
                SectionType type = RandomNextSectionType(curView.SectionType);
                // Random generation: after a turn or fork the type is always Straight, otherwise
                // it is a weighted pick.
                if (type == SectionType.Straight)
                {
                    SectionNumber++;
                }
                // Views are picked again until the name differs from the current view. Each name
                // is a single object in sectionDic, so reusing it would move the piece the player
                // is on.
                while (true)
                {
                    nextViewName = viewDic[type].GetName();
                    if (nextViewName != curView.Section.name)
                    {
                        break;
                    }
                }
                //随机新赛道的难度 end
                nextObstacleName = GetNameFromObstacleDic(nextViewName, MaxSpeedLevel);
            }
            nextView = GetSectionFromDic(nextViewName);
        }

        // 相应的赛道数据进入预显示状态 ...
        SetSectionPosAndEulur(nextView, AnchorPos, preSectionEluer);

        // When the boss logic says obstacles should not load, the view's SectionBeginLogic is
        // flagged with m_bWillBoss instead of placing an obstacle.
        if (!BossControl.IsNotLoadObstacles(SectionNumber))
        {
            nextObstacle = GetSectionFromDic(nextObstacleName);
            SetSectionPosAndEulur(nextObstacle, AnchorPos, preSectionEluer);
            FlyViewControl.GetInstance().ShowNextView(nextObstacle);
        }
        else
        {
            string component_name = "SectionBeginLogic";
            Transform component_trans = nextView.Section.transform.Find(component_name);
            if (null != component_trans)
            {
                SectionBeginLogic component_script = component_trans.GetComponent<SectionBeginLogic>();
                if (null != component_script)
                {
                    component_script.m_bWillBoss = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns {view, obstacle} names when the coming section hits the next entry of the distance
    /// table, otherwise null; null also once all eight entries are used.
    /// </summary>
    private string[] InsertSpecialRoad()
    {
        int[] specialTimes = new int[] { 800, 1000, 2800, 3000, 5800, 6000, 8800, 9000 };
        if (Game.GetInstance().m_nSpecialRoadTimes >= specialTimes.Length)
        {
            return null;
        }

        string[] viewObstacle = new string[2];
        //判断下一条道路是否触发boss
        float curMoveDistance = Game.GetInstance().MoveDistance;
        // Example: with m_nSpecialRoadTimes 0, SectionNumber 4 gives 4 * 200 = 800 and triggers;
        // the next entry, 1000, triggers at SectionNumber 5, so specials come in consecutive
        // pairs.
        if (SectionNumber * 200 == specialTimes[Game.GetInstance().m_nSpecialRoadTimes])
        {
            {
                string preViewName = string.Empty;
                if (nonExtremeInfoIndex < nonExtremeInfoList.Count
                    && nonExtremeInfoIndex >= 0)
                {
                    preViewName = nonExtremeInfoList[nonExtremeInfoIndex].ViewName;
                }
                string viewStraight = string.Empty;
                //确保下一条路面与当前路面和将生成路面不同
                for (int i = 0; i < 3; i++)
                {
                    // Tries "<scene>viewstraight300" to "302" and keeps the first that is neither
                    // the current view nor the next queued view, so the special view isn't an
                    // object already on screen or about to be used.
                    viewStraight = CurSceneName.ToLower() + "viewstraight30" + i;
                    if (viewStraight != curView.Section.name
                        && viewStraight != preViewName)
                    {
                        viewObstacle[0] = viewStraight;
                        break;
                    }
                }

                // The first of a pair picks 0 or 1 at random and uses special000 or special002;
                // the second uses the matching odd name, special001 or special003.
                if (Game.GetInstance().m_nSpecialRoadTimes % 2 == 0)
                {
                    m_nLastSpecialIndex = UnityEngine.Random.Range(0, 2);
                    viewObstacle[1] = CurSceneName.ToLower() + "special00" + (m_nLastSpecialIndex * 2);
                }
                else
                {
                    viewObstacle[1] = CurSceneName.ToLower() + "special00" + (m_nLastSpecialIndex * 2 + 1);
                }

                Game.GetInstance().m_nSpecialRoadTimes++;
            }
        }
        // Null when not triggered, or when no candidate view name was free.
        if (viewObstacle[0] == null)
        {
            return null;
        }
        return viewObstacle;
    }

    /// <summary>
    /// Carries the random pick from the first special road of a pair to the second.
    /// </summary>
    private int m_nLastSpecialIndex = 0;

    /// <summary>
    /// After a boss, places the first Fork piece found at the anchor and sets CanNewMap, so a right
    /// turn there enters the new map.
    /// </summary>
    private void ForceNextSectionIsFork(Vector3 eulur)
    {
        // 是否可以显示新地图
        CanNewMap = true;
        // 锚点移动到下一个出生点
        curView.SectionAnchor.SetSectionAnchor(SectionAnchor.Anchor.End);
        nextView = sectionDic.Values.FirstOrDefault(s => s.SectionType == SectionType.Fork);
        // 在锚点生成
        SetSectionPosAndEulur(nextView, AnchorPos, eulur);
        if ((nonExtremeInfoIndex >= nonExtremeInfoList.Count))
        {
            return;
        }
        string nextViewName = nonExtremeInfoList[nonExtremeInfoIndex].ViewName;
        // If the next queued entry isn't straight it is skipped, so the forced fork is still
        // followed by a straight, as RandomNextSectionType requires after any non-straight piece.
        if (GetSectionFromDic(nextViewName).SectionType != SectionType.Straight)
        {
            nonExtremeInfoIndex++;
        }
    }

    /// <summary>
    /// 隐藏前一段赛道
    /// </summary>
    public void HidePreSection()
    {
        // Parks the previous obstacle and view; a gift parented to that obstacle is hidden first
        // so it doesn't travel with it.
        FlyViewControl.GetInstance().HidePreView(preObstacle);

        if (GameGiftControl.GetInstance().m_goGift != null
            && GameGiftControl.GetInstance().m_goGift.transform.parent == preObstacle.Section.transform)
        {
            GameGiftControl.GetInstance().OnHideGiftGameObject();
        }

        //坐标设置到固定位置，防止随机位置可能造成摄像机移动位置太远，不能再次跟踪人物
        SetSectionPos(preObstacle);
        bool isNotSetPreView = true;
        // Boss road views stay in place because they are reused in the boss loop.
        if (m_gBossRoad != null && preView != null)
        {
            int length3 = m_gBossRoad.Length;
            for (int i = 0; i < length3; i++)
            {
                if (m_gBossRoad[i] && preView.Section.name == m_gBossRoad[i].name)
                {
                    isNotSetPreView = false;
                    break;
                }
            }
        }
        if (isNotSetPreView)
        {
            SetSectionPos(preView);
        }
    }

    /// <summary>
    /// 在字典中获取赛道的信息
    /// </summary>
    /// <returns>The section from dic.</returns>
    /// <param name="key">Key.</param>
    public SectionInfo<IOptimize> GetSectionFromDic(string key)
    {
        // Returns null for an empty or unknown key, and SetSectionPos and SetSectionPosAndEulur
        // return early on null.
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }
        if (sectionDic == null)
        {
            return null;
        }
        if (!sectionDic.ContainsKey(key))
        {
            return null;
        }
        return sectionDic[key];
    }

    /// <summary>
    /// 根据记载的赛道类型隐藏游戏场景
    /// </summary>
    /// <param name="sectionInfo">GameObject.</param>
    /// <param name="posY">Position y.</param>
    public void SetSectionPos(SectionInfo<IOptimize> sectionInfo, float posY = -300)
    {
        if (sectionInfo == null)
        {
            return;
        }
        GameObject section = sectionInfo.Section;
        if (section == null)
        {
            return;
        }
        Vector3 pos = Vector3.zero;
        // Random.Range with ints excludes its upper bound, so x is -500 to 450 in steps of 50 and
        // z is -1000 to 900 in steps of 100.
        pos.x = UnityEngine.Random.Range(-10, 10) * 50;
        pos.z = UnityEngine.Random.Range(-10, 10) * 100;
        // -300 is below the y < -100 test that SetCurrentSection, GetSpecialSections and
        // BattleBossExit use to skip hidden pieces.
        pos.y = posY;
        section.transform.position = pos;
        if (sectionInfo.Optimize != null)
        {
            sectionInfo.Optimize.SetActive(false);
        }
    }

    /// <summary>
    /// 根据记载的赛道类型显示游戏场景
    /// </summary>
    /// <param name="sectionInfo">GameObject.</param>
    /// <param name="pos">Position.</param>
    /// <param name="eulur">Eulur.</param>
    public void SetSectionPosAndEulur(SectionInfo<IOptimize> sectionInfo, Vector3 pos, Vector3 eulur)
    {
        if (sectionInfo == null)
        {
            return;
        }
        GameObject section = sectionInfo.Section;
        if (section == null)
        {
            return;
        }
        // Shows the piece at the given world position and rotation, then activates its Optimize
        // component when one is attached.
        section.transform.position = pos;
        section.transform.eulerAngles = eulur;

        if (sectionInfo.Optimize != null)
        {
            sectionInfo.Optimize.SetActive(true);
        }
    }

    /// <summary>
    /// 根据路面赛道名称和速度等级名字表获取 速度等级名字
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="level">Level.</param>
    private ObstacleInfo GetInfoFromObstacleDic(string key, int level)
    {
        // The level indexes the per-SpeedLevel list built by SectionsInfosParser, so it must be
        // less than the number of SpeedLevel values.
        if (obstacleDic == null || obstacleDic.Count == 0)
        {
            return null;
        }
        if (!obstacleDic.ContainsKey(key))
        {
            return null;
        }
        if (obstacleDic[key] == null || obstacleDic[key].Count == 0)
        {
            return null;
        }
        return obstacleDic[key][level];
    }

    /// <summary>
    /// 根据路面赛道名称和速度等级名字表获取 速度等级名字
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="level">Level.</param>
    private string GetNameFromObstacleDic(string key, int level)
    {
        // An empty string means no obstacle; AddSectionDic ignores it and the straight retry loop
        // in PreLoadSceneNameListParser picks again on it.
        ObstacleInfo obstacleInfo = GetInfoFromObstacleDic(key, level);
        if (obstacleInfo == null)
        {
            return string.Empty;
        }
        return obstacleInfo.GetName();
    }

    /// <summary>
    /// 根据距离计算速度
    /// </summary>
    /// <returns>The speed.</returns>
    /// <param name="dis">Dis.</param>
    /// <param name="speedLevelDis">Speed level dis.</param>
    /// <param name="incSpeed">Inc speed.</param>
    private float CaculateSpeed(float dis, float speedLevelDis, float incSpeed)
    {
        // Speed = 8 + (floor(dis / speedLevelDis) + 1) * incSpeed. Example: dis 450, speedLevelDis
        // 200, incSpeed 1 gives 8 + (2 + 1) * 1 = 11.
        float retSpeed = 8;
        float indexOffSet = Mathf.Floor(dis / speedLevelDis);
        indexOffSet = indexOffSet + 1;
        retSpeed = retSpeed + indexOffSet * incSpeed;
        return retSpeed;
    }

    // 11 13 15 17 20
    private SpeedLevel SpeedLevelParser(float speed)
    {
        // Casts the fixed-band level to SpeedLevel, so the enum must have values for levels 0 to
        // 5.
        return (SpeedLevel)DevideSpeedLevel(speed);
    }

    private SpeedLevel SpeedLevelParser(int[] levels, float speed)
    {
        return (SpeedLevel)DevideSpeedLevel(levels, speed);
    }

    private int DevideSpeedLevel(float speed)
    {
        int speedLevel = 0;
        // Fixed bands: <= 9 is 0, <= 11 is 1, <= 13 is 2, <= 15 is 3, <= 17 is 4, <= 20 is 5.
        // Example: speed 14 gives 3.
        if (speed <= 9)
        {
            speedLevel = 0;
        }
        else if (speed <= 11)
        {
            speedLevel = 1;
        }
        else if (speed <= 13)
        {
            speedLevel = 2;
        }
        else if (speed <= 15)
        {
            speedLevel = 3;
        }
        else if (speed <= 17)
        {
            speedLevel = 4;
        }
        else if (speed <= 20)
        {
            speedLevel = 5;
        }
        return speedLevel;
    }

    private int DevideSpeedLevel(int[] levels, float speed)
    {
        // Returns the first index whose threshold is >= speed, or -1 when speed exceeds them all.
        // With the default table, speed 10 gives 0 and speed 23.5 gives 7.
        int index = -1;
        for (int i = 0; i < levels.Length; i++)
        {
            if (speed <= levels[i])
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Built lazily on first use and then reused for every pick.
    /// </summary>
    private WeightInfo weightInfo;//随机赛道，生成权重表
    //随机下一条赛道的类型
    private SectionType RandomNextSectionType()
    {
        if (weightInfo == null)
        {
            //在0到199的区间内随机，按所落区间决定下一条赛道的类型
            weightInfo = new WeightInfo(new WeightInfo.Weight[] {
                new WeightInfo.Weight((int)SectionType.Left,0,39),//左弯道40
                new WeightInfo.Weight((int)SectionType.Right,40,79),//右弯道40
                new WeightInfo.Weight((int)SectionType.Fork,80,99),//岔道20
                new WeightInfo.Weight((int)SectionType.Straight,100,199)});//直线100
        }
        // The returned key is the int value of the chosen SectionType.
        int typeSeed = weightInfo.GetWeightKey();
        SectionType retType = (SectionType)typeSeed;
        return retType;
    }

    // 随机下一条赛道的类型
    // 随机下一条赛道的类型  保证弯道必须接直线
    private SectionType RandomNextSectionType(SectionType sectionType)
    {
        if (sectionType != SectionType.Straight)
        {
            //当前是弯道，下一条必定是直线
            return SectionType.Straight;
        }
        return RandomNextSectionType();
    }

    /// <summary>
    /// Reuses a pooled instance when there is one, otherwise loads uri/prefabName. The result is
    /// whatever clone holds when Instantiate returns, so it is set only if the pool had an entry or
    /// the callback has already run.
    /// </summary>
    public GameObject UseResourceHelperLoad(string uri, string prefabName)
    {
        // 20150626 加近对象池的首轮遍历，上轮遍历的加载实例不可能为null
        GameObject clone = null;
        clone = ObjectPool.GetInstance().Get(prefabName);
        if (clone != null)
        {
            return clone;
        }

        StringBuilder sb = new StringBuilder(uri);
        sb.Append("/").Append(prefabName);
        //异步 + 缓存功能
        ResourceHelper.Instantiate(sb.ToString(), sb.ToString(), delegate (string name, UnityEngine.Object res)
        {
            clone = Instantiate(res) as GameObject;
            clone.transform.name = prefabName;
        }, true, false);
        return clone;
    }

    public void UseResourceHelperLoad(string uri, string prefabName
        , Transform parent, Vector3 localPos, Vector3 localEulur)
    {
        // Same load, then parented with local position and rotation.
        GameObject gameObj = UseResourceHelperLoad(uri, prefabName);
        Transform trans = gameObj.transform;
        trans.parent = parent;
        trans.localPosition = localPos;
        trans.localEulerAngles = localEulur;
    }

    /// <summary>
    /// The pool key is prefabName + add_name, so variants of one effect are pooled apart.
    /// </summary>
    public GameObject LoadParticeResEffect(string path, string prefabName, string add_name = null)
    {
        GameObject clone = null;
        string str_newName = prefabName;
        if (add_name != null)
        {
            str_newName += add_name;
        }
        if (ObjectPool.GetInstance())
        {
            clone = ObjectPool.GetInstance().Get(str_newName);
        }
        if (clone == null)
        {
            ResourceHelper.Instantiate(path + "/" + prefabName, path + "/" + prefabName, delegate (string name, UnityEngine.Object res)
            {
                clone = Instantiate(res) as GameObject;
                // Only fresh instances get ParticleAutoRemove; pooled ones already carry it.
                clone.AddComponent<ParticleAutoRemove>();
            }, true, false);
        }
        // The object is renamed to its pool key, matching the key UnLoadParticeResEffect puts it
        // back under.
        clone.transform.name = str_newName;
        return clone;
    }
    // Load res
    public GameObject LoadResObject(string path, string prefabName)
    {
        // Like LoadParticeResEffect but without a key suffix or auto-remove component.
        GameObject clone = null;
        string str_newName = prefabName;
        if (ObjectPool.GetInstance())
        {
            clone = ObjectPool.GetInstance().Get(str_newName);
        }
        if (clone == null)
        {
            ResourceHelper.Instantiate(path + "/" + prefabName, path + "/" + prefabName, delegate (string name, UnityEngine.Object res)
            {
                clone = Instantiate(res) as GameObject;
            }, true, false);
        }
        clone.transform.name = str_newName;
        return clone;
    }

    public void UnLoadParticeResEffect(GameObject obj, string keyName_str)
    {
        UnLoadResObject(obj, keyName_str);
    }

    public void UnLoadResObject(GameObject obj, string keyName_str)
    {
        // Detaching keeps the world transform, so the local rotation is saved first and written
        // back; the pooled object's world rotation then equals its former local rotation. It is
        // deactivated and stored under keyName_str.
        Transform trans = obj.transform;
        Vector3 v_eur = trans.localEulerAngles;
        trans.parent = null;
        trans.localPosition = Vector3.zero;
        trans.localEulerAngles = v_eur;
        obj.SetActive(false);
        ObjectPool.GetInstance().Add(keyName_str, obj);
    }
    // Recording a resource consumption
    // Return value is too costly
    public GameObject ReconsResouceLoad(string url, string mName, Vector3 pos)
    {
        // A pooled instance is returned as is; pos is applied only to a freshly created one.
        GameObject obj = ObjectPool.GetInstance().Get(mName);
        if (obj != null)
        {
            return obj;
        }
        ResourceHelper.Instantiate(url + "/" + mName, url + "/" + mName, delegate (string name, UnityEngine.Object res)
        {
            obj = Instantiate(res) as GameObject;
            obj.transform.name = mName;
            obj.transform.position = pos;
        }, true, false);
        return obj;
    }

    // No return value is better
    // Record a coin consumption
    public void ReconsResouceLoad(string url, string mName, Transform parent, Vector3 localPos,
        float scale_f = 0, bool isWorldPos_b = false)
    {
        //3、预计相同的路面或者障碍会反复出现在游戏中，可以在游戏初始化的时候对某些很可能经常反复出现的对象进行实例化。
        ResourceHelper.Instantiate(url + "/" + mName, url + "/" + mName, delegate (string name, UnityEngine.Object res)
        {
            // Always creates a new instance; this overload doesn't use the pool.
            GameObject obj = Instantiate(res) as GameObject;//实例化
            Transform trans = obj.transform;
            trans.name = mName;
            if (parent)
            {
                trans.parent = parent;
            }
            if (isWorldPos_b)
            {
                trans.position = localPos;
            }
            else
            {
                trans.localPosition = localPos;
            }
            // Copies the world rotation into the local one after parenting.
            trans.localEulerAngles = trans.eulerAngles;
            //缩放
            if (scale_f > 0.01f)
            {
                // Only scales above 0.01, so the default 0 keeps the prefab's scale; for example 2
                // doubles each axis.
                trans.localScale = new Vector3(trans.localScale.x * scale_f,
                                        trans.localScale.y * scale_f, trans.localScale.z * scale_f);
            }
        }, true, false);
    }

    /// <summary>
    /// Returns the existing component of type T, or adds one.
    /// </summary>
    public T AddScript<T>(GameObject obj) where T : MonoBehaviour
    {
        T script = obj.GetComponent<T>();
        if (!(bool)script)
        {
            script = obj.AddComponent<T>();
        }
        return script;
    }

    /// <summary>
    /// 收集星星（障可使收集星星变成两倍）
    /// </summary>
    public void CaptureStarWithPropState(SectionInfo<IOptimize> optimize, Vector3 localPos)
    {
        // Only the AbsorbStars prop acts: it starts the absorb coroutine on the obstacle's own
        // component, so it runs and stops with that object.
        if (optimize == null)
        {
            return;
        }
        GameObject obj = optimize.Section;
        if (obj == null)
        {
            return;
        }
        if (optimize.Optimize == null)
        {
            return;
        }
        OreientationObstacle oreiObstacle = optimize.Optimize as OreientationObstacle;

        switch (Game.GetInstance().propsState)
        {
            case PropsState.Fly:
                break;
            case PropsState.AbsorbStars:
                oreiObstacle.StartCoroutine(oreiObstacle.StartAbsorbStar());//后面阶段运行吸星
                break;
            case PropsState.DoubleStars:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The three current mini props; each call to GenMiniProp destroys them before making new ones.
    /// </summary>
    public Transform[] m_gTfSmallBox;

    // 生成小的道具
    public void GenMiniProp(float z)
    {
        if (curObstacle == null || curObstacle.Section == null)
        {
            return;
        }
        int[] xPos = new int[] { -1, 0, 1 };
        float zPos = z;
        bool isHandle = false;
        // Near the end of a section (z > 170), props go 20 units into the next obstacle when the
        // next view is straight, otherwise to z 200 on the current one.
        if (z > 170)
        {
            if (nextView.SectionType == SectionType.Straight)
            {
                isHandle = true;
                zPos = 20;
            }
            else
            {
                zPos = 200;
            }
        }

        if (m_gTfSmallBox != null)
        {
            int length = m_gTfSmallBox.Length;
            for (int i = 0; i < length; i++)
            {
                Destroy(m_gTfSmallBox[i].gameObject);
            }
            m_gTfSmallBox = null;
        }
        m_gTfSmallBox = new Transform[xPos.Length];

        for (int i = 0; i < xPos.Length; i++)
        {
            m_gTfSmallBox[i] = UseResourceHelperLoad("prefab", "item_daoju").transform;
            if (isHandle)
            {
                m_gTfSmallBox[i].parent = nextObstacle.Section.transform;
            }
            else
            {
                m_gTfSmallBox[i].parent = curObstacle.Section.transform;
            }
            m_gTfSmallBox[i].localPosition = new Vector3(xPos[i], 0, zPos);
            RaycastHit hit;
            Vector3 targetPos = m_gTfSmallBox[i].position + Vector3.up * 30;
            // Casts from 30 units above the prop, 40 units down, so it finds ground up to 10
            // below; it tries layer mask 16384 first and then any layer, and leaves the height
            // unchanged if both miss.
            if (Physics.Raycast(targetPos, Vector3.down, out hit, 40.0f, 16384))
            {
                m_gTfSmallBox[i].position = new Vector3(m_gTfSmallBox[i].position.x, hit.point.y
                    , m_gTfSmallBox[i].position.z);
            }
            else
            {
                if (Physics.Raycast(targetPos, Vector3.down, out hit, 40.0f))
                {
                    m_gTfSmallBox[i].position = new Vector3(m_gTfSmallBox[i].position.x, hit.point.y
                        , m_gTfSmallBox[i].position.z);
                }
            }
        }
    }

    /// <summary>
    /// Counts calls since the last gift; OnCreateGift spawns a gift only once this reaches 15.
    /// </summary>
    private int m_nGiftRoadCount;

    public void OnCreateGift()
    {
        if (curObstacle == null || curObstacle.Section == null)
        {
            return;
        }
        // Example: the first 15 calls only raise the counter from 0 to 15; the 16th call spawns a
        // gift if the next obstacle is straight, otherwise it waits for a later call.
        int maxRoadCount = Mathf.CeilToInt(15);
        if (m_nGiftRoadCount < maxRoadCount)
        {
            m_nGiftRoadCount++;
            return;
        }
        else
        {
            if (nextObstacle.SectionType == SectionType.Straight)
            {
                m_nGiftRoadCount = 0;
            }
            else
            {
                return;
            }
        }

        // Integer Random.Range excludes the upper bound, so z is 50 to 179.
        float zPos = UnityEngine.Random.Range(50, 180);
        int[] xPos = new int[] { -1, 0, 1 };
        int xRandom = UnityEngine.Random.Range(0, 2);
        Vector3 targetPos = new Vector3(xPos[xRandom], 0, zPos);
        if (GameGiftControl.GetInstance().m_goGift != null)
        {
            Destroy(GameGiftControl.GetInstance().m_goGift.gameObject);
            GameGiftControl.GetInstance().m_goGift = null;
        }
        GameGiftControl.GetInstance().m_goGift = Instance.UseResourceHelperLoad("prefab", "item_libao");
        GameGiftControl.GetInstance().m_goGift.transform.parent = nextObstacle.Section.transform;
        GameGiftControl.GetInstance().m_goGift.transform.localPosition = targetPos;
        RaycastHit hit;
        Vector3 middle = GameGiftControl.GetInstance().m_goGift.transform.position + Vector3.up * 30;
        Vector3 finalPos = Vector3.zero;
        // Snaps the gift to the ground under it; if both rays miss, finalPos stays Vector3.zero.
        if (Physics.Raycast(middle, Vector3.down, out hit, 40.0f, 16384))
        {
            finalPos = new Vector3(middle.x, hit.point.y, middle.z);
        }
        else
        {
            if (Physics.Raycast(middle, Vector3.down, out hit, 40.0f))
            {
                finalPos = new Vector3(middle.x, hit.point.y, middle.z);
            }
        }
        GameGiftControl.GetInstance().m_goGift.transform.position = finalPos;
    }

    /// <summary>
    /// 判断当前赛道
    /// </summary>
    /// <param name="pos">Position.</param>
    public void SetCurrentSection(Vector3 pos)
    {
        // Finds the shown pieces whose position equals pos, using Unity's Vector3 equality, which
        // allows tiny float error. A matching view shifts curView to preView; a matching obstacle
        // shifts curObstacle to preObstacle.
        bool isHandled = false;
        IEnumerator<SectionInfo<IOptimize>> iterator = sectionDic.Values.GetEnumerator();
        while (iterator.MoveNext())
        {
            SectionInfo<IOptimize> sectionInfo = iterator.Current;
            // Parked pieces (y < -100) are skipped.
            if (sectionInfo.Section.transform.position.y < -100)
            {
                //未显示障碍物
                continue;
            }
            if (sectionInfo.Section.transform.position == pos)
            {
                //通过当前位置判断
                if (sectionInfo.PartType == PartType.View)
                {
                    preView = curView;
                    curView = iterator.Current;
                }
                else if (sectionInfo.PartType == PartType.Obstacle)
                {
                    isHandled = true;
                    preObstacle = curObstacle;
                    curObstacle = iterator.Current;
                }
            }
        }
        // With no matching obstacle, the current one still moves to preObstacle so HidePreSection
        // parks it, and curObstacle becomes null.
        if (!isHandled)
        {
            preObstacle = curObstacle;
            curObstacle = null;
        }
        CaptureStarWithPropState(curObstacle, new Vector3(0, 0, 20));
    }

    public SectionType GetSectionType(string name)
    {
        // Throws KeyNotFoundException for a name not in sectionDic.
        return sectionDic[name].SectionType;
    }

    private void AddSpecialList(SectionInfo<IOptimize> section, Vector3 pos, Vector3 eulur)
    {
        if (section == null)
        {
            return;
        }
        GameObject obj = section.Section;
        if (obj == null)
        {
            return;
        }
        AddSpecialList(obj.transform, pos, eulur);
    }

    private void AddSpecialList(Transform trans, Vector3 pos, Vector3 eulur)
    {
        if (trans == null)
        {
            return;
        }
        SpecialItemInfo specialInfo = new SpecialItemInfo();
        specialInfo.Tranself = trans;
        specialInfo.Pos = pos;
        specialInfo.Eulur = eulur;
        specialList.Add(specialInfo);
    }

    private void SetSceneUnLock()
    {
        // Recomputes the NE_DB level from the stored NE value.
        UpdateNEDB();
    }

    public void UpdateNEDB()
    {
        // Example with attrList totals [0, 100, 300, 600]. NE 250: index 0 is skipped, index 1
        // matches (250 < 300), so tier 1's level is used. NE 700: nothing matches and the last
        // index sets NE_DB_max. An empty attrList keeps the stored value.
        int neDBLevel = DataManager.instance.dataAI.NE_DB;
        for (int i = 0; i < FixedNeManager.instance.attrList.Length; i++)
        {
            // Finds the first tier, from index 1 on, whose next tier's total is above NE; past the
            // last tier the level is NE_DB_max.
            if (i + 1 < FixedNeManager.instance.attrList.Length)
            {
                if (DataManager.instance.dataAI.NE < FixedNeManager.instance.attrList[i + 1].total && i != 0)
                {
                    neDBLevel = FixedNeManager.instance.attrList[i].level;
                    break;
                }
            }
            else
            {
                neDBLevel = DataManager.instance.dataAI.NE_DB_max;
            }

        }
        DataManager.instance.dataAI.NE_DB = neDBLevel;
    }

    // add mission mode, when start game, whether use Heart
    public void StartMissionGame(bool b_useHeart = true)
    {
        // Starts a mission run: shows the loading panel, reports the character, adds the mission
        // controller, starts preloading, records the level start and uses a heart when asked.
        UIManager.getInstance().activePanel("LoadingPanel");
        OnIsChangeRold();
        MainUICamara.cullingMask = 512;
        Music.GetInstance().ChangeVolume(Music.MusicType.Back, 0f, 2f, 0f);

        // The controller goes on the root object; its presence switches SectionWithSpeedParser
        // into mission mode.
        m_missionControl = transform.root.gameObject.AddComponent<MissionSceneController>();
        StartCoroutine(PreLoadMissionSceneRes(m_nSelectMissionIndex));

        // Level label is 1-based; index 0 becomes "第1关".
        DataEyeSDK.instance.LevelsBegin(Instance.GetSelectMissionIndex(), "第" + (Instance.GetSelectMissionIndex() + 1).ToString() + "关");

        if (b_useHeart)
        {
            DataManager.instance.dataAI.m_heartData.UseOneHeart();
        }
    }
    /// <summary>
    /// Mission preload: clears normal sections, registers the mission's views, obstacles, start and
    /// end pieces as Straight, loads each over one frame, then starts the run with a fixed speed.
    /// </summary>
    IEnumerator PreLoadMissionSceneRes(int n_missionIndex)
    {
        // Clear wipes sectionDic first, so only mission pieces are loaded below.
        Clear(); yield return null;
        m_missionControl.SetMissionItem(n_missionIndex);

        Dictionary<int, string> dic_viewResName = m_missionControl.GetMissionViewRes();
        Dictionary<int, string> dic_obstacleName = m_missionControl.GetMissionObstacleRes();
        foreach (var viewRes_item in dic_viewResName)
        {
            AddSectionDic(viewRes_item.Value, PartType.View, SectionType.Straight);
        }
        foreach (var obstacleRes_item in dic_obstacleName)
        {
            AddSectionDic(obstacleRes_item.Value, PartType.Obstacle, SectionType.Straight);
        }
        string str_startPath = "task/" + m_missionControl.GetMissionSceneViewPath();

        string str_startView = m_missionControl.GetMissionStartViewName();
        AddSectionDic(str_startView, PartType.Start, SectionType.Straight);
        string str_endView = m_missionControl.GetMissionEndViewName();
        AddSectionDic(str_endView, PartType.MissionEnd, SectionType.Straight);

        Game.GetInstance().FnishStartRoad = false;


        string[] keys = sectionDic.Keys.ToArray();
        int length = keys.Length;
        // Obstacles load from "task/stagegame/stage<index>"; every other part loads from
        // "task/<mission view path>".
        string str_obstaclePath = "task/stagegame/stage" + n_missionIndex;
        for (int i = 0; i < length; i++)
        {
            string key = keys[i];
            if (sectionDic[key].PartType == PartType.Obstacle)
            {
                PreLoadSceneItem(key, str_obstaclePath);
            }
            else
            {
                PreLoadSceneItem(key, str_startPath);
            }

            yield return null;
            // Progress is i + 1 of length, so the bar reaches full on the last item.
            LoadingPanel.GetIns().ShowLoadingProgress(i + 1, length, false);
        }

        UIManager.getInstance().activePanel("MainScenePanel");
        LoadPlayer(str_startView);
        // Shows the first mission section, and the end view when no section is left.
        OnShowNextSection();
        ActionGC(); yield return null;


        string bgm = "voice_" + m_missionControl.GetMissionSceneViewPath().ToLower() + "bgm";
        Music.GetInstance().Play(Music.MusicType.Back, bgm, true);

        StarMgr.GetInstance().Enable(true);

        UIManager.getInstance().activePanel("MissionProgressPanel");
        UIManager.getInstance().activePanel("LoadingPanel", false, false, false, false);
        // Missions run at the controller's fixed initial speed instead of the rule-based speed.
        Game.GetInstance().moveSpeedState.setIsUseFixSpeed(true, (int)m_missionControl.GetMissionInitSpeed());

        Gstate = GameState.Game;
    }
    /// <summary>
    /// Instantiates the piece and parks it, then attaches by PartType: View gets SectionAnchor and
    /// OreientationView, NewMap gets OreientationView, Obstacle gets OreientationObstacle. Start
    /// and MissionEnd get no Optimize component. The key must already be in sectionDic.
    /// </summary>
    private void PreLoadSceneItem(string str_key, string str_sceneName)
    {
        sectionDic[str_key].Section = GameSceneControl.GetInstance().OnCreateGameScene(str_sceneName, str_key);
        SetSectionPos(GetSectionFromDic(str_key));
        if (sectionDic[str_key].PartType == PartType.View)
        {
            sectionDic[str_key].SectionAnchor = AddScript<SectionAnchor>(sectionDic[str_key].Section);
            sectionDic[str_key].Optimize = AddScript<OreientationView>(sectionDic[str_key].Section);
            // Straight views get "SectionStraigtLogic" at local z 100 and "SectionBeginLogic" at z
            // 0, unless the prefab already has them.
            if (sectionDic[str_key].SectionType == SectionType.Straight)//直线
            {
                string component_name = "SectionStraigtLogic";
                string path = "SectionLogic";
                if (null == sectionDic[str_key].Section.transform.Find(component_name))
                {
                    GameObject temp = UseResourceHelperLoad(path, component_name);
                    temp.transform.parent = sectionDic[str_key].Section.transform;
                    temp.transform.localPosition = new Vector3(0, 0, 100);
                }
                string component_name2 = "SectionBeginLogic";
                if (null == sectionDic[str_key].Section.transform.Find(component_name2))
                {
                    GameObject temp = UseResourceHelperLoad(path, component_name2);
                    temp.transform.parent = sectionDic[str_key].Section.transform;
                    temp.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
        }
        else if (sectionDic[str_key].PartType == PartType.NewMap)
        {
            sectionDic[str_key].Optimize = AddScript<OreientationView>(sectionDic[str_key].Section);
        }
        else if (sectionDic[str_key].PartType == PartType.Obstacle)
        {
            sectionDic[str_key].Optimize = AddScript<OreientationObstacle>(sectionDic[str_key].Section);
        }
    }

    public void OnShowNextSection()
    {
        string[] sectionNameArr = m_missionControl.GetNextSectionName();
        int n_sectionIndex = m_missionControl.GetCurSectionIndex();
        Vector3 targetPos = Vector3.zero;
        // Mission sections are laid end to end along z; for example index 3 puts both pieces at z
        // 600.
        targetPos.z = n_sectionIndex * 200;

        // A null name pair means the mission has no sections left, so the end view is placed
        // instead.
        if (sectionNameArr == null)
        {
            string str_endName = m_missionControl.GetMissionEndViewName();
            sectionDic[str_endName].Section.transform.position = targetPos;
            if (sectionDic[str_endName].Optimize != null)
            {
                sectionDic[str_endName].Optimize.SetActive(true);
            }
            return;
        }
        string str_viewName = sectionNameArr[0];
        string str_obstacleName = sectionNameArr[1];

        sectionDic[str_viewName].Section.transform.position = targetPos;
        sectionDic[str_obstacleName].Section.transform.position = targetPos;

        if (sectionDic[str_viewName].Optimize != null)
        {
            sectionDic[str_viewName].Optimize.SetActive(true);
        }
        if (sectionDic[str_obstacleName].Optimize != null)
        {
            sectionDic[str_obstacleName].Optimize.SetActive(true);
        }
    }

    public void AddLightMapIndex(Renderer ren_input)
    {
        if (ren_input == null)
        {
            return;
        }
        // Negative lightmap indexes are skipped; each other index is recorded once.
        int n_curIndex = ren_input.lightmapIndex;
        if (n_curIndex < 0)
        {
            return;
        }
        if (!m_dicLightMapIndex.ContainsKey(n_curIndex))
        {
            m_dicLightMapIndex.Add(n_curIndex, n_curIndex);
        }
    }
    public int GetSelectMissionIndex()
    {
        return m_nSelectMissionIndex;
    }
    public void SetSelectMissionIndex(int n_index)
    {
        m_nSelectMissionIndex = n_index;
    }

    public void FlyUpGetStarEnter(bool force = false)
    {
        // BeforeEnterFlyUp runs only when the player rigid doesn't already carry
        // FlyUpGetStarControl, so a fly-up in progress isn't entered again.
        FlyUpGetStarControl fly_cs = PlayerControl.Pc.PlayerRigid.gameObject.GetComponent<FlyUpGetStarControl>();
        if (null == fly_cs)
        {
            PlayerControl.Pc.BeforeEnterFlyUp();
        }
    }

    // Battle the boss
    // Input Index
    // Preserving outside the road
    public void BattleBossEnter()
    {
        // Parks the normal road first, then lays three straight views end to end and disables
        // their section logic for the boss fight.
        GetSpecialSections();
        // Obtaining consecutive road
        List<string> visibleViewNameList = new List<string>();
        int length = viewDic[SectionType.Straight].Names.Length;
        for (int i = 0; i < length; i++)
        {
            string str_name = viewDic[SectionType.Straight].Names[i];
            if (str_name != null)
            {
                // Matching is by substring, so any straight view whose name contains "00", "01" or
                // "02" anywhere qualifies.
                if (str_name.Contains("00"))
                {
                    visibleViewNameList.Add(str_name);
                }
                else if (str_name.Contains("01"))
                {
                    visibleViewNameList.Add(str_name);
                }
                else if (str_name.Contains("02"))
                {
                    visibleViewNameList.Add(str_name);
                }
            }
        }

        // The first three matches are used, so at least three matching names are needed.
        m_gBossRoad = new GameObject[3];
        Transform beginStopTrans = null;
        Transform straightStopTrans = null;
        for (int i = 0; i < 3; i++)
        {
            string str_viewName = visibleViewNameList[i];
            if (str_viewName != null)
            {
                GameObject gameObj = sectionDic[str_viewName].Section;
                sectionDic[gameObj.name].Optimize.SetActive(true);
                // Lays the three views at z 0, 200 and 400 with zero rotation.
                gameObj.transform.position = Vector3.forward * i * 200;
                gameObj.transform.eulerAngles = Vector3.zero;
                m_gBossRoad[i] = gameObj;

                // Close the correlation
                beginStopTrans = m_gBossRoad[i].transform.Find("SectionBeginLogic");
                // Disables the begin and straight logic children so these views don't trigger
                // normal section handling during the fight.
                if ((bool)beginStopTrans)
                {
                    beginStopTrans.gameObject.SetActive(false);
                }
                straightStopTrans = m_gBossRoad[i].transform.Find("SectionStraigtLogic");
                if ((bool)straightStopTrans)
                {
                    straightStopTrans.gameObject.SetActive(false);
                }
            }
        }
        gameObject.AddComponent<BossControl>();
    }

    /// <summary>
    /// Locks forward movement, parks the current obstacle, and parks and records every other shown
    /// piece except Start and NewMap parts.
    /// </summary>
    public void GetSpecialSections()
    {
        // lock
        Game.GetInstance().moveSpeedState.isLockForward_b = true;
        if (curObstacle != null)
        {
            SetSectionPos(curObstacle);
            curObstacle = null;
        }
        IEnumerator<SectionInfo<IOptimize>> iterator = sectionDic.Values.GetEnumerator();
        while (iterator.MoveNext())
        {
            Transform objCurTrans = iterator.Current.Section.transform;
            if (objCurTrans.position.y < -100)
            {
                continue;
            }
            if (iterator.Current.PartType == PartType.Start
                || iterator.Current.PartType == PartType.NewMap)
            {
                continue;
            }
            AddSpecialList(objCurTrans, objCurTrans.position, objCurTrans.eulerAngles);
            SetSectionPos(GetSectionFromDic(objCurTrans.name));
        }

        // Saves the movement direction for ResetSpecialSections.
        LastMoveAxis = Game.GetInstance().MoveDirection;
    }

    /// <summary>
    /// Puts the recorded pieces back and reactivates them, then places the player 170 units along
    /// the saved axis from the current view's origin, with that view's rotation.
    /// </summary>
    public void ResetSpecialSections()
    {
        // 释放锁
        Game.GetInstance().moveSpeedState.isLockForward_b = true;
        IEnumerator<SpecialItemInfo> iterator = specialList.GetEnumerator();
        while (iterator.MoveNext())
        {
            iterator.Current.SetOrientation();
            sectionDic[iterator.Current.Tranself.name].Optimize.SetActive(true);
        }
        specialList.Clear();

        Vector3 sectionPos = curView.Section.transform.position;
        Vector3 playerPos = sectionPos + LastMoveAxis * 170;
        Vector3 playerEulur = curView.Section.transform.eulerAngles;
        PlayerControl.Pc.Player.eulerAngles = playerEulur;
        PlayerControl.Pc.Player.position = playerPos;

        Game.GetInstance().moveSpeedState.isLockForward_b = false;
        Game.GetInstance().MoveDirection = LastMoveAxis;
        PlayerControl.Pc.SetBlinkSuperManEvnetCoroutine(false);
    }

    /// <summary>
    /// Ends the fight: removes the boss, re-enables the boss roads' logic, parks every shown piece,
    /// restores the pre-boss road, and forces a fork into the next scene.
    /// </summary>
    public void BattleBossExit()
    {
        PlayerControl.Pc.m_bIsPlayingBoss = false;
        BossControl.BC.RemoveBossSence();
        Destroy(BossControl.BC);
        BossControl.InitBc();

        PlayerControl.Pc.SetBlinkSuperManEvnetCoroutine(false);

        if (m_gBossRoad != null)
        {
            Transform beginStopTrans = null;
            Transform straightStopTrans = null;
            int length = m_gBossRoad.Length;
            for (int i = 0; i < length; i++)
            {
                if (m_gBossRoad[i] == null)
                {
                    continue;
                }
                // Open association
                beginStopTrans = m_gBossRoad[i].transform.Find("SectionBeginLogic");
                if ((bool)beginStopTrans)
                {
                    beginStopTrans.gameObject.SetActive(true);
                }
                straightStopTrans = m_gBossRoad[i].transform.Find("SectionStraigtLogic");
                if ((bool)straightStopTrans)
                {
                    straightStopTrans.gameObject.SetActive(true);
                }
            }
        }
        m_gBossRoad = null;

        // m_gBossRoad is already null here, so the boss roads are parked along with everything
        // else shown.
        IEnumerator<SectionInfo<IOptimize>> iterator = sectionDic.Values.GetEnumerator();
        while (iterator.MoveNext())
        {
            Transform objCurTrans = iterator.Current.Section.transform;
            if (objCurTrans.position.y < -100)
            {
                continue;
            }
            SetSectionPos(GetSectionFromDic(objCurTrans.name));
        }

        // Places a "NewMapArrow" under the current view at local (1, 0.1, 200), turned 180
        // degrees.
        UseResourceHelperLoad("prefab", "NewMapArrow", curView.Section.transform
            , new Vector3(1.0f, 0.1f, 200), new Vector3(0, 180, 0));

        // Shows the scene bar for the next unlocked scene, or index 0 when that scene is locked.
        ChangeSceneBar.getInstance.goIn(GetNextSceneID());

        ResetSpecialSections();

        // Runs after ResetSpecialSections so the fork is placed relative to the restored current
        // view.
        ForceNextSectionIsFork(curView.Section.transform.eulerAngles);
    }

    public void OnAddBossNextRoad(int n_times)
    {
        // Selects which boss road to move: n_times 1 gives 0, 2 gives 1, 3 gives -1 which becomes
        // 2. That road moves to z 400 + n_times * 200, for example 1000 for n_times 3.
        int n_index = n_times % 3 - 1;
        if (n_index < 0)
        {
            n_index = 2;
        }
        if (m_gBossRoad != null)
        {
            GameObject beginStopTrans = m_gBossRoad[n_index];
            if (null != beginStopTrans)
            {
                Vector3 vTemp = beginStopTrans.transform.position;
                vTemp.z = 400 + n_times * 200;
                beginStopTrans.transform.position = vTemp;
            }
        }
    }

    /// <summary>
    /// Puts the three boss roads back at z 0, 200 and 400.
    /// </summary>
    public void OnReStarBossRoad()
    {
        if (m_gBossRoad != null)
        {
            int length = m_gBossRoad.Length;
            for (int i = 0; i < length; i++)
            {
                GameObject beginStopTrans = m_gBossRoad[i];
                if (null != beginStopTrans)
                {
                    Vector3 vTemp = beginStopTrans.transform.position;
                    vTemp.z = i * 200;
                    beginStopTrans.transform.position = vTemp;
                }
            }
        }
    }
    // List for updating road
    public void UpdateShowingOrieList(OreientationObstacle orei_value, bool b_active)
    {
        // Tracks shown obstacles; a newly shown one gets double stars when that prop is active,
        // and a removed one is switched back to single. Nothing is tracked when isUseStarless_b is
        // set.
        if (Game.GetInstance().isUseStarless_b)
        {
            return;
        }
        if (b_active)
        {
            m_showingOreientation.Add(orei_value);
            if (Game.GetInstance().propsState == PropsState.DoubleStars)
            {
                orei_value.SetStarsDouble(true);
            }
        }
        else
        {
            int n_count = m_showingOreientation.Count;
            if (n_count > 0)
            {
                m_showingOreientation.Remove(orei_value);
                orei_value.SetStarsDouble(false);
            }
        }
    }

    // When using, the List has all objects !=0
    public void SetShowingOrieListDouble(bool b_double)
    {
        // Applies the double-star flag to every tracked obstacle; skipped when isUseStarless_b is
        // set.
        if (Game.GetInstance().isUseStarless_b)
        {
            return;
        }
        int n_count = m_showingOreientation.Count;
        if (n_count > 0)
        {
            for (int i = 0; i < n_count; i++)
            {
                m_showingOreientation[i].SetStarsDouble(b_double);
            }
        }
    }

    public void ResetUICameraMaskLayer()
    {
        Instance.MainUICamara.cullingMask = 1537;
    }

    // Group resource load module
    public void PreLoadGameGrp_lxd(string str_grpName, string[] g_strUrl,
        onResourceGroupLoadFinish cb = null, onResourceGroupLoadUpdate update_cb = null)
    {
        // Loads a named group of URLs while driving the loading panel, and calls cb when the group
        // finishes.
        ResourceGroup ui = ResourceGroup.Create(str_grpName);
        if (ui != null)
        {
            int n_allCount = g_strUrl.Length;
            LoadingPanel.GetIns().ShowLoadingProgress(0, n_allCount, string.Empty);
            int i = 0;
            // Subscribes to ResourceGroup's static completion event, which shows full progress
            // before calling cb.
            ResourceGroup.creationCompleteCallback += delegate
            {
                LoadingPanel.GetIns().ShowLoadingProgress(n_allCount, n_allCount, true);
                if (cb != null)
                {
                    cb();
                }
            };

            for (i = 0; i < n_allCount; i++)
            {
                ui.AddResource(g_strUrl[i]);
            }

            ui.InitializeAndLoad(null, delegate (string id_str, float up)
            {
                // Maps group progress into 1..n_allCount; for example n_allCount 5 and up 0.5
                // shows 0.5 * 4 + 1 = 3 of 5.
                LoadingPanel.GetIns().ShowLoadingProgress(up * (n_allCount - 1) + 1, n_allCount, true);
            });
        }
    }
}
