/*
 * Drives one row in the achievement list. The panel adds this component to a spawned item and sets
 * achID. On Start it caches its child widgets by path and reads the config entry for that
 * achievement. It then draws one of three looks from the saved state: state 0 shows a progress bar
 * with done and required counts, state 1 shows the claim button, and state 2 shows the claimed
 * marker. Clicking the claim button writes state 2 into the saved data, passes on the award,
 * saves, and asks the panel to refresh its totals.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour {
	
	public int achID;
	
	/// <summary>
	/// Copied from the saved achievement entry on each refresh. Only 0, 1 and 2 select a look; any
	/// other value leaves the widgets as the prefab set them.
	/// </summary>
	private int achState; //0 1 2代表三种成就状态
	
	private UISprite background; //背景框
	private UILabel labTitle; //文字信息
	private UILabel labTitleGot;
	private UILabel labExp;
	private UISprite sprIcon; //图标
	private UIButton btnGet;
	private UILabel btn_diamond;
	private UISprite awardSprite; //奖励信息
	private UILabel award_diamond;
	private UISprite sprHaveGetted;
	private UISprite labelBg;
	private UISprite labelBgGot;
	private UISlider progress; //进度条
	private UILabel progress_lab; //进度信息
	
	
	/// <summary>
	/// Config row for achID, looked up once in Start. It supplies the explanation text and the
	/// award amount used by both the display and the claim.
	/// </summary>
	private Schemas.AchieveConfigAchieveAttr achData;
	
	//背景框图片
	private string finBG1 = "frame_unFinish"; //未完成
	private string finBG2 = "frame_onFinish"; //完成
	private string finBG3 = "frame_receive"; //已领取
	
	//标签底图片
	private string labelBg1 = "labelFrame_unFinish"; //未完成
	private string labelBg2 = "labelFrame_onFinish"; //完成
	private string labelBg3 = "labelFrame_receive"; //已领取
	
	//图标图片
	private string icon1 = "ico_unFinish"; //未完成
	private string icon2 = "ico_onFinish"; //完成
	private string icon3 = "ico_receive"; //已领取

	// Use this for initialization
	void Start () {
		// achID must be set before Start runs, because the config lookup and every refresh index
		// by it. The panel adds this component disabled and enables it only after assigning achID.
		// Each Find path must match the item prefab, or GetComponent is called on null.
		background = transform.GetComponent<UISprite>();
		labTitle = transform.Find("LabTitle").GetComponent<UILabel>();
		labTitleGot = transform.Find("LabTitleGot").GetComponent<UILabel>();
		labExp = transform.Find("LabExp").GetComponent<UILabel>();
		btn_diamond = transform.Find("BtnGet/SprDiamond/LabCount").GetComponent<UILabel>();
		award_diamond = transform.Find("AwardSprite/LabCount").GetComponent<UILabel>();
		sprIcon = transform.Find("SprIcon").GetComponent<UISprite>();
		btnGet = transform.Find("BtnGet").GetComponent<UIButton>();
		awardSprite = transform.Find("AwardSprite").GetComponent<UISprite>();
		sprHaveGetted = transform.Find("SprHaveGetted").GetComponent<UISprite>();
		labelBg = transform.Find("LabelBg").GetComponent<UISprite>();
		labelBgGot = transform.Find("LabelBgGot").GetComponent<UISprite>();
		progress = transform.Find("Progress").GetComponent<UISlider>();
		progress_lab = transform.Find("Progress/Thumb/Label").GetComponent<UILabel>();

		EventDelegate.Add(btnGet.onClick, BtnGetEvent);
		achData = AchieveConfig.config.AchieveAttr[achID];
		
		labExp.text = achData.explain;
		btn_diamond.text = achData.award.ToString();
		award_diamond.text = achData.award.ToString();
		
		updateAchMsg();
	}

	
	//更新成就状态显示
	void updateAchMsg()
	{
		// Reads the live saved data rather than achData, so calling this after the claim handler
		// has changed the state redraws the row.
		achState = DataManager.instance.dataAI.achieveList[achID].state;

		switch (achState) {
			case 0 : Achievement_UnFinish();break;
			case 1 : Achievement_Finish();break;
			case 2 : Achievement_GotItem();break;
			default : break;
		}
	}
	
	//===未完成打磨
	void Achievement_UnFinish()
	{
		sprIcon.spriteName = icon1;
		
		background.spriteName = finBG1;
		
		labelBg.spriteName = labelBg1;

		awardSprite.gameObject.SetActive(true);
		btnGet.gameObject.SetActive(false);
		sprHaveGetted.gameObject.SetActive(false);
		labTitleGot.gameObject.SetActive(false);
		labelBgGot.gameObject.SetActive(false);
		
		progress.transform.gameObject.SetActive(true);
		labExp.transform.gameObject.SetActive(false);
		
		labTitle.text = achData.explain;
		labTitle.fontSize = 16;
		
		// Progress is the done count over the required count. A required count of 0 is raised to 1
		// so the float division stays finite. For example, 3 done of 10 gives a value of 0.3 and
		// the label 3/10, while 0 done of 0 required gives 0 and 0/1.
		int nowFinSessionCount = DataManager.instance.dataAI.achieveList[achID].finishScoll;
		int allCount = AchieveConfig.getAll()[achID].require.num;
		if (allCount == 0) 
		{
			allCount = 1;
		}
		progress.value = nowFinSessionCount*1.0f / allCount; 
		progress_lab.text = nowFinSessionCount.ToString() + "/" + allCount.ToString();
	}
	
	//====完成成就
	void Achievement_Finish()
	{
		sprIcon.spriteName = icon2;
		
		background.spriteName = finBG2;
		
		labelBg.spriteName = labelBg2;

		awardSprite.gameObject.SetActive(false);
		btnGet.gameObject.SetActive(true);
		sprHaveGetted.gameObject.SetActive(false);
		labTitleGot.gameObject.SetActive(false);
		labelBgGot.gameObject.SetActive(false);
		
		progress.transform.gameObject.SetActive(false);
		
		// The finished and claimed looks replace the title with a fixed message at size 25. State
		// 0 restores the explanation text and size 16, so switching back redraws correctly.
		labTitle.text = "    获得成就!";
		labTitle.fontSize = 25;
	}
	
	//===已经领取
	void Achievement_GotItem()
	{
		sprIcon.spriteName = icon3;
		
		background.spriteName = finBG3;
		
		labelBg.spriteName = labelBg3;

		awardSprite.gameObject.SetActive(false);
		btnGet.gameObject.SetActive(false);
		sprHaveGetted.gameObject.SetActive(true);
		labTitle.gameObject.SetActive(true);
		labTitleGot.gameObject.SetActive(false);
		labExp.gameObject.SetActive(true);
		labelBg.gameObject.SetActive(false);
		labelBgGot.gameObject.SetActive(false);
		
		progress.transform.gameObject.SetActive(false);
		
		labTitle.text = "    获得成就!";
		labTitle.fontSize = 25;

		labExp.color = new Color(255,255,255,255);
	}
	
	/// <summary>
	/// Claim handler, reachable only while the button is visible, which happens in state 1. The
	/// state write comes before updateAchMsg so the row redraws as claimed. The award amount goes
	/// to the money panel under the diamond type, and the data is saved before the panel's totals
	/// are refreshed.
	/// </summary>
	void BtnGetEvent()
	{
		DataManager.instance.dataAI.achieveList[achID].state = 2;
		DataManager.instance.dataAI.achieveFinishedNum--;
		
		updateAchMsg();
		MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, achData.award);
		DataEyeSDK.instance.gainDiamond("完成成就获得钻石", (long)achData.award);
		
		DataManager.instance.SaveData();
		
		AchievementPanel.instance.UpdateFinishCount();
		Sound.getInstance().Play("voice_achieve");
	}

}
