/// <summary>
/// One of today's quests. type_id is its require.quest_type (the choice type DayQuestConfig
/// groups quests by) and id the quest's id within that type; setting either resolves the
/// day_quest row for the pair.
/// </summary>
public class DayQuestXmlConfigData
{
	private int _id;
	private int _type_id;
	/// <summary>
	/// 0未完成 1完成可领取 2已领取
	/// </summary>
	public int state;
	public Schemas.DayQuestConfigDayQusetAttrDay_quest xmlConfigData;

	public int id
	{
		get { return _id; }
		set
		{
			_id = value;
			findConfig();
		}
	}

	public int type_id
	{
		get { return _type_id; }
		set
		{
			_type_id = value;
			findConfig();
		}
	}

	private void findConfig()
	{
		xmlConfigData = System.Array.Find(DayQuestConfig.FindByChoiceType(_type_id), post => post.id == _id);
	}
}
