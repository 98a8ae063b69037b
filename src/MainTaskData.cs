/// <summary>
/// Saved counters checked by the main quest line (MainTaskManager).
/// </summary>
public class MainTaskData
{
	//购买钻石次数
	public int buyDiamondNum;
	//购买星星次数
	public int buyStarNum;
	//购买三个爱心包次数
	public int buyThreeLoveBug;
	//累计跑动距离
	public int runDist;
	//跑动次数
	public int runNum;
	//累计得分
	public int taskAddScore;
	//打败boss次数
	public int winBossNum;

	/// <summary>
	/// The copy held in the save data, so a reset through here reaches what is saved.
	/// </summary>
	public static MainTaskData GetInstance()
	{
		return DataManager.instance.dataAI.m_mainTaskData;
	}
}
