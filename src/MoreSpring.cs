/*
 * Launches the player along a spring path when its playerBody collider enters the trigger, at most
 * once every 3 seconds and never in the SurperMan props state. The jumpPoints transforms are read
 * as world positions at trigger time and passed to PlayerControl.SpringEvent with the Jump_2
 * animation and CrossSpring curve, and then a sound plays.
 */
using UnityEngine;

public class MoreSpring : ItemBase
{
	private float m_fLastTime = 0.0f;
	public Transform[] jumpPoints = new Transform[0];

	protected override void OnTriggerEnter(Collider other)
	{
		float curTime = Time.time;
		if (other.gameObject.name.Equals("playerBody") && (curTime - m_fLastTime > 3.0f) && Game.GetInstance().propsState != PropsState.SurperMan)
		{
			m_fLastTime = curTime;
			Vector3[] pointArr = getJumpPoints(jumpPoints);
			PlayerControl.Pc.SpringEvent(
				pointArr,
				false,
				AnimManagerBase.EnAnimState.Jump_2,
				PlayerControl.CurveState.CrossSpring);

			Sound.getInstance().Play("voice_tanhuangjia", 1, false, true);
		}
	}

	private Vector3[] getJumpPoints(Transform[] path_trans)
	{
		Vector3[] world_points = new Vector3[path_trans.Length];
		
		for (int i = 0; i < world_points.Length; i++)
		{
			world_points[i] = path_trans[i].position;
		}
		
		// Every moveAxis case is empty, so the points come back exactly as read.
		for (int i = 0; i < world_points.Length; i++)
		{
			switch (Game.GetInstance().moveAxis)
			{
			case MoveAxis.Forword:
				break;
				
			case MoveAxis.Back:
				break;
				
			case MoveAxis.Left:
				break;
				
			case MoveAxis.Right:
				break;
			}
		}

		return world_points;
	}
}
