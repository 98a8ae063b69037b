/*
 * Base for boss-entrance views: Start creates the boss item through the CreateBossItem override,
 * and each frame extends the road as the boss advances and runs OnStoryUpdate while m_bIsStory is
 * set. OnBeginAttackBoss ends the story and starts the fight, and RemoveBoss shifts the player to
 * RelativeAxis 1 before removing the boss item.
 */
using UnityEngine;

public class BossViewBase : MonoBehaviour 
{
	public bool m_bIsStory {get;set;}
	public EnBossKind m_bossKindView{get;set;}
	protected BossItemBase m_bossItem{get;set;}
	protected int m_nAddNextTimes{get;set;}
	protected virtual void Awake ()
	{
		m_bIsStory = false;
		m_nAddNextTimes = 0;
	}

	protected virtual void Start ()
	{
		CreateBossItem();
	}

	protected virtual void Update ()
	{
		IsAddNextRoad();
		if(m_bIsStory)
		{
			OnStoryUpdate();
		}
	}
	protected virtual void IsAddNextRoad()
	{
		if ( m_bossItem != null ) {
			// Thresholds grow by 200 from 400: the boss crossing z 400 requests road 1 and z 600
			// requests road 2, with at most one request per frame.
			if (m_bossItem.transform.position.z >= m_nAddNextTimes * 200 + 400 ) {
				m_nAddNextTimes += 1;
				SceneControl.Instance.OnAddBossNextRoad(m_nAddNextTimes);
			}
		}
	}
	
	protected virtual void CreateBossItem ()
	{
	}
	public virtual void PlayFrontBossStory()
	{
	}

	protected virtual void OnStoryUpdate ()
	{
	}
	protected virtual void PlayBossStory ()
	{
	}
	protected virtual void OnBeginAttackBoss ()
	{
		m_bIsStory = false;
		m_bossItem.m_bMoving = true;
		PlayerControl.Pc.m_bIsPlayingBoss = true;

		BossControl.BC.CreateObstacleInvoke();

		MainScenePanel.Msp.ShowBossComing(false);
	}
	public virtual void RemoveBoss()
	{
		if ( m_bossItem != null ) {

			if ( PlayerControl.Pc != null ) {
				
				bool _bIsBreak = false;

				while(!_bIsBreak)
				{
					if( PlayerControl.Pc.RelativeAxis >= 1)
					{
						_bIsBreak = true;
					}
					else
					{
						Vector3 _pos = PlayerControl.Pc.PlayerBody.localPosition;
						_pos.x += 1.0f;
						PlayerControl.Pc.PlayerBody.localPosition = _pos;
						
						PlayerControl.Pc.RelativeAxis += 1.0f;
					}
				}
			}			

			m_bossItem.RemovBossItme();
			m_bossItem = null;
		}
	}
	public virtual BossItemBase GetBossItem()
	{
		return m_bossItem;
	}
}
