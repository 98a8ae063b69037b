/*
 * Ends a mission when an object named playerBody passes through this trigger. Entering eases the
 * player's camera anchor to a fixed local pose. Leaving plays the win animation, stops the player,
 * spawns an effect prefab under this box, and half a second later asks mission control to
 * calculate the result and deactivates the box. Enter and exit keep separate timestamps, each with
 * its own one-second debounce.
 */
using UnityEngine;
using System.Collections;

public class EndMissionBox : MonoBehaviour {
	/// <summary>
	/// Time of the last accepted enter. Starting at 0 means touches in the first second of play
	/// fail the greater-than-1.0 test.
	/// </summary>
	float m_lastTouchTimeEnter = 0;
	float m_lastTouchTimeExit  = 0;

	void OnTriggerEnter(Collider other)
	{
		float				cTime = Time.time;
		
		// Example: an enter at t=10.0 is accepted, one at 10.6 is ignored (0.6 is not above 1.0),
		// and one at 11.2 is accepted.
		if(other.gameObject.name.Equals("playerBody") && (cTime - m_lastTouchTimeEnter) >1.0f)
		{
			m_lastTouchTimeEnter = cTime;
			OnMoveCamera();
		}
	}

	void OnMoveCamera()
	{
		Transform camTrform = PlayerControl.Pc.GetCameraAnchor();
		Vector3		vPos = new Vector3(0 , 1.7f , -3.17f);

		// The position tween and the rotation tween run together over the same 0.5 s in local
		// space, so the anchor ends at this pose relative to its parent.
		Hashtable	hashTableA = new Hashtable();
		hashTableA.Add("position" , vPos);
		hashTableA.Add("time", 0.5f);
		hashTableA.Add("islocal" , true);
		hashTableA.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(camTrform.gameObject, hashTableA);

		Vector3 vRotation = new Vector3(4.83f, 0 ,0);

		Hashtable	hashTableB = new Hashtable();
		hashTableB.Add("rotation" , vRotation);
		hashTableB.Add("time", 0.5f);
		hashTableB.Add("islocal" , true);
		hashTableB.Add("easetype",iTween.EaseType.linear);
		iTween.RotateTo(camTrform.gameObject, hashTableB);
	}


	void OnTriggerExit(Collider other)
	{
		float cTime = Time.time;
		if(other.gameObject.name.Equals("playerBody") && (cTime - m_lastTouchTimeExit) > 1.0f)
		{
			m_lastTouchTimeExit = cTime;
			PlayerAnimManager.Am.Play(AnimManagerBase.EnAnimState.Win_1, 0.0f);
			OnPlayEffect();
		}
	}

	void OnPlayEffect()
	{
		PlayerControl.Pc.OnEndGameDo(false);
		CreateEndMissionEffect();
		// Invoke finds the method by its name, so this string must match OnAfterWinAction exactly.
		Invoke("OnAfterWinAction", 0.5f);
	}

	void CreateEndMissionEffect()
	{
		string  str_smokeName = "Eff_lihua01";
		string path = "prefab/" + str_smokeName;
		// The effect is parented to this box, so the localPosition below is an offset from the
		// box.
		ResourceHelper.Instantiate(str_smokeName, path, delegate(string name, Object res) {
			GameObject  obj = (GameObject)Object.Instantiate(res);

			obj.transform.name = str_smokeName;
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, 3.534f, 10.12f);
		});
	}

	void OnAfterWinAction()
	{
		SceneControl.Instance.m_missionControl.OnCalculateResult();
		// Deactivating the box stops it from receiving any further trigger callbacks.
		gameObject.SetActive(false);
	}
}
