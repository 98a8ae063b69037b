/*
 * Plays a three-step countdown on its sprite. Start plays the first sound and tween. Each time the
 * tween finishes, the counter advances, the sprite and sound change, and the tween replays. After
 * the third finish it closes TimerPanel, opens MainScenePanel and sets the time scale back to 1.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/TimerPanelAction")]
public class TimerPanelAction : MonoBehaviour {
	UISprite countDown;
	UIPlayTween play;
	int timer = 0;

	void Start () {
		countDown = GetComponent<UISprite>();
		Sound.getInstance().Play("voice_daojishi3", 1.0f, false, true);
		play=GetComponent<UIPlayTween>();
		EventDelegate.Add (play.onFinished, OnFinish);
		play.Play (true);
	}

	void OnFinish ()
	{
		// Trace: the first finish moves timer from 0 to 1 and shows daojishi_2, the second moves
		// it to 2 and shows daojishi_1, and the third, with timer at 2, ends the countdown.
		if (timer >= 2) {
			UIManager.getInstance ().activePanel ("TimerPanel", false);
			UIManager.getInstance ().activePanel ("MainScenePanel", true);
			Time.timeScale = 1;
		} else {
			timer ++;


			if(timer == 1)
			{
				Sound.getInstance().Play("voice_daojishi2", 1.0f, false, true);
				countDown.spriteName = "daojishi_2";
			}
			else if (timer == 2)
			{
				Sound.getInstance().Play("voice_daojishi1", 1.0f, false, true);
				countDown.spriteName = "daojishi_1";
			}
			play.Play(true);
		}

	}

}
