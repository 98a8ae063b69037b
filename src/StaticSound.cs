/*
 * Plays a named ambient sound once when the player comes within 8 units of this object. The sound
 * is picked from the object's name in Start, distance is checked on every fifth frame, and
 * re-enabling the object lets it play again.
 */
using UnityEngine;

public class StaticSound : MonoBehaviour {

    private float distance = 0f;
    private Vector3 dis_vec = new Vector3(0f, 0f, 0f);
    private string soundName = string.Empty;
    private bool isPlaying = false;

	// Use this for initialization
	void Start () {
        isPlaying = false;
        if (this.name == "block_A_yanshu_stand")
        {
            soundName = "voice_yanshu";
        }
        if (this.name == "block_A_shirenhua_2" || this.name == "block_D_shirenhua_1")
        {
            soundName = "voice_shirenhua";
        }
        if (this.name == "block_D_nainiu")
        {
            soundName = "voice_cow2";
        }
        if (this.name == "block_A_river")
        {
            soundName = "voice_river";
        }
	}

    void OnEnable()
    {
        isPlaying = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 5 != 0)
        {
            return;
        }

        if (isPlaying)
        {
            return;
        }

        dis_vec = PlayerControl.Pc.Player.position - this.transform.position;
        distance = dis_vec.sqrMagnitude;

        // Squared distance is compared, so 64 means 8 units.
        if (distance < 64f && !isPlaying)
        {
            Sound.getInstance().Play(soundName, 1f, false, true);
            isPlaying = true;
        }
	}
}
