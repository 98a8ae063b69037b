/*
 * Drives one entry in the map list. Awake finds child widgets by path, and Start reads the scene
 * config for mapID and draws the bar through updateMapMsg as locked, unlockable, downloadable,
 * startable or current. MapListPanel calls SetMapID right after adding this component, which is
 * before Start runs, so Start looks up the right scene. The start and unlock buttons spend
 * diamonds through MoneyPanel, change DataManager's save data and redraw. Starting also redraws
 * the bar of the previously selected scene.
 */
using UnityEngine;
using Schemas;

public class MapBar : MonoBehaviour
{
	public int mapID;												//该地图ID

	private UIButton 	btn_downLoad;									//按钮：下载
	private UIButton 	btn_start;                                  //按钮：开始
	private UIButton    m_btnUnLock;                                //按钮：解锁
	private UISprite 	gotIt;										//解锁标志
	private UISprite 	lockSprite;									//lockSprite
	private UISprite 	m_sprLockIcon;								//LockIcon

	
	private UITexture 	mapPic;										//地图图片
	private UITexture 	mapFont;									//地图文字
	private UISprite 	explainFrame;								//地图介绍背景
	private UIButton 	btn_Explain;								//按钮 ：介绍
	private UILabel   	explainLabel;								//文字 ：介绍
	private UILabel   	barNum;										//文字：解锁需要钻石数
	private UILabel   	barLabel_downLoad;							//文字：下载标记

	private ConfigGenetic    cg;									//配置管理器
	private SceneConfigStyle curMapMsg;								//当前地图的配置

	/// <summary>
	/// Each path must match the prefab hierarchy; if a child is missing, Find returns null and the
	/// GetComponent call throws.
	/// </summary>
	void Awake()
	{
		btn_downLoad = transform.Find ("MapSprite/BarBtn_DownLoad").GetComponent<UIButton>();
		EventDelegate.Add (btn_downLoad.onClick,barBtn_downLoadEvent);

		btn_start = transform.Find ("MapSprite/BarBtn_Start").GetComponent<UIButton>();
		EventDelegate.Add (btn_start.onClick,barBtn_startEvent);

        m_btnUnLock = transform.Find("MapSprite/BarBtn_UnLock").GetComponent<UIButton>();
        EventDelegate.Add(m_btnUnLock.onClick, barBtn_Unlock);

		gotIt = transform.Find ("MapSprite/GotIt").GetComponent<UISprite>();
		lockSprite = transform.Find ("MapSprite/LockSprite").GetComponent<UISprite>();
		m_sprLockIcon = transform.Find("MapSprite/LockSprite").FindChild("Spr_lock").GetComponent<UISprite>();


		mapPic = transform.Find ("MapSprite/MapPic").GetComponent<UITexture>();
		mapFont = transform.Find ("MapSprite/MapFont").GetComponent<UITexture>();

		explainFrame = transform.Find ("MapSprite/ExplainSprite/ExplainFrame").GetComponent<UISprite>();
		explainLabel = transform.Find ("MapSprite/ExplainSprite/ExplainFrame/ExplainLabel").GetComponent<UILabel>();
		btn_Explain = transform.Find ("MapSprite/ExplainSprite/ExplainBtn").GetComponent<UIButton>();
		EventDelegate.Add (btn_Explain.onClick,explainBtnEvent);

		barNum = transform.Find ("MapSprite/BarBtn_Start/BarNum").GetComponent<UILabel>();
		barLabel_downLoad = transform.Find ("MapSprite/BarBtn_DownLoad/BarLabel").GetComponent<UILabel>();
	}

	public void SetMapID(int n_id)
	{
		mapID = n_id;
	}

	void Start()
	{
		cg = ConfigGenetic.GetInstance();
		// mapID indexes the scene name list, so it must be within the range of GetSceneNames.
		curMapMsg = cg.GetScene(cg.GetSceneNames()[mapID]);

		// For the Forest scene the unlock button gets a guide finger. updateMapMsg below hides the
		// button again unless the bar is locked and the scene is loaded.
		if(cg.GetScene(cg.GetSceneNames()[mapID]).SceneName == "Forest")
		{
            m_btnUnLock.gameObject.SetActive(true);
            m_btnUnLock.gameObject.AddComponent<UIGuideBtn>();
			UIGuideControl.GetInstance().OnShowGuideFinger(m_btnUnLock.transform);
		}

		updateMapMsg();
	}

