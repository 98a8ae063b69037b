/*
 * When the playerBody collider enters the trigger, passes -1 to SceneControl.SetSceneName, starts
 * the game and plays the new-map sound.
 */
using UnityEngine;

public class NextSceneLogic : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Equals("playerBody"))
		{
			SceneControl.Instance.SetSceneName(-1);
			SceneControl.Instance.StartGame();
			Sound.getInstance().Play("voice_newmap", 1, false, true);
		}
	}
}
