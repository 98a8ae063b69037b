/*
 * Shared state for boss obstacles: speed, the id from BossObstacleManager, an optional target UI
 * and a flag for the first ground touch. It also places obstacles relative to the boss and removes
 * them by id.
 */
using UnityEngine;

public class BossObstacleBase : MonoBehaviour {

	protected float m_fMoveSpeed {
		set;
		get;
	}

	public int m_nId {
		set;
		get;
	}

	protected BossTarget m_targetUI {
		set;
		get;
	}

	protected bool m_bNoTouchFloor {
		get;
		set;
	}

	protected virtual void Awake()
	{
		// -1 means not yet registered; it is replaced once the spawner stores the manager's id.
		m_nId = -1;
		m_targetUI = null;
		m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed();
		m_bNoTouchFloor = true;
	}


	public virtual void SetTargetUI(BossTarget target_ui)
	{
		m_targetUI = target_ui;
	}

	protected virtual void RemoveObstacle()
	{
		BossObstacleManager.GetIntance().RemoveObstacle(m_nId);
	}

	public virtual void SetBornPos(Vector3 v3_bossPos, Vector3 v3_posInfo)
	{
		Vector3 v3_object = v3_bossPos;
		v3_object.y += v3_posInfo.y;
		// Example: boss at (0.3, 0, 10) with info (1, 1, -6) gives (1, 1, 16). X is the lane
		// itself, and Y and Z are offsets from the boss.
		v3_object.z -= v3_posInfo.z;
		v3_object.x = v3_posInfo.x;
		this.transform.position = v3_object;
	}

	protected virtual void CreateInvokeToChangeSpeed()
	{
		// The speed change runs 0.1s later through a subclass override of OnChangeSpeedOnFloor.
		Invoke("OnChangeSpeedOnFloor", 0.1f);
	}

	protected virtual void OnChangeSpeedOnFloor()
	{

	}
}
