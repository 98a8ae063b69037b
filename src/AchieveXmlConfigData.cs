/*
 * Holds one achievement's claim state and progress; setting id also looks up and caches its config
 * row through AchieveConfig.
 */
using UnityEngine;

public class AchieveXmlConfigData{
	private int _id = 0; //id
	public int state;
	public int finishScoll;
	public Schemas.AchieveConfigAchieveAttr achieveConfigData;//配完成成就条件
	public int id
	{
		get{
			return _id;
		}
		set{
			_id=value;
			achieveConfigData = AchieveConfig.findAttrById(_id);
		}
	}
	/// <summary>
	/// 任务状态:2任务完成，点击领奖后的显示，2的时候按键不可点击，0为任务条件不满足状态  灰色按钮，1可点击领取。
	/// </summary>
}
