/*
 * Logs the stored revival count once when the component starts.
 */
using UnityEngine;


public class AchieveManagerTest : MonoBehaviour {
	int ss;

	void Start () {

		Debug.Log("累计复活次数 :" + DataManager.instance.dataAI.resurrectionNum);
	}

	void Update () {

	}
}
