/*
 * Data for one obstacle to spawn: its kind, a lane index used as the X position, and a spawn
 * distance that callers turn into a Z offset.
 */
using UnityEngine;

public class BossObstacleInfo {
	public BossObstacleKind m_obstacleKind;
	public int m_nRoadIndex;
	public int m_nBornDis;


	public BossObstacleInfo(BossObstacleKind en_kind, int n_roadIndex, int n_bornDis = 0)
	{
		m_obstacleKind = en_kind;
		m_nRoadIndex = n_roadIndex;
		m_nBornDis = n_bornDis;
	}
}
