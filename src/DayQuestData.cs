/// <summary>
/// Counters checked by the daily quests (DayQuestManager). The saved ones belong to the day in
/// dataAI.dayQuestTime; the *Once and *WinBoss ones count the current run only.
/// </summary>
public class DayQuestData
{
	//今日三种地点的距离
	public int cityDist;
	public int outDist;
	public int forestDist;
	//今日小游戏次数
	public int litGameNum;
	//今日撞到哪鹅次数
	public int hitNeNum;
	//今日收集星星总数
	public int allStarNum;
	//磁铁吸到的星星
	public int absorbStarNum;
	//枪击障碍物
	public int attackObstacleNum;
	//恐龙撞飞障碍物
	public int dinosaurObstacleNum;
	//飞行距离
	public int flyDistNum;
	//护盾距离
	public float shieldDistNum;
	//护盾免疫次数
	public int shieldHurtNum;
	//双倍星星
	public int doubleStarNum;

	//本局跳跃、穿越障碍次数
	public int jumpObscleOnce;
	public int crossObscleOnce;
	//本局打败boss
	public int cityWinBoss;
	public int outWinBoss;
	public int forestWinBoss;

	/// <summary>
	/// The copy held in the save data, so a reset through here reaches what is saved.
	/// </summary>
	public static DayQuestData GetInstance()
	{
		return DataManager.instance.dataAI.m_dayQuestData;
	}
}
