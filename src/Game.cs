/*
 * Holds the state of one run in a single lazily built instance: heading, distance, pickup counts,
 * revives, hit points and the score. Each Add method bumps its counter and passes a weighted
 * amount to AddCurrantScore, which scales it by TotalGameUpRate. InitDataOnlyOne clears a run and
 * then calls InitDataChangeMap, InitPlayerAbility and InitPetAbility, which load character and pet
 * values from the data managers.
 */
using UnityEngine;

public class Game
{
	private static Game instance;

	private int naeDb;     //初始奶度
	
	public EnGuideDirection guideDirection{get;set;}

	public HandState HandState { get; set; }

	private Game()
	{
		// The callback writes into this same array instance, so DoubleStarsMatGroup, assigned
		// below, shows the material whenever the callback runs, even after the constructor
		// returns.
		Material[] tGameMa = new Material[1];
		string folderName_str = "prefab";
		string matName_str = "texiao_shuangbei";

        ResourceHelper.Instantiate(
            folderName_str + "/" + matName_str,
				
			folderName_str  + "/" + matName_str,

			delegate(string name, UnityEngine.Object res) {

				GameObject go_test = GameObject.Instantiate(res) as GameObject;
                for (int index = 0; index < 1; index++)
				{
					if(null!=go_test.renderer.materials[index])
					{
						tGameMa[index] = go_test.renderer.materials[index];
					}
				}
				GameObject.Destroy(go_test);
			}, 
			
			true,
			false
			
			);

		DoubleStarsMatGroup = tGameMa;
        //玩家是否到终点
        FnishStartRoad = false;

		// Must exist before InitDataOnlyOne, which calls resetAllInfo on it.
		moveSpeedState = new RoleRunSpeedState();

		this.HandState = HandState.All;
		guideDirection = EnGuideDirection.None;
		
		
	}

	/// <summary>
	/// The first call builds the instance and every later call returns that same object, so state
	/// persists until the Init methods reset it.
	/// </summary>
	public static Game GetInstance()
	{
		if (instance == null)
		{
			instance = new Game();
		}
		
		return instance;
	}
		
	public MoveAxis moveAxis { get; set; }
	
	public RoleRunSpeedState moveSpeedState{ get; set; }
	
	public Material[] DoubleStarsMatGroup { get; set; }
	
