/*
 * Builds the achievement screen. A started coroutine shows the task badge and the finished totals,
 * waits briefly, and then creates one list row per saved achievement. Rows are ordered claimable
 * first, then unfinished, then claimed, after which the coroutine wires the tab buttons and resets
 * the scroll view. Rows are loaded through ResourceHelper callbacks and parented under the grid,
 * and each row calls back into UpdateFinishCount through the static instance when claimed. Tab
 * switching goes through UIManager and the shared CharacterListPanel.accessName.
 */
using UnityEngine;
using System.Collections;

public class AchievementPanel : PanelBase {

	/// <summary>
	/// Set in Awake so that rows created later can reach this panel; it holds whichever panel woke
	/// most recently.
	/// </summary>
	public static AchievementPanel instance;
	
	private Transform m_tfItemGrid; //滑动列表
	private Transform m_tfScrollView; //滑动层
	
	private UILabel labPerc; //成就完成百分比
	private UILabel labPercAll;

	private int achievementCount;
	private UIButton achievementBtn; //成就Btn
	private UIButton taskBtn; //打磨Btn
	
	
	/// <summary>
	/// Counts rows whose load callback has fired. It gives each row a unique name and its vertical
	/// slot.
	/// </summary>
	private int index = 0;

	/// <summary>
	/// Never assigned in this class, so createOtherUI sets the grid cell height to 0.
	/// </summary>
	private float scalePersen = 0.0f;

	private void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	IEnumerator Start () {
		achievementCount = AchieveManager.instance.achieveList.Count;
		labPerc = transform.Find("AchievementContent/LabPerc").GetComponent<UILabel>();
		labPercAll = transform.Find("AchievementContent/LabPercAll").GetComponent<UILabel>();

		UILabel finishedTaskNum = transform.Find("UIViewBox/SprBrid/TaskButton/Sprite/TaskNum").GetComponent<UILabel>();
		int taskNum_n = DataManager.instance.dataAI.taskFinishedNum;
		finishedTaskNum.text = taskNum_n.ToString();
		// Hides the badge's parent sprite when no task is finished, and also when the count is
		// negative.
		if (taskNum_n <= 0) 
		{
			finishedTaskNum.gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		
		// Totals are shown before the wait, while the list and buttons only appear after 0.1
		// seconds.
		UpdateFinishCount();
		yield return new WaitForSeconds(0.1f);
		m_tfScrollView = transform.Find("AchievementContent/ScrollView");
		m_tfItemGrid = transform.Find("AchievementContent/ScrollView/ScrollGrid");
		createOtherUI();
		
		achievementBtn = transform.Find("UIViewBox/SprBrid/AchieButton").GetComponent<UIButton>();
		EventDelegate.Add(achievementBtn.onClick, onAchievementBtnCallBack);	
		taskBtn = transform.Find("UIViewBox/SprBrid/TaskButton").GetComponent<UIButton>();
		EventDelegate.Add(taskBtn.onClick, onTaskBtnCallBack);
		
		// Waits one frame after creating the rows and wiring the buttons before resetting the
		// scroll position.
		yield return 0;
		transform.Find("AchievementContent/ScrollView").GetComponent<UIScrollView>().ResetPosition();
	}
	
	
	//切换至成就界面回调函数
	void onAchievementBtnCallBack()
	{
		// Switches only when another panel is current: it hides the panel named in accessName,
		// shows this one and records it. Unlike the task tab, this tab plays no click sound.
		if(CharacterListPanel.accessName!="AchievementPanel")
		{
			UIManager.getInstance().activePanel(CharacterListPanel.accessName, false);
			UIManager.getInstance().activePanel("AchievementPanel", true);
			CharacterListPanel.accessName="AchievementPanel";
		}
	}
	
	//切换至打磨界面回调函数
	void onTaskBtnCallBack()
	{
		if(CharacterListPanel.accessName!="TaskPanel")
		{
			UIManager.getInstance().activePanel(CharacterListPanel.accessName,false);
			UIManager.getInstance().activePanel("TaskPanel", true);
			CharacterListPanel.accessName = "TaskPanel";
			
		}
		
		Sound.getInstance().Play("voice_click");
	}

	//更新成就完成度
	public void UpdateFinishCount () {
		// Called from Start and from each row's claim handler. The first label shows finished plus
		// received achievements, and the second shows the total number of achievements.
		labPerc.text = checkAch().ToString();
		labPercAll.text = AchieveManager.instance.achieveList.Count.ToString();
		MoneyPanel.instance.UpdateQuestShow();
	}
	
	//计算已经完成或领取的成就总数
	int checkAch()
	{
		int checkNum = DataManager.instance.GetRecievedAchieve() + DataManager.instance.GetFinishedAchieve();
		return checkNum;
	}
	
	//创建成就Items
	void createOtherUI()
	{
		// Three filtering passes split the saved list by state, and an entry whose state is not 0,
		// 1 or 2 gets no row. Array.FindAll keeps the saved order within each group.
		AchieveXmlConfigData[] allAch = DataManager.instance.dataAI.achieveList.ToArray();//首先把成就数据从DataManager里面拿出来 
				AchieveXmlConfigData[] achFinished = System.Array.FindAll(allAch, re => re.state == 2);//对allAch进行筛选  -- 已领取的成就单独存放
				AchieveXmlConfigData[] achKeep = System.Array.FindAll(allAch, re => re.state == 1);//已完成未领取的成就存放
				AchieveXmlConfigData[] achCurrent = System.Array.FindAll(allAch, re => re.state == 0);//未达成的成就存放

		for (int i = 0, allLength = achKeep.Length; i < allLength; i++) 
		{
			createAchievementItem(achKeep[i].id);
		}
		
		for (int i = 0, allLength = achCurrent.Length; i < allLength; i++) 
		{
			createAchievementItem(achCurrent[i].id);
		}
		
		for (int i = 0, allLength = achFinished.Length; i < allLength; i++) 
		{
			createAchievementItem(achFinished[i].id);
		}
		
		//调用ScrollGrid脚本
		UIGrid grid = m_tfItemGrid.GetComponent<UIGrid>();
		grid.cellHeight = scalePersen;
		grid.enabled = true;
	}
	
	//创建成就Item列表
	void createAchievementItem(int n_index)
	{
		UISprite old_sprite = transform.Find("Scale").GetComponent<UISprite>();
		string str_itemName = "AchievementItem";
		
		ResourceHelper.Instantiate(str_itemName, "Panel/" + str_itemName, delegate(string name, Object obj)
		{
			GameObject item = Instantiate(obj) as GameObject;
			// index is incremented inside the load callback, so names and positions follow the
			// order in which callbacks fire. For example, the third row to arrive is named
			// AchievementItem2, and its sprite is placed at y = (3 - 1) * 85 = 170.
			item.transform.name = str_itemName + index;
			index++;
			
			item.transform.parent = m_tfItemGrid;
			item.transform.localScale = new Vector3(1, 1, 1);
			Debug.Log(item.transform.localPosition);

			//实例并添加AchievementLine
			Transform sprite = item.transform.Find("AchievementSprite");
			sprite.localPosition = new Vector3(-15, (float)(index - 1) * 85, 10);
			// Added disabled so that achID is assigned before the component is enabled and its
			// Start reads it.
			sprite.gameObject.AddComponent<AchievementItem>().enabled = false;
			AchievementItem script = sprite.gameObject.GetComponent<AchievementItem>();
			script.achID = n_index;
			script.enabled = true;
		});

	}
	
}
