using UnityEngine;

/// <summary>
/// Stored per-map distances and counters checked by the achievement manager.
/// </summary>
public class AchievementData{

    /// <summary>
    /// 一下三种地点的距离
    /// </summary>
    public int achieveCityDist;
	public int achieveOutDist;
	public int achieveForestDist;

	/// <summary>
	/// 完成的每日任务数字
	/// </summary>
	public int finishDayQuestNum;

    /// <summary>
    /// //通过障碍数目
    /// </summary>
    public int jumpObsNum;

    /// <summary>
    /// //穿越障碍数目
    /// </summary>
    public int crossObsNum;
    private static AchievementData instance;

    /// <summary>
    /// Lazy singleton; counts live until the process ends unless changed elsewhere.
    /// </summary>
    public static AchievementData GetInstance()
    {
        if (instance == null)
        {
            instance = new AchievementData();
        }
        return instance;
}
}
