/// <summary>
/// 变速赛道等级: one per entry of SceneControl's speedLevels (10, 11, 13, 15, 17, 20, 23, 24), matched
/// against SceneConfig's Obstacle.Level.
/// </summary>
public enum SpeedLevel
{
	Level0 = 0,
	Level1,
	Level2,
	Level3,
	Level4,
	Level5,
	Level6,
	Level7,
}