	/// <summary>
	/// Locked and loaded shows the unlock button with its cost and grays the bar. Locked and not
	/// loaded shows no buttons, hides the lock icon and grays only the background. Unlocked shows
	/// start or download by Loaded, and the current scene shows the got-it mark instead of start.
	/// </summary>
	public void updateMapMsg()
	{
		updateMapPic();
		updateMapFont();
		explainLabel.text = cg.GetScene(cg.GetSceneNames()[mapID]).Description;


		// Example: StartCost 5 shows "×5".
		barNum.text = ("×"+curMapMsg.StartCost.ToString());
        m_btnUnLock.gameObject.SetActive(false);
		barLabel_downLoad.text = ("下载场景("+curMapMsg.Size.ToString()+"M)");

		// unLock is indexed by mapID, so the array needs an entry for every map.
		if(DataManager.instance.dataAI.unLock[mapID])
		{
			lockSprite.gameObject.SetActive(false);
			if(curMapMsg.Loaded)
			{
				btn_start.gameObject.SetActive(true);
                btn_downLoad.gameObject.SetActive(false);
			}
			else
			{
				btn_start.gameObject.SetActive(false);
				btn_downLoad.gameObject.SetActive(true);
			}

			if(mapID == DataManager.instance.dataAI.SceneID)
			{
				gotIt.gameObject.SetActive(true);
 				btn_Explain.gameObject.SetActive(false);
				explainFrame.gameObject.SetActive(false);
				btn_start.gameObject.SetActive(false);
			}else{
				gotIt.gameObject.SetActive(false);
				btn_Explain.gameObject.SetActive(true);
				explainFrame.gameObject.SetActive(false);

				btn_start.gameObject.SetActive(curMapMsg.Loaded);
			}

			// The colors are reset to white because the locked branches gray them.
			mapPic.color = Color.white;
			
			UISprite mapbg =  transform.FindChild("MapSprite/MapBarBG").GetComponent<UISprite>();
			mapbg.color = Color.white;
		}
		else
		{
			lockSprite.gameObject.SetActive(true);
			gotIt.gameObject.SetActive(false);
			explainFrame.gameObject.SetActive(false);

			if(curMapMsg.Loaded)
			{
				btn_start.gameObject.SetActive(false);
                btn_downLoad.gameObject.SetActive(false);
                m_btnUnLock.gameObject.SetActive(true);
                UILabel btnNum = m_btnUnLock.transform.FindChild("BarNum").GetComponent<UILabel>();
                btnNum.text = ("×" + curMapMsg.UnLockCondition.ToString());
				mapPic.color = Color.gray;
				UISprite mapbg =  transform.FindChild("MapSprite/MapBarBG").GetComponent<UISprite>();
				mapbg.color = Color.gray;
			}
			else
			{
				btn_start.gameObject.SetActive(false);
                btn_downLoad.gameObject.SetActive(false);
                m_sprLockIcon.gameObject.SetActive(false);
				UISprite mapbg =  transform.FindChild("MapSprite/MapBarBG").GetComponent<UISprite>();
				mapbg.color = Color.gray;
			}
		}
	}

	void updateMapPic()
	{
		// Example: mapID 3 loads ui/map/mapPic3. If nothing loads, the texture from the prefab
		// stays.
		var path = "ui/map/mapPic"+mapID;
		Texture2D pic = ResourceHelper.Load(path,"png") as Texture2D;
		if(pic != null)
		{
			mapPic.mainTexture = pic;                                                                           
		}
	}

	void updateMapFont()
	{
		var path = "ui/map/mapFont"+mapID;
		Texture2D font = ResourceHelper.Load(path,"png") as Texture2D; 
		if(font != null)
		{
			mapFont.mainTexture = font;                                                                           
		}
	}
	
	public void explainBtnEvent()
	{
		explainFrame.gameObject.SetActive(!explainFrame.gameObject.activeSelf);
	}

	/// <summary>
	/// Runs only when updateUIMoney accepts the negative cost. The old SceneID is read before it is
	/// overwritten, so that the old bar can redraw and drop its got-it mark. This bar then redraws,
	/// and the data is saved last.
	/// </summary>
	public void barBtn_startEvent()
	{
		if(MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, -curMapMsg.StartCost))
		{
            DataEyeSDK.instance.lostDiamond("解锁地图消耗钻石",curMapMsg.StartCost);
			int curMapIdTemp_i = DataManager.instance.dataAI.SceneID;
			SceneControl.Instance.SetSceneName(mapID);
			DataManager.instance.dataAI.SceneID = mapID;
			// mapList is indexed by the previous scene ID.
			MapListPanel.instance.mapList[curMapIdTemp_i].GetComponent<MapBar>().updateMapMsg();
			updateMapMsg();
			DataManager.instance.SaveData();
		}

	}
	/// <summary>
	/// Only logs and redraws; it changes no download state.
	/// </summary>
	public void barBtn_downLoadEvent()
	{
		Debug.Log("do download");
		updateMapMsg();
	}

    /// <summary>
    /// Spends UnLockCondition diamonds, marks the map unlocked, notifies the task manager and
    /// saves. The redraw then shows the start or download button.
    /// </summary>
    public void barBtn_Unlock()
    {
        if (MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, -curMapMsg.UnLockCondition))
        {
            DataEyeSDK.instance.lostDiamond("解锁地图消耗钻石", curMapMsg.UnLockCondition);
            m_btnUnLock.gameObject.SetActive(false);
            DataManager.instance.dataAI.unLock[mapID] = true;
            MainTaskManager.GetInstance().JudgeUIComplete();
            DataManager.instance.SaveData();
            updateMapMsg();
        }
    }
}
