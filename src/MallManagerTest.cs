using UnityEngine;

public class MallManagerTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // This needs at least two Star entries, otherwise it throws IndexOutOfRangeException.
	    Debug.Log(MallManager.instance.mallStarList[0].effect);
	    Debug.Log(MallManager.instance.mallStarList[1].effect);
	    Debug.Log(MallManager.instance.mallStarList[0].buy_way);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
