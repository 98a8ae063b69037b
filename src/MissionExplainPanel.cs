/*
 * Pre-mission briefing panel. MissionExplainInfo carries a mission's target texts and reward
 * table. Start reads the entry for the selected mission, shows the level number, the first target
 * and up to three reward icons, then may open gift package views keyed on the mission index. With
 * hearts, the begin button plays a heart animation before starting the game; with none, it routes
 * through the heart purchase dialog to a resource package view. The close button returns to the
 * mission map.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class MissionExplainInfo.
/// </summary>
public class MissionExplainInfo
{
	/// <summary>
	/// The m_g str target.
	/// </summary>
	public string[] m_gStrTarget;

	/// <summary>
	/// The m_dic reward info.
	/// </summary>
	public Dictionary<EnRewardType, int> m_dicRewardInfo = new Dictionary<EnRewardType, int>();

	/// <summary>
	/// Initializes a new instance of the <see cref="MissionExplainInfo"/> class.
	/// </summary>
	/// <param name="g_strTarget">G_str target.</param>
	/// <param name="dic_rewardInfo">Dic_reward info.</param>
	public MissionExplainInfo(string[] g_strTarget, Dictionary<EnRewardType, int> dic_rewardInfo)
	{
		// Stores both references as given; m_gStrTarget[0] is shown on this panel and [1] on the
		// progress panel.
		m_gStrTarget = g_strTarget;
		m_dicRewardInfo = dic_rewardInfo;
	}
}

/// <summary>
/// Class MissionExplainPanel.挑战前关卡说明界面
/// </summary>
public class MissionExplainPanel : PanelBase
{

	/// <summary>
	/// The m_b have click start.
	/// </summary>
	private bool m_bHaveClickStart = false;

	/// <summary>
	/// Static, so it outlives any panel instance. It maps mission indices to whether their gift
	/// package popup may still show, and is filled on first use by OnOpenPackagePlane.
	/// </summary>
	public static Dictionary<int, bool> m_dicPackageShow = new Dictionary<int, bool>();

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		//显示信息
		int n_curIndex = SceneControl.Instance.GetSelectMissionIndex();

		UILabel lab_level = transform.FindChild("Lab_level").GetComponent<UILabel>();
		// Shows the one-based mission number; index 0 displays 1.
		lab_level.text = string.Format("{0}", n_curIndex + 1);

		MissionExplainInfo me_info = MissionSceneController.GetMaxRewardInfo(n_curIndex);

		//---关卡目标---
		UILabel lab_target = transform.FindChild("Spr_target_1/Lab_target").GetComponent<UILabel>();
		lab_target.text = me_info.m_gStrTarget[0];
		//---关卡目标---

		//---奖励信息---
		int n_count = me_info.m_dicRewardInfo.Count;

		Vector3[] arr_pos = null;
		// The layout is chosen by how many rewards the mission has, one to three; icons fill the
		// slots in dictionary enumeration order.
		if(n_count == 1)
		{
			arr_pos = new Vector3[1];
			arr_pos[0] = new Vector3(5.895117f, -122.3748f, 0f);
		}
		else if(n_count == 2)
		{
			arr_pos = new Vector3[2];
			arr_pos[0] = new Vector3(-72.69923f, -122.3746f, 0f);
			arr_pos[1] = new Vector3(79.63982f, -122.3748f, 0f);
		}
		else if(n_count == 3)
		{
			arr_pos = new Vector3[3];
			arr_pos[0] = new Vector3(-115.8349f, -122.3746f, 0f);
			arr_pos[1] = new Vector3(5.895117f, -122.3748f, 0f);
			arr_pos[2] = new Vector3(124.1023f, -122.3748f, 0f);
		}

		int n_index = 0;
		foreach(KeyValuePair<EnRewardType, int> temp_reward in me_info.m_dicRewardInfo)
		{
			string str_name = null;
			if(temp_reward.Key == EnRewardType.Stars)
			{
				str_name = "Spr_stars";
			}
			else if(temp_reward.Key == EnRewardType.Diamonds)
			{
				str_name = "Spr_diamonds";
			}
			else if(temp_reward.Key == EnRewardType.Multiple)
			{
				str_name = "Spr_multiple";
			}
			// Reward types other than the three named ones get no icon and use no slot.
			if(null != str_name)
			{
				Transform tf_reward = transform.FindChild(str_name);
				tf_reward.gameObject.SetActive(true);

				tf_reward.localPosition = arr_pos[n_index];
				n_index ++;

				UILabel lab_count = tf_reward.FindChild("Lab_count").GetComponent<UILabel>();
				lab_count.text = string.Format("{0}", temp_reward.Value);
			}
		}
		//---奖励信息---

		//--------每隔两关弹出一次礼包界面--------
		if(3 == n_curIndex)
		{
			// Mission index 3 opens the NaerPackage view directly, so the rotating package check
			// below never handles 3, even though 3 is in its list.
			PackageControl.GetInstance().OpenPackageView(EnPackageViewType.NaerPackage,false);
		}
		else
		{
			OnOpenPackagePlane(n_curIndex);
		}
		//--------每隔两关弹出一次礼包界面--------
		//--------复活第三关弹出一次礼包界面--------
		if(2 == n_curIndex)
		{
			// Index 2 also opens the revive package view.
			PackageControl.GetInstance().OpenPackageView(EnPackageViewType.RevivePacakge,false);
		}
		
		
	}

	/// <summary>
	/// Raises the open package plane event.
	/// </summary>
	/// <param name="n_curIndex">N_cur index.</param>
	private void OnOpenPackagePlane(int n_curIndex)
	{
		//--------每隔两关弹出一次礼包界面--------
		int[] arr_mission = new int[]{3, 6, 9, 13, 17, 21, 25, 29};
		int n_lenAllStage = arr_mission.Length;

		// Fills the shared table once, marking each listed mission as able to show a package.
		if(m_dicPackageShow.Count <= 0)
		{
			for(int i = 0; i < n_lenAllStage; i++)
			{
				m_dicPackageShow.Add(arr_mission[i], true);
			}
		}


		bool b_show = false;

		// Indices not in the list never show a package.
		if(m_dicPackageShow.ContainsKey(n_curIndex))
		{
			b_show = m_dicPackageShow[n_curIndex];
		}

		if(b_show)
		{
			List<EnPackageViewType> arr_use = new List<EnPackageViewType>();
			EnPackageViewType[] arr_wei = new EnPackageViewType[3];
			arr_wei[0] = EnPackageViewType.NaerPackage;
			arr_wei[1] = EnPackageViewType.ChildPackage;
			arr_wei[2] = EnPackageViewType.ResourcePackage;
			
			int n_lenPack = arr_wei.Length;
			
			bool b_show2 = false;
			
			
			// Collects the package types whose view stage in the player's package data is true.
			for(int i = 0; i < n_lenPack; i++)
			{
				
				b_show2 = DataManager.instance.dataAI.m_packageData.GetPackageViewStage(arr_wei[i]);
				
				if(b_show2)
				{
					arr_use.Add(arr_wei[i]);
				}
			}
			
			int n_index = 0;
			if(arr_use.Count > 1)
			{
				// Integer Random.Range excludes its upper bound, so the result is always a valid
				// index into the collected list.
				n_index = Random.Range(0, arr_use.Count);
			}
			
			if(arr_use.Count > 0)
			{
				PackageControl.GetInstance().OpenPackageView(arr_use[n_index],false);
			}
			// The mission is marked as shown even when no package type qualified, so each listed
			// mission tries at most once while the static table lives.
			m_dicPackageShow[n_curIndex] = false;
		}
	}
	
	/// <summary>
	/// Raises the click close button event.
	/// </summary>
	public void OnClickCloseBtn()
	{
		UIManager.getInstance().activePanel("MainMissionPanel", true);
		UIManager.getInstance().activePanel("MissionExplainPanel", false);
		//返回
		Sound.getInstance().Play("voice_click");
	}

	/// <summary>
	/// Raises the click begin button event.
	/// </summary>
	public void OnClickBeginBtn()
	{
		// Ignores repeat clicks on this instance, so the game cannot be started twice while the
		// heart animation runs.
		if(false == m_bHaveClickStart)
		{
			m_bHaveClickStart = true;
		
			if(DataManager.instance.dataAI.m_heartData.GetHeartCount() > 0)
			{
				//体力物品效果
				if(HeartPanel.GetInstance() != null)
				{
					//--------激活体力面板物品特效--------
					if(HeartPanel.GetInstance().active == false)
					{
						HeartPanel.GetInstance().gameObject.SetActive(true);
					}
					//--------激活体力面板物品特效--------
					
					Vector3 desVec = transform.FindChild("Btn_begin").position;
					// OnBeginMissionGame is passed as the callback, so the game starts when
					// HeartPanel invokes it.
					HeartPanel.GetInstance().OnPlayHeardAction(desVec,OnBeginMissionGame);
				}
				else
				{
					OnBeginMissionGame();	
				}
			}
			else
			{
				UIManager.getInstance().activePanel("MissionExplainPanel", false);
				UIManager.getInstance().activePanel("MissionBuyHeartPanel", true);

				GameObject go_missionHeart = UIManager.getInstance().GetUIByName("MissionBuyHeartPanel");
				// Calling the dialog's close handler straight away hides it again and reactivates
				// the mission map, unless the character list is open; the resource package view is
				// then opened in its place.
				go_missionHeart.GetComponent<MissionBuyHeartPanel>().OnClickCloseBtn();
				
				PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ResourcePackage, true);
			}
		}
	}

	private void OnBeginMissionGame()
	{
		// Closes this panel and the map before the mission starts.
		UIManager.getInstance().activePanel("MissionExplainPanel", false);

		//--------关闭体力界面--------
		UIManager.getInstance().activePanel("MainMissionPanel", false);
		if(HeartPanel.GetInstance() != null && HeartPanel.GetInstance().active)
		{
			HeartPanel.GetInstance().gameObject.SetActive(false);
		}
		//--------关闭体力界面--------
		

		//--------判断是否弹新手引导--------
		bool b_needGuide = true;
		
		int n_curIndex = SceneControl.Instance.GetSelectMissionIndex();
		// For missions 0 to 2 that have no stars yet, StartMissionGame receives false; every other
		// case passes true.
		if(n_curIndex <= 2)
		{
			int n_count = DataManager.instance.dataAI.m_missionData.GetStarsInfo(n_curIndex);
			if(n_count <= 0)
			{
				b_needGuide = false;
			}
		}
		//--------判断是否弹新手引导--------
		
		SceneControl.Instance.StartMissionGame(b_needGuide);
	}
}