	private float GamePlayTime{get;set;}
	public float GetGamePlayTime()
	{
		return GamePlayTime;
	}
	/// <summary>
	/// Inside a mission scene the time is credited to the mission's RunTime data and GamePlayTime
	/// stays unchanged.
	/// </summary>
	public void AddGamePlayTime(float f_addTime)
	{
		if(null!=SceneControl.Instance.m_missionControl)
		{
			//累积任务数据
			SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.RunTime, f_addTime);
		}else
		{
			GamePlayTime += f_addTime;
		}
	}

	public Vector3 MoveDirection { get; set; }
	//共前进多少米
	public float MoveDistance { get; private set; }
	/// <summary>
	/// Each metre is worth 5 base points, so 2 metres at a rate of 7.7 add 77 to CurrantScore.
	/// </summary>
	public void AddMoveDistance(float add_f)
	{
		MoveDistance += add_f;

		AddCurrantScore(add_f * 5);
	}
	
	public int FixedNae { get; set; }//原叫第一维度
	
	public int CasualNae { get; private set; }		//原叫第二维度
	public void AddCasualNae(int add_n = 1)
	{
		CasualNae += add_n;

		AddCurrantScore(add_n * 100);
	}

	//玩家是否到终点
	public bool FnishStartRoad { get; set; }

    public int NaeDb
    {
        get
        {
            return naeDb;
        }
        set
        {
            // Clamps into 1..99, so 0 is stored as 1 and 150 as 99.
            value = Mathf.Clamp(value, 1, 99);
            naeDb = value;
        }
    } //初始奶度

    

    private int fixedNaeDb = 1;	//原叫第一维度计算的奶度倍点(默认1)
    public int FixedNaeDb
    {
        get
        {
            return fixedNaeDb;
        }
        set
        {
            value = Mathf.Clamp(value, 1, 99);
            fixedNaeDb = value;
        }
    }
	
    private int casulNaeDb;	//原叫第二维度计算结果
    /// <summary>
    /// Stored without clamping, unlike the two properties above, and summed straight into
    /// TotalGameUpRate.
    /// </summary>
    public int CasualNaeDb 
    {
        get
        {
            return casulNaeDb;
        }
        set
        {
            casulNaeDb = value;
        }
    }	
	
	public int TempAddNae {get;set;} //临时奶度点
	
	public float EvaBonus { get; set; }	//宠物加成 如果无加成 则为1          
	
	public float RoleBonus { get; set; }	//角色加成 如果无加成 则为1


	public int PropsSum { get; private set; }	//共使用了多少种道具
	public void AddPropsSum(int add_n = 1)
	{
		PropsSum += add_n;

		AddCurrantScore(add_n * 500);
	}
	
	
	public int BossDogSum { get; private set; }	//共超过了多少狗
	public void AddBossDogSum(int add_n = 1)
	{
		BossDogSum += add_n;
		
		AddCurrantScore(add_n * 400);
	}
	
	
    private bool _isUseBroad_b;
	/// <summary>
	/// Drives FixedNaeDbUp_n: true adds 5 points to the TotalGameUpRate sum and false sets it back
	/// to 0, so flag and bonus change together.
	/// </summary>
	public bool isUseBroad_b 
	{
        get
        {
            return _isUseBroad_b;
        }
        set
        {
            _isUseBroad_b = value;
            
            if (_isUseBroad_b)
			{
				FixedNaeDbUp_n = 5;
			}
			else
			{
				FixedNaeDbUp_n = 0;
			}
        }
    }	           //是否使用了 大奶牛砖 奶度值上升5
    private int fixedNaeDbUp_n;
	public int FixedNaeDbUp_n 
	{
        get
        {
            return fixedNaeDbUp_n;
        }
        private set
        {
            fixedNaeDbUp_n = value;
        }
    }		       //外界对原本奶度的影响 ，宠物切换 ，砖块等
    public int FixedPetDbUp_n { get; set; } //切换宠物是否宠物奶度百分比

	
	public bool isUseStarless_b { get; set; }			//是否使用了明日无星  星星加成2倍
	
	public int SmallGemNum_n { get; private set; }	//共吃到了多少个小钻石 	
	public void AddSmallGemNum(int add_n = 1)
	{
		SmallGemNum_n += add_n;
		
		AddCurrantScore(add_n * 5);
	}
	
	
	public int BigGemNum_n { get; private set; }		//共吃到了多少个大钻石
	public void AddBigGenNum(int add_n = 1)
	{
		BigGemNum_n += add_n;
		
		AddCurrantScore(add_n * 10);
	}
	

	private float currantScore;
	
	public float CurrantScore { get; private set; }	//当前场次计算得到的总分数
	/// <summary>
	/// The rate is applied at the moment of the call, so later rate changes don't rescale points
	/// already earned.
	/// </summary>
	public void AddCurrantScore(float add_f)
	{
		CurrantScore += add_f * TotalGameUpRate;
	}

	/// <summary>
	/// Example: EvaBonus 1, RoleBonus 1.1, the four point terms 2, 0, 5 and 0, and ItemUpRate 1
	/// give 1 × 1.1 × 7 × 1 = 7.7. EvaBonus, RoleBonus and ItemUpRate are 0 until the Init methods
	/// set them, so earlier scoring adds 0.
	/// </summary>
	private float TotalGameUpRate
	{
		get
		{				//最早获取物品加成 在角色配置引导出
			return EvaBonus * RoleBonus * (FixedNaeDb + CasualNaeDb + FixedNaeDbUp_n + FixedPetDbUp_n) * ItemUpRate;
		}  
	}
	
    /// <summary>
    /// Total Star
    /// </summary>
    public float TotalStar { get; set; }

    /// <summary>
    /// Currant Star
    /// </summary>
    public float CurrantStar { get; set; }

    /// <summary>
    /// Currant Star Up Rate
    /// </summary>
    public float CurrantStarUpRate { get; set; }

    /// <summary>
    /// Total Star Up Rate
    /// </summary>
    public float TotalStarUpRate
    {
        // Reads through the singleton rather than this; isUseStarless_b doubles the rate, so 1.2
        // becomes 2.4.
        get
        {
            //初始获取星星加成在角色配置引导出
            float upRate = GetInstance().CurrantStarUpRate;
            if (GetInstance().isUseStarless_b)
			{
				upRate *= 2;
			}

			return upRate;
		}
    }

    /// <summary>
    /// 积分道具加成
    /// </summary>
    public float ItemUpRate { get; set; }

    /// <summary>
    /// 当前道具持续时间
    /// </summary>
    public float PropsDuration { get; set; }

	public SpecialColState ColState { get; set; }

	//人物各种状态
	public RunState runState { get; set; }
	public PlayerState playerState { get; set; }
	public PropsState propsState { get; set; }

	public int ResureNumber { get; set; }

	public int ResureFreeNumber { get; set; }
	
	
	public int ResureCost
	{
			
		// Cost depends on revives used beyond the free ones: fewer gives 0, exactly equal gives 5,
		// and above it 10 per extra. With one free revive, counts 0, 1 and 3 cost 0, 5 and 20.
		get
		{
			int reviveCost = 0;
			int tempSub_n = ResureNumber - ResureFreeNumber;
			
			if (tempSub_n < 0)
			{
				reviveCost = 0;
			}
			else if (tempSub_n > 0)
			{
				reviveCost = tempSub_n * 10;
			}
			else
			{
				reviveCost = 5;
			}
			
			
			return reviveCost;
			
		}
	}
	
	//测试
	public float propsGyroFlyTime_f { get; set; }
	public int propsGyroFlyTouchCount_n { get; set; }
	
	public float propsSuperTime_f { get; set; }
	public int propsSuperTouchCount_n { get; set; }
	
	public float propsAbsorbStarsTime_f { get; set; }
	public int propsAbsorbStarsTouchCount_n { get; set; }
	
	public float propsAttackTime_f { get; set; }
	public int propsAttackTouchCount_n { get; set; }
	
	public float propsDoubleStarsTime_f { get; set; }
	public int propsDoubleStarsTouchCount_n { get; set; }
	
	public float propsResistTime_f { get; set; }
	public int propsResistTouchCount_n { get; set; }
	
	//是否开始展示界面使用道具 如果是 则需要播放音乐
	public bool isStartUseItemsPanel_b { get; set; }

    public FunnyGame funnyGameType { get; set; }

    /// <summary>
    /// Setting isUseBroad_b to false also zeroes FixedNaeDbUp_n through its setter, and ItemUpRate
    /// returns to 1 so scoring isn't multiplied by 0.
    /// </summary>
    public void InitDataOnlyOne()
    {
        CasualNae = 0;
        CasualNaeDb = 0;

        MiniGameNum = 0;

        PropsSum = 0;
        BossDogSum = 0;

        Energy = 0;

        CurrantStar = 0;
        CurrantScore = 0;

        FixedPetDbUp_n = 0;

        ItemUpRate = 1;

        MoveDistance = 0;
        moveSpeedState.resetAllInfo();

		ColState = SpecialColState.OverHead;
		
		SmallGemNum_n = 0;
		
		BigGemNum_n = 0;
		
		GamePlayTime = 0;

		ResureNumber = 0;

		ResureFreeNumber = 0;

		runState = RunState.Run;
		playerState = PlayerState.Alive;
		propsState = PropsState.None;

		isUseBroad_b = false;
		isUseStarless_b = false;

		isStartUseItemsPanel_b = true;

        funnyGameType = FunnyGame.None;

        // These run after the counters are cleared, so loaded values such as ResureFreeNumber and
        // FixedPetDbUp_n replace the zeros set above.
        InitDataChangeMap();
		InitPlayerAbility();
		InitPetAbility();

		m_nSpecialRoadTimes = 0;

    }

	/// <summary>
	/// Resets the heading to forward along +Z and recomputes the pet's scene bonus.
	/// </summary>
	public void InitDataChangeMap()
	{
		moveAxis = MoveAxis.Forword;
		MoveDirection = Vector3.forward;

        funnyGameType = FunnyGame.None;

        InitChangePetAbility();
	}

	public void InitPlayerAbility()
	{
		FixedNae = DataManager.instance.dataAI.NE;
		FixedNaeDb = DataManager.instance.dataAI.NE_DB;
        int Add_DB_id = CharacterManager.instance.CharacterData.characterConfigData_Ability.add_DB;
		
		TempAddNae = 0;
			        
		// Percentages become multipliers: add_score 20 gives RoleBonus 1.2, and add_base 10 with
		// add_star 5 gives CurrantStarUpRate 1.15.
		RoleBonus = 1.0f + (0.01f * CharacterManager.instance.CharacterData.characterConfigData_Ability.add_score);
		CurrantStarUpRate = 1.0f + (0.01f * (CharacterManager.instance.CharacterData.characterConfigData_Ability.add_base + CharacterManager.instance.CharacterData.characterConfigData_Ability.add_star));

        // An id of 0, a negative one or one at or past Length leaves TempAddNae at 0; only ids 1
        // to Length−1 are looked up.
        if (Add_DB_id > 0 && Add_DB_id < TempNeManager.instance.attrList.Length)
		{
			TempAddNae = TempNeManager.instance.attrList[Add_DB_id].total;
		}


		ResureFreeNumber = DataManager.instance.dataAI.characterList[CharacterManager.instance.nowID].characterConfigData_Ability.first_resurrect;

		m_nHp = DataManager.instance.dataAI.characterList[CharacterManager.instance.nowID].characterConfigData.hp;
	}
	
	public void InitPetAbility()
	{
        // In a mission scene the pet bonus is neutral; otherwise add_score 15 gives 1.15.
        if (null != SceneControl.Instance && null != SceneControl.Instance.m_missionControl)
		{
			EvaBonus = 1; 

			return ;
		}
		EvaBonus = 1.0f + (0.01f * DataManager.instance.dataAI.petList[PetManager.instance.nowID].petConfigData_Ability.add_score);
	}
	
	public void InitChangePetAbility()
	{
		// Zeroed first, so an early return or a scene mismatch leaves no pet bonus.
		FixedPetDbUp_n = 0;
        if (null != SceneControl.Instance)
        {  //非主页面相关场景跳过
			if(null!=SceneControl.Instance.m_missionControl)
			{
				return ;
			}
        }

        int scene_id = PetManager.instance.petList[PetManager.instance.nowID].petConfigData.scene_id;
        int scene_dbUp = PetManager.instance.petList[PetManager.instance.nowID].petConfigData_Ability.add_DB;
        
        // A negative scene_id applies add_DB in any scene; otherwise it applies only when the
        // current scene's configured ID equals scene_id.
        if (scene_id < 0)
        {  //任何下一个场景都有效
            FixedPetDbUp_n = scene_dbUp;
        }
        else
        {
			if (null == SceneControl.Instance || null == SceneControl.Instance.CurSceneName)
			{
				FixedPetDbUp_n = 0;
			}
			else
			{
				if (ConfigGenetic.GetInstance().GetScene(SceneControl.Instance.CurSceneName).ID == scene_id)
				{
					FixedPetDbUp_n = scene_dbUp;
				}
			}
        }

        if (MainScenePanel.Msp)
        {
            MainScenePanel.Msp.ShowNaeDb(false);
        }
    }

	/// <summary>
	/// Caculates the axis.
	/// </summary>
	/// <param name='end'>
	/// End.
	/// </param>
	/// <param name='start'>
	/// Start.
	/// </param>
	public void CaculateAxis(Vector3 end, Vector3 start)
	{
		// Rounding each normalized component snaps the heading, so (0.8, 0, 0.6) becomes (1, 0,
		// 1); z is tested first, making that Forword. A vector with no ±1 in z or x, such as zero
		// when end equals start, keeps the old moveAxis but still overwrites MoveDirection.
		Vector3 subvector=end-start;
		Vector3 normalize=subvector.normalized;
		normalize.x=Mathf.Round(normalize.x);
		normalize.y=Mathf.Round(normalize.y);
		normalize.z=Mathf.Round(normalize.z);
		if (normalize.z == 1)
		{
			moveAxis = MoveAxis.Forword;
		}
		else if (normalize.z == -1)
		{
			moveAxis = MoveAxis.Back;
		}
		else if (normalize.x == 1)
		{
			moveAxis = MoveAxis.Right;
		}
		else if (normalize.x == -1)
		{ 
			moveAxis = MoveAxis.Left;
		}
		MoveDirection = normalize;
	}		

    /// <summary>
    /// 小游戏规则
    /// </summary>
    public int Energy {
        get
        {
            return energy;
        }
        set
        {
            // Clamps into 0..1500: −20 stores 0 and 2000 stores 1500.
            value = value < 0 ? 0 : value;
            value = value > 1500 ? 1500 : value;
            energy = value;
        }
    }
    private int energy;
    public int MiniGameNum { get; set; }
	/// <summary>
	/// 血量
	/// </summary>
	private int _hp = 0; //Player Hp
	public int m_nHp {
		get { return _hp; }
		set
		{
			if (value < 0)
			{
				_hp = 0;
			}
			else
			{
				_hp = value;
			}
		}
	}
	
	//当前主角经过的特殊赛道次数
	private int _specialRoadTimes = 0;
	public int m_nSpecialRoadTimes
	{
		get { return _specialRoadTimes; }
		set { _specialRoadTimes = value; } 
	}
}
