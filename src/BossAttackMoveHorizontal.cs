/*
 * Moves an object's X position toward lane -1, 0 or 1 over a set time. A caller starts a move with
 * one of the OnBeginMoveTo methods, passing the current X, and then calls OnMoveHorizontal each
 * frame with the transform to move. When the time runs out, X snaps to the target, a sound plays
 * and m_bMoving clears.
 */
using UnityEngine;

public class BossAttackMoveHorizontal {

	private Vector3 m_fTarget;
	private Vector3 m_fBeign;
	
	public bool m_bMoving;

	private float m_fMoveTime {
		set;
		get;
	}

	private float m_fUsedTime {
		set;
		get;
	}

	public BossAttackMoveHorizontal()
	{
		m_fTarget = Vector3.zero;
		m_fBeign = Vector3.zero;
		m_bMoving = false;	

		m_fMoveTime = 0.5f;
		m_fUsedTime = 0.0f;
	}

	public void OnBeginMoveToLeft(float f_curX, float f_time)
	{
		m_fTarget.x = -1;
		m_fBeign.x = f_curX;
		m_bMoving = true;
		
		m_fUsedTime = 0;
		m_fMoveTime = f_time;
	}
	
	public void OnBeginMoveToRight(float f_curX, float f_time)
	{
		m_fTarget.x = 1;
		m_fBeign.x = f_curX;
		m_bMoving = true;
		
		m_fUsedTime = 0;
		m_fMoveTime = f_time;		
	}

	public void OnBeginMoveToMid(float f_curX, float f_time)
	{
		m_fTarget.x = 0;
		m_fBeign.x = f_curX;
		m_bMoving = true;
		
		m_fUsedTime = 0;
		m_fMoveTime = f_time;
	}


	public void OnMoveHorizontal(Transform tf_target)
	{
		if (m_bMoving == false) {
			return;
		}

		m_fUsedTime += Time.deltaTime;
		// This is the fraction of the move that is done. For example, 0.25s used of 0.5s gives
		// 0.5, which puts X halfway from the start to the target. A zero move time gives infinity,
		// so X snaps straight to the target.
		float f_value = m_fUsedTime/m_fMoveTime;
		float f_newX = 0;
		if (1 <= f_value) {
			m_bMoving = false;
			f_newX = m_fTarget.x;
			Sound.getInstance().Play("voice_bosscar_huandao", 1.0f, false, true);
		} else {
			f_newX = Vector3.Lerp(m_fBeign, m_fTarget, f_value).x;
		}

		Vector3 v3_pos = tf_target.position;
		v3_pos.x = (float)f_newX;
		tf_target.position = v3_pos;
	}
}
