/// <summary>
/// Declares the game's shared enumerations for movement, run and collision states, map sections,
/// guides, missions, rewards, props, packages, luck draws, gifts, analytics fields, bosses, input
/// operations and scenes. Most members number up from 0 by position, so reordering members changes
/// their stored or compared values.
/// </summary>
public enum MoveAxis
{
    Forword = 0,
	Back=1,
    /// <summary>
    /// Left and Right take the implicit values 2 and 3, following Back=1.
    /// </summary>
    Left,
    Right,
}

public enum RunState
{
	Run=0,
	Buffer,
	GyroFly,
	GyroSli,
    GyroTouchMove,
}

public enum SpecialColState
{
	None = 0,
	Ground,
	OverHead,
	Fall,
	Edge,
}

public enum SectionType
{
	Left = 0,
	Right,
	Fork,
	Straight
}

public enum EnGuideDirection
{
	GuideLeft,
	GuideRight,
	GuideUp,
	GuideDown,
	GuideClick,
	GuideClikeDog,
	None
}

public enum HandState
{
    None = 0,
    Horizontal = 1,
    Vertical,
    All,
}

/// <summary>
/// this enum is used to loop parts(execut function)
///  for 对part特殊处理控制的enum
/// </summary>
public enum PartType{
	/// <summary>
	/// Members number 0 to 4, from View through MissionEnd.
	/// </summary>
	View=0,
	Obstacle,	// blocks
	Start,		// first start
	NewMap, 	// start again at another part
	MissionEnd,	// join NextMissionEffect
	}

/// <summary>
/// Star item type.
/// </summary>
public enum StarItemType
{
    SmallStar = 0,
    BigStar,
    SmallDiamond,
    BigDiamond,
    Dog,
    Gift,
	/// <summary>
	/// Rand is 6 and Nont is 7 by position.
	/// </summary>
	Rand,
	Nont,
}

public enum BossObstacleKind
{
	/// <summary>
	/// Members number 0 to 4, from BOOM through NODE.
	/// </summary>
	BOOM = 0,
	DOG,
	PILLAR,
	RED_DOG,
	NODE,
}
public enum EnMissionType
{
    GetStars,
    // 完成跳跃或者滚翻障碍次数
    JumpObstacle,
    RollObstacle,
    HitNaer,
    RunDistance,
    RunTime,
    //捡取道具喇叭次数
    GetTools,
		//用磁铁捡取的星星个数
    MagnetGetStars,
    // 不用磁铁捡取星星个数
    NoMagnetGetStars,
    GunDestroy,
    DinosaurHit,
    // 飞行距离霸王龙来了不算
    FlyDistance,
    // 使用护盾取得的距离
    ShieldDistance,
    // 护盾免疫次数
    ShieldImmune,
    // 超级奖励次数
    GetDoubleStars,
	GetMultiple,
    GetCandy,
    /// <summary>
    /// Counting up from GetStars at 0, Nont lands on 17.
    /// </summary>
    Nont,
}

public enum EnRewardType
{
    OpenNextMission=0,
    Stars,
    Diamonds,
    Multiple,
    /// <summary>
    /// Nont takes 4, one past Multiple.
    /// </summary>
    Nont,
}

public enum PropsState
{
	//飞
	Fly = 0,
	//抵挡
	Resist = 1,
	//地面上的狗
	Attack = 2,
	//超人
	SurperMan = 3,
	// 吸星星
	AbsorbStars = 4,
	// 双倍奖励
	DoubleStars = 5,
	// 道具结束标志
	PropsEnd = 6,
	BlinkSuperMan=7,
	/// <summary>
	/// None is pinned to 8, so Normal becomes 9 and EmPropsStateMax 10, one more than Normal.
	/// </summary>
	None = 8,
	Normal,
	EmPropsStateMax,
}

public enum EnPackageItemType
{
	Stars = 0,
	Diamonds,
	Heart,
	HeartMax,
	NaerCaptain ,
	NaerChief,
	NaerShip,
	ChildTian,
	ChildAnjila,
	Tools,
	NaerPilot ,
	NaerMario,
	NaerBat,
	NaerJoba,
	NaerSuperMan,
	NaerAll,
	ChildAll,
	/// <summary>
	/// ChildAll already falls on 16 by implicit counting, so the explicit 17 keeps Nont directly
	/// after it with no gap.
	/// </summary>
	Nont = 17,
}

