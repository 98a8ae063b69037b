/*
 * When an object named playerBody leaves this trigger, three separate obstacle-jump counters each
 * go up by one.
 */
using UnityEngine;

public class OnJumpEvent : MonoBehaviour {


	void OnTriggerExit(Collider other) {
		if(other.gameObject.name.Equals("playerBody")){

			DataManager.instance.JumpObscleNum();
			DayQuestData.GetInstance().jumpObscleOnce++;
			AchievementData.GetInstance().jumpObsNum++;
		}

	}

}
