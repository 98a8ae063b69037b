/*
 * A ground marker that slides along +z at the game's move speed and is placed relative to the
 * boss. 0.8 seconds after its kind is set, it asks the boss item to spawn the matching bomb, dog
 * or pillar at its slot, and it destroys itself once the boss fight ends.
 */
using UnityEngine;

public class BossTarget : MonoBehaviour 
{
	BossObstacleKind m_obstacleKind{get;set;}
	Vector3 m_vecPosInfo{get;set;}
	float m_fMoveSpeed{get;set;}
	
	void Start()
	{
		m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed();
	}

	void  Update () 
	{
		if(BossControl.BC.m_bIsEnd)
		{
			RemoveTargetUI(false);
			return;
		}
		Vector3 _curPos = transform.position;
		_curPos.z += m_fMoveSpeed * Time.deltaTime;
		transform.position = _curPos;

	}
	public void SetBornPos(Vector3 v3_bossPos,Vector3 v3_posInfo)
	{
		m_vecPosInfo = v3_posInfo;
		Vector3 _pos = Vector3.zero;
		_pos.y = 0.2f;
		// z is the boss z minus the slot's z offset and x is taken as is: boss z 100 and slot (1,
		// 0, 30) give (1, 0.2, 70).
		_pos.z = v3_bossPos.z - (0 +  m_vecPosInfo.z);
		_pos.x = m_vecPosInfo.x;
		if(Vector3.zero != _pos)
		{
			transform.position = _pos;
		}
	}
	public void SetObstacleKind(BossObstacleKind en_kind)
	{
		m_obstacleKind = en_kind;
		Invoke("OnCreateObstacle",0.8f);
	}
	public void RemoveTargetUI(bool b_shack = true)
	{
		if ( gameObject )
		{
			Destroy(gameObject);
			if(b_shack)
			{
				BossControl.BC.GetBossItem().OnBeginShackCamera();
			}
		}
	}
	void OnCreateObstacle()
	{
		if(BossObstacleKind.BOOM == m_obstacleKind)
		{
			BossControl.BC.GetBossItem().CreateOneBoomdan(m_vecPosInfo,this);
		}
		else if(BossObstacleKind.DOG == m_obstacleKind)
		{
			BossControl.BC.GetBossItem().CreateOneDog(m_vecPosInfo,this);
		}
		else if(BossObstacleKind.PILLAR == m_obstacleKind)
		{
			BossControl.BC.GetBossItem().CreateOnePillar(m_vecPosInfo,this);
		}
	}
}
