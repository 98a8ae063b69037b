/*
 * Keeps a boss health bar facing the main camera every frame and shows health by scaling the child
 * HPLine along x. The most recently awakened instance is published through a static getter for
 * callers of updateHP.
 */
using UnityEngine;

public class BossHP : MonoBehaviour {

    private static BossHP _instance;
    private Camera gameCamera;
    private Transform hpLine;

	// Use this for initialization
	void Awake () {
        gameCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        hpLine = this.transform.Find("HPLine").GetComponent<Transform>();
        _instance = this;
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(gameCamera.transform);
	}

    public static BossHP getInstance {
        get { return _instance; }
    }

    public void updateHP(float hpPercent) {
        // The value is clamped to 0..1 before it is written, e.g. 1.3 becomes 1 and -0.2 becomes
        // 0, so the bar's x scale stays within its full width.
        if(hpPercent > 1)
            hpPercent = 1;
        if(hpPercent < 0)
            hpPercent = 0;
        Vector3 v = hpLine.transform.localScale;
        v.x = hpPercent;
        hpLine.transform.localScale = v;
    }
}