public enum EnLuckLibraryType
{
    Normal = 0,
    Precious = 1,
    Nont = 2,
}

public enum EnLuckItemType
{
    Star = 0,
    Diamond,
    PropFly,
    PropAdsord,
    PropDouble,
    PropShield,
    Energy,
    ToolDouble,
    ToolScore5,
    Cart,
    Nont,
}

public enum GameGiftType
{
	Diamond_1 = 0,	  // 1钻
	Star_200,	  // 200星
	Star_100,	  // 100星
	/// <summary>
	/// Star_300 takes 3, after Star_100, so the numeric order does not follow the star amounts.
	/// </summary>
	Star_300,
	Cart_1,          // 1张梯子
	Cart_2,          // 2张
	Cart_3,          // 3张
	Cart_5,          // 5张
	Nont,
}

public enum DCGender
{
	DC_UNKNOWN = 0,
	DC_MALE = 1,
	DC_FEMALE = 2,
}

public enum DCAccountType
{
	/// <summary>
	/// Values run in hex from 0x0 to 0xF, sixteen members, each one above the last.
	/// </summary>
	DC_Anonymous = 0x0,
	DC_Registered = 0x1,
	DC_SianWeibo = 0x2,
	DC_QQ = 0x3,
	DC_TencentWeibo = 0x4,
	DC_ND91 = 0x5,
	DC_Type1 = 0x6,
	DC_Type2 = 0x7,
	DC_Type3 = 0x8,
	DC_Type4 = 0x9,
	DC_Type5 = 0xA,
	DC_Type6 = 0xB,
	DC_Type7 = 0xC,
	DC_Type8 = 0xD,
	DC_Type9 = 0xE,
	DC_Type10 = 0xF
}

public enum DCReportMode
{
    /// <summary>
    /// No member is 0, so a default DCReportMode value matches no named mode.
    /// </summary>
    DC_DEFAULT = 1,
    DC_AFTER_LOGIN = 2,
}

public enum DCTaskType
{
	/// <summary>
	/// Numbering starts at 1, so the default value 0 is not a named task type.
	/// </summary>
	DC_GuideLine = 1,
	DC_MainLine = 2,
	DC_BranchLine = 3,
	DC_Daily = 4,
	DC_Activity = 5,
	DC_Other = 6
}
public enum EnBossKind
{
	BossAnJieFront = 0,
	BossAnJieBack = 1,
	BossNone =2,
	/// <summary>
	/// EnBossKindMax takes 3, one past BossNone.
	/// </summary>
	EnBossKindMax,
}
public enum OpState
{
    None = 0,
    Left = 1,
    Right = 2,
    Down = 3,
    Up = 4,
    Any = 5,
    End = 6,
}

public enum ObstacleType
{
    None = 0,
    Star = 1,
    MoveCar = 2,
}

public enum FunnyGame
{
    AbsorbStarsGame = 0,
    SlideGame = 1,
    None = 2,
    /// <summary>
    /// EnPropsKindMax takes 3, one past None.
    /// </summary>
    EnPropsKindMax,
}

public enum PlayerState
{
    Alive = 0,
    Death = 1,
}

/// <summary>
/// Internal, so this type is usable only inside its own assembly.
/// </summary>
internal enum CommunicationType
{
    MOBILE = 0,
    CALLANDROID_RUNNABLE,
}

public enum EnPackageViewType
{
	
	FristPayPackage = 0,
	CaptainPackage = 1,
	GoodPlayPackage = 2,
	AnjilaPackage = 3,
	NovicePackage = 4,
	NaerPackage = 5,
	ChildPackage = 6,
	ResourcePackage = 7,
	RevivePacakge = 8,
    /// <summary>
    /// Nont takes 9, one past RevivePacakge.
    /// </summary>
    Nont,
}

public enum EnSceneViewType
{
    City = 0,
    Outlet = 1,
    Forest = 2,
    Nont = 3,
}
