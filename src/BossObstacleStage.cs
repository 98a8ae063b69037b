/*
 * Inspector-editable layout data for boss obstacle stages. Each stage holds items, and each item
 * lists obstacles with a position index and a kind.
 */
using UnityEngine;

public class BossObstacleStage : MonoBehaviour {

	public BossAllStage m_allStage;

	// Use this for initialization
	void Start () {
	
	}


	[System.Serializable]
	public class BossObstacleItem {
		public int m_nPosIndex;
		public BossObstacleKind m_enKind = BossObstacleKind.NODE;
	}

	[System.Serializable]
	public class BossStageItem {
		public BossObstacleItem[] m_obstacleItem;
	}

	[System.Serializable]
	public class BossStageInfo {
		public BossStageItem[] m_stageItem;
	}

	[System.Serializable]
	public class BossAllStage {
		/// <summary>
		/// Four stage slots by default; each stays null until filled in.
		/// </summary>
		public BossStageInfo[] m_stageInfo = new BossStageInfo[4];
	}
}
