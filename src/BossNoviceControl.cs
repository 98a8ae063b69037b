/*
 * Runs the first-time tutorial for a boss. SetBossKind reads a saved flag saying whether the
 * tutorial is still needed. Each OnPlayBossNovice call advances a step counter and shows the
 * front-boss or back-boss tip for that step. A separate obstacle index sets the scripted
 * obstacles: two fixed dog batches for the back boss, or four stage and road pairs for the front
 * boss. Finishing the tutorial clears the flag and saves it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossNoviceControl {

	private EnBossKind m_enBossKind = EnBossKind.BossNone;
	private bool m_bNeedNovice;
	private int m_nNoviceStep;

	private int m_nObstacleIndex;
	private List<int> m_gFrontBossStageIndex = new List<int>();
	private List<int> m_gFrontBossRoadIndex = new List<int>();

	public BossNoviceControl()
	{
		m_bNeedNovice = false;
		m_enBossKind = EnBossKind.BossNone;
		m_nNoviceStep = 0;		

		// Four scripted front-boss obstacles: all use stage 3, on roads 0, 1, 2 and 3 in turn.
		m_gFrontBossStageIndex.Add(3);
		m_gFrontBossStageIndex.Add(3);
		m_gFrontBossStageIndex.Add(3);
		m_gFrontBossStageIndex.Add(3);

		m_gFrontBossRoadIndex.Add(0);
		m_gFrontBossRoadIndex.Add(1);
		m_gFrontBossRoadIndex.Add(2);
		m_gFrontBossRoadIndex.Add(3);
	}

	public void SetBossKind(EnBossKind en_kind)
	{
		m_enBossKind = en_kind;
		m_bNeedNovice = DataManager.instance.GetBossNovice(m_enBossKind);

		if (m_bNeedNovice == true) {
			GuidePanel.GetInstance();
		}
	}

	public bool GetIsNovice()
	{
		return m_bNeedNovice;
	}

	public void OnPlayBossNovice()
	{
		if (m_bNeedNovice == true) {
			// The step increases before dispatch, so the first call shows step 1.
			m_nNoviceStep += 1;

			if (m_enBossKind == EnBossKind.BossAnJieFront) {
				OnPlayFrontBossNovice();
			} else {
				OnPlayBackBossNovice();
			}
		}
	}

	private void OnPlayBackBossNovice()
	{
		if (m_nNoviceStep == 1) {
			// Setting timeScale to zero pauses game time while the first tip is shown.
			Time.timeScale = 0;
			GuidePanel.GetInstance().showRightTips("向“右”滑动，躲避凶悍的摄影狗。");
		} else if (m_nNoviceStep == 2) {
			GuidePanel.GetInstance().showTipeClickDogWord("点击“小摄影狗”可将其击飞，并对安姐造成伤害。");
		} 
	}

	public bool IsNoviceBackBoss()
	{
		bool b_result = false;
		// True only for the first two scripted back-boss batches (indexes 0 and 1).
		if (m_bNeedNovice == true && m_nObstacleIndex < 2) {
			b_result = true;
		}

		return b_result;
	}

	public void OnClickBackBossDogNvioce()
	{
		if (m_bNeedNovice == true && Game.GetInstance().guideDirection == EnGuideDirection.GuideClikeDog) {
			GuidePanel.GetInstance().stopTips();
			OnEndTipsDo(0, "0");
		}
	}

	/// <summary>
	/// Index 0 gives a red dog on road 0 and index 1 a normal dog on road -1; any later call
	/// returns null. The index advances on every call.
	/// </summary>
	public BossObstacleInfo[] GetBackBossBostacleNovice()
	{
		BossObstacleInfo[] aGB_result = null; 
		if (m_nObstacleIndex == 0) {
			aGB_result = new BossObstacleInfo[1];
			aGB_result[0] = new BossObstacleInfo(BossObstacleKind.RED_DOG, 0, 0);
		} else if (m_nObstacleIndex == 1) {
			aGB_result = new BossObstacleInfo[1];
			aGB_result[0] = new BossObstacleInfo(BossObstacleKind.DOG, -1, 0);
		}
		m_nObstacleIndex += 1;	
		
		return aGB_result;
	}

	// 前置Boss的新手引导
	private void OnPlayFrontBossNovice()
	{
		// Every front-boss step pauses game time before its tip.
		Time.timeScale = 0;
		if (m_nNoviceStep == 1) {
			GuidePanel.GetInstance().showLeftTips("向“左”滑动，躲避安姐制造的障碍。");			
		} else if (m_nNoviceStep == 2) {
			GuidePanel.GetInstance().showRightTips("向“右”滑动，躲避安姐制造的障碍。");
		} else if (m_nNoviceStep == 3) {
			GuidePanel.GetInstance().showRightTips("踢飞摄影狗的爪牙，对安姐造成少量伤害。");
		} else if (m_nNoviceStep == 4) {
			GuidePanel.GetInstance().showLeftTips("踢飞炸弹，对安姐造成大量伤害。");
		} else if (m_nNoviceStep == 5) {
			// Only this final tip passes OnEndTipsDo as its callback, which ends the tutorial.
			GuidePanel.GetInstance().showTipeWord("游戏将要开始,请点击屏幕", OnEndTipsDo);
		}
		
	}
	
	public void OnEndTipsDo(int n_value, string str_value)
	{
		m_bNeedNovice = false;
		// The cleared flag is saved, so the tutorial does not run again for this boss kind.
		DataManager.instance.SetBossNovice(m_enBossKind, false);
	}
	
	public bool IsNoviceStage()
	{
		bool b_result = false;
		// True while fewer than four front-boss obstacles have been handed out, which keeps both
		// index readers below the list size of 4.
		if (m_bNeedNovice == true && m_nObstacleIndex < 4) {
			b_result = true;
		}
		
		return b_result;
	}

	public int GetForntBossStageIndex()
	{
		// This reads without advancing, so it must be called before GetFonrtBossRoadIndex, which
		// advances the shared index.
		int n_result = m_gFrontBossStageIndex[m_nObstacleIndex];
		return n_result;
	}

	public int GetFonrtBossRoadIndex()
	{
		int n_result = m_gFrontBossRoadIndex[m_nObstacleIndex];
		m_nObstacleIndex += 1;
		return n_result;
	}
}
