/*
 * Results screen shown after a run. It fills the score, star count, star bonus and distance
 * labels, then either opens the gift panel or counts toward an occasional package offer. Its
 * buttons hand control back to the character list or the ranking panel through UIManager,
 * resetting sounds and music on the way. Activation also asks SceneControl to reset the UI camera
 * mask and clear the scene.
 */
using UnityEngine;

using CustomLib;
using Schemas;

public class ClearPagePanel : PanelBase {
	/// <summary>
	/// Static, so the count of result screens survives across instances of this panel; it drives
	/// OnOpenPackagePlane.
	/// </summary>
	private static int m_nRandTimes = 0;
	private UILabel currentPoint;		//当前分数
	private UILabel getStar;			//获得星星数
	private UILabel upStarPercent_lab;  //加星百分比提升
	
	private UILabel runLabel;			//奔跑距离
	
	private UIButton btnReStart;		//再试一次按钮
	private UIButton btnShare;			//分享成绩按钮
	
	// Use this for initialization
	void Awake () {
			 	
		// GameObject.Find searches the whole scene by name, so these labels must be active and
		// uniquely named when Awake runs.
		currentPoint = GameObject.Find("CurrentPoint").GetComponent<UILabel>();
		getStar = GameObject.Find("GetStarLabel").GetComponent<UILabel>();
		runLabel = GameObject.Find("RunLabel").GetComponent<UILabel>();
		upStarPercent_lab = transform.FindChild("RunMeterSprite/RunMeterBG/addPer_lab").GetComponent<UILabel>();
		
		btnReStart = transform.Find("ButtonSprite/Button_ReStart").GetComponent<UIButton>();
		btnShare = transform.Find("ButtonSprite/Button_Share").GetComponent<UIButton>();
		
		EventDelegate.Add(btnShare.onClick, clickShareBtn);
	}
	
	void Start()
	{
		cPoint();
		gStar();
		rLabel();	
		
		// A pending game gift takes priority, and the package counter only advances when no gift
		// panel is opened.
		if (GameGiftControl.GetInstance().GetGameGift().Count > 0) 
		{
			UIManager.getInstance().activePanel("GameGiftPanel", true);
		}
		else
		{
			OnOpenPackagePlane();
		}
	}
	
	
	/// <summary>
	/// Acts only on every third call: with counter values 1 and 2 it returns early, and on 3 it
	/// opens a package. Random.Range(0, 100) yields 0 to 99, so values 0 to 50 (51 of 100) pick the
	/// resource package and 51 to 99 pick the revive package.
	/// </summary>
	public static void OnOpenPackagePlane()
	{
		m_nRandTimes++;

		int nViewType = 3;
	
		if (m_nRandTimes % nViewType != 0)
		{
			return;
		}

		int nRandType = Random.Range(0, 100);
		EnPackageViewType ptType = EnPackageViewType.Nont;
		if (nRandType <= 50) {

			ptType = EnPackageViewType.ResourcePackage;
		} else {
			ptType = EnPackageViewType.RevivePacakge;
		}
		
		PackageControl.GetInstance().OpenPackageView(ptType, false);
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		SceneControl.Instance.ResetUICameraMaskLayer();
		SceneControl.Instance.BackToMainClear();
		SceneControl.Instance.Clear();
	}
	
	public override void deactivePanel ()
	{							
		base.deactivePanel ();
	}
	//标签显示分数	
	private void cPoint()
	{		
		currentPoint.text = DataManager.instance.dataAI.score.ToString();
	}
	//显示获得的星星
	private void gStar()
	{
		int nStar = (int)Game.GetInstance().CurrantStar;
		// The n0 format shows the count with no decimals and with digit group separators.
		getStar.text = nStar.ToString("n0");
		
		// The star rate is shown as a rounded bonus percent over 100. For example, a rate of 1.25
		// gives 125 - 100 + 0.5 = 25.5, which the int cast truncates to 25.
		int nPercent = (int)(Game.GetInstance().TotalStarUpRate * 100 - 100 + 0.5f);
		
		upStarPercent_lab.text = "加成 " + nPercent.ToString () + "%";
	}
	//显示距离
	private void rLabel()
	{
		runLabel.text = Game.GetInstance().MoveDistance.ToString("f0") + "米";
	}
	
	
	//=============================按钮方面================================
	//按下查看排行榜
	public void RankBtnEvent()
	{
        UIManager.getInstance().activePanel("ClearPagePanel", false);
        UIManager.getInstance().activePanel("RankListPanel", true, true);
		CharacterListPanel.accessName = "RankListPanel";
		Sound.getInstance().Play("voice_click");
	}
	
	//按下返回主界面按钮
	public void clickMainBtn()
	{
		UIManager.getInstance().activePanel("ClearPagePanel", false);
		
		//一定顺序
		Sound.getInstance().StopAllSounds();
		// Effects and background music are stopped before the character list opens, and the click
		// and background music are played only afterwards.
		Music.GetInstance().Stop(Music.MusicType.Back);
		UIManager.getInstance().activePanel("CharacterListPanel",true);
		CharacterListPanel.instance.ShowPanel1();
		ReturnKeyCallback.setIsRunning(false);
		
		Sound.getInstance().Play("voice_click");
		Music.GetInstance().Play(Music.MusicType.Back, "voice_bgm");
	}
	
	//按下再跑一次按钮
	public void clickReStart()
	{
		Sound.getInstance().StopAllSounds();
		//切换
		UIManager.getInstance().activePanel("ClearPagePanel", false);
		
		// Sets the main UI camera culling mask back to a fixed value before opening the character
		// list's second page.
		SceneControl.Instance.MainUICamara.cullingMask = 1537; //重置
		UIManager.getInstance().activePanel("CharacterListPanel",true);
		CharacterListPanel.instance.ShowPanel2();
		Sound.getInstance().Play("voice_click");
		
	}
	
	//按下分享按钮
	public void clickShareBtn()
	{
		Sound.getInstance().Play("voice_click");
		// Opens the share panel only when the SDK manager has a share handler; otherwise it only
		// writes a log line.
		if (SdkMgr.GetMgr().Share == null)
        {
            Debug.Log("DEV:\t\tShare为空！");
        }
        else
        {
            SdkMgr.GetMgr().Share.OpenSharePnl(null, null);
        }
		
	}
}
