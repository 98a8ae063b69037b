/*
 * Victory screen for a mission. A caller passes the reward table and star level through
 * OnSetUIInfo, which lays out the reward icons and starts the earned star effects half a second
 * apart. Start then credits the rewards, keeps the best star level and logs completion. Either
 * button saves, tears down the mission scene and returns to the map; the reward button also opens
 * the next mission's explanation panel when there is a next mission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionClearPanel : PanelBase {

	private Transform m_tfRewardDiamond = null;
	
	private Transform  m_tfRewardStar = null;
	
	private Transform  m_tfRewardMultiple = null;
	
	/// <summary>
	/// 奖励信息.
	/// </summary>
	private Dictionary<EnRewardType, int>  m_dicRewardInfo = new Dictionary<EnRewardType, int>();

	private int m_nStarLevel = 0;

	private void Awake()
	{

		m_tfRewardDiamond = transform.FindChild("Spr_bg/Spr_content/Spr_reward_diamond");

		m_tfRewardStar = transform.FindChild("Spr_bg/Spr_content/Spr_reward_star");

		m_tfRewardMultiple = transform.FindChild("Spr_bg/Spr_content/Spr_reward_multiple");
	}
	private void Start()
	{
		// Reads m_dicRewardInfo, so OnSetUIInfo must already have run; with the empty default
		// table, no reward is credited.
		OnGetReward();

		UIManager.getInstance().activePanel("MissionProgressPanel", false);

		// Logs completion with a one-based label, so selected index 0 is reported as mission 1.
		DataEyeSDK.instance.LevlesComplete("第" + (SceneControl.Instance.GetSelectMissionIndex() + 1).ToString() + "关");
		
		//通关音效
		Sound.getInstance().Play("voice_mission_win");
	}
	/// <summary>
	/// Raises the click reward event.
	/// </summary>
	public void OnClickReward()
	{
		OnExitDo(true);
	}

	/// <summary>
	/// Raises the click close event.
	/// </summary>
	public void OnClickClose()
	{
		OnExitDo();
	}

	public void OnSetUIInfo(Dictionary<EnRewardType, int> dic_rewardInfo, int n_level)
	{
		// Keeps the table and the star level for OnGetReward in Start.
		m_dicRewardInfo = dic_rewardInfo;
		m_nStarLevel = n_level;

		int n_count = dic_rewardInfo.Count;

		Vector3[] arr_pos = null;
		// Slots are laid out for Count - 1 icons; e.g. a four-entry table gives three slots at x
		// -99, 0 and 95. Only positive rewards take a slot, in enum order.
		if(n_count - 1 == 1)
		{
			arr_pos = new Vector3[1];
			arr_pos[0] = new Vector3(0f, 0f, 0f);
		}
		else if(n_count - 1 == 2)
		{
			arr_pos = new Vector3[2];
			arr_pos[0] = new Vector3(-81f, 0f, 0f);
			arr_pos[1] = new Vector3(77f, 0f, 0f);
		}
		else if(n_count - 1 == 3)
		{
			arr_pos = new Vector3[3];
			arr_pos[0] = new Vector3(-99f, 0f, 0f);
			arr_pos[1] = new Vector3(0f, 0f, 0f);
			arr_pos[2] = new Vector3(95f, 0f, 0f);
		}

		int n_index = 0;

		for(int i = 0; i < n_count; i++)
		{
			// Keys are looked up as enum values 0 through Count - 1, so the table must contain
			// exactly those keys.
			EnRewardType en_type = (EnRewardType)i;
			int n_getReward = dic_rewardInfo[en_type];

			if(n_getReward > 0 )
			{
				if(en_type == EnRewardType.Stars)
				{
					m_tfRewardStar.gameObject.SetActive(true);
					m_tfRewardStar.transform.localPosition = arr_pos[n_index];
					n_index ++;
					
					UILabel lab_count = m_tfRewardStar.FindChild("Lab_count").GetComponent<UILabel>();
					lab_count.text = "" + n_getReward;
					
				}
				else if(en_type == EnRewardType.Diamonds)
				{
					m_tfRewardDiamond.gameObject.SetActive(true);
					m_tfRewardDiamond.transform.localPosition = arr_pos[n_index];
					n_index ++;
					
					UILabel lab_count = m_tfRewardDiamond.FindChild("Lab_count").GetComponent<UILabel>();
					lab_count.text = "" + n_getReward;
					
				}
				else if(en_type == EnRewardType.Multiple)
				{
					
					m_tfRewardMultiple.gameObject.SetActive(true);
					m_tfRewardMultiple.transform.localPosition = arr_pos[n_index];
					n_index ++;
					
					UILabel lab_count = m_tfRewardMultiple.FindChild("Lab_count").GetComponent<UILabel>();
					lab_count.text = "" +n_getReward;
				}
			}
		}

		// Star effect i starts after i * 0.5 seconds, so a three-star result lights at 0, 0.5 and
		// 1 second. Spr_starBG_0 through Spr_starBG_{n_level-1} must exist.
		for(int i = 0; i < n_level; i++)
		{
			string str_tfPath = string.Format("Spr_bg/Spr_starBG_{0}", i);
			Transform tf_eff = transform.Find(str_tfPath);
			
			StartCoroutine(showStarEff(i * 0.5f, tf_eff.gameObject));
		}
	}

	IEnumerator showStarEff(float delayTime_f,GameObject effEnable_obj,GameObject finishEnable_obj = null)
	{
		yield return new WaitForSeconds(delayTime_f);
		effEnable_obj.SetActive(true);
	}

	private void OnGetReward()
	{
		// Credits each positive reward to the player data. Stars and diamonds are also reported to
		// analytics, while Multiple adds to NE.
		int n_count = m_dicRewardInfo.Count;
		for(int i = 0; i < n_count; i++)
		{
			EnRewardType en_type = (EnRewardType)i;
			int n_getReward = m_dicRewardInfo[en_type];

			if(n_getReward > 0 )
			{
				if(en_type == EnRewardType.Stars)
				{
					DataManager.instance.dataAI.star += n_getReward;
					DataEyeSDK.instance.gainStar ("闯关奖励星星", n_getReward);
				}
				else if(en_type == EnRewardType.Diamonds)
				{
					DataManager.instance.dataAI.diamond += n_getReward;
					DataEyeSDK.instance.gainDiamond ("闯关奖励钻石", n_getReward);
				}
				else if(en_type == EnRewardType.Multiple)
				{
					DataManager.instance.dataAI.NE += n_getReward;
				}
			}
		}

		//--------保存星级信息--------
		int n_curIndex = SceneControl.Instance.GetSelectMissionIndex();

		int n_oldStarLv = DataManager.instance.dataAI.m_missionData.GetStarsInfo(n_curIndex);
		// A replay scoring 2 stars over a saved 3 leaves the 3 in place.
		if(n_oldStarLv < m_nStarLevel)//只保存更高的星级
		{
			DataManager.instance.dataAI.m_missionData.SetStarsInfo(n_curIndex, m_nStarLevel);
		}
		//--------保存星级信息--------

		//--------第一次闯关奖励--------
		DataManager.instance.dataAI.m_missionData.SetIsFristReward(n_curIndex, false);
		//--------第一次闯关奖励--------
		
		CharacterListPanel.instance.SetJingDianBtnStage();
	}

	private void OnExitDo(bool b_isNext = false)
	{

		// Saves end-of-game data before tearing the scene down and resetting sound and the camera
		// mask.
		DataManager.instance.OnSaveEndGameData();

		SceneControl.Instance.BackToMainClear();
		SceneControl.Instance.Clear();
		Sound.getInstance().StopAllSounds();
		SceneControl.Instance.MainUICamara.cullingMask = 1537;

		bool b_toMain = true;
		int n_curIndex = SceneControl.Instance.GetSelectMissionIndex();
		// Only the reward button advances: the selected index moves to the next mission, e.g. 4
		// becomes 5, and the explanation panel opens for it while 5 is at most MAX_MISSION_INDEX.
		// Past the last mission, or with no selection (-1), only the map is shown.
		if(b_isNext && (n_curIndex != -1))
		{
			n_curIndex ++;
			if(MissionSceneController.MAX_MISSION_INDEX >= n_curIndex)
			{
				b_toMain = false;
				SceneControl.Instance.SetSelectMissionIndex(n_curIndex);
			}
		}
		
		//关闭当前
		UIManager.getInstance().activePanel("MainMissionPanel", true);

		if(false == b_toMain)
		{
			UIManager.getInstance().activePanel("MissionExplainPanel", true);
		}
		// This panel is deactivated only after the next panels have been opened.
		UIManager.getInstance().activePanel("MissionClearPanel", false, true);


		Music.GetInstance().Play(Music.MusicType.Back, "voice_bgm");
		Sound.getInstance().Play("voice_click");
	}
}
