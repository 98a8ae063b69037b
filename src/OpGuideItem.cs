/*
 * Shows one swipe tutorial tip, chosen by m_nType, when any collider enters this trigger while the
 * player is alive, and stops it when a collider leaves. The tip is suppressed from the start if
 * the star count for index 2 or for the selected mission is above zero, and once stopped this item
 * does not show it again.
 */
using UnityEngine;

public class OpGuideItem : MonoBehaviour
{
    public int m_nType = -1;//0 上滑动，1下滑动,2 左滑动，3右边滑动

	private bool m_bHaveShowTips = false;

	// Use this for initialization
	void Start ()
	{
		int nStarCount = DataManager.instance.dataAI.m_missionData.GetStarsInfo(2);
		if(nStarCount > 0)
		m_bHaveShowTips = true;
		else
		{
			int nIndex = SceneControl.Instance.GetSelectMissionIndex();
			int nTmpStarCount = DataManager.instance.dataAI.m_missionData.GetStarsInfo(nIndex);
			if(nTmpStarCount > 0)
			m_bHaveShowTips = true;
		}
	}

	protected void OnTriggerEnter(Collider other)
	{
		if(!m_bHaveShowTips && Game.GetInstance().playerState != PlayerState.Death)
		OnShowTips();
	}

	protected void OnTriggerExit(Collider other)
	{
		// With m_nType at -1 no tip is shown and the item is never marked as shown.
		if(m_nType != -1 && !m_bHaveShowTips && GuidePanel.m_bHaveInstance)
		{
			GuidePanel.GetInstance().stopTips();
			m_bHaveShowTips = true;
		}
	}

	void OnShowTips()
	{
		switch(m_nType)
		{
		case 0:
			GuidePanel.GetInstance().showUpTips(string.Empty, null,false);
			break;
		case 1:
			GuidePanel.GetInstance().showDownTips(string.Empty, null,false);
			break;
		case 2:
			GuidePanel.GetInstance().showLeftTips(string.Empty, null,false);
			break;
		case 3:
			GuidePanel.GetInstance().showRightTips(string.Empty, null, false);
			break;
		default:
			break;
		}
	}
}
