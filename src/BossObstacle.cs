/*
 * A falling boss obstacle. It moves along Z each frame and plays an impact effect the first time
 * it hits the ground, which also advances the tutorial. On ground contact it schedules its own
 * removal and, after 0.1s, slows to speed 4. Touching the player's body reports a possible death.
 */
using UnityEngine;

public class BossObstacle : BossObstacleBase {

	public float m_fLeftTime;

	public BossObstacle()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}

	void Start () {
		// A zero or negative lifetime defaults to 3 seconds after landing.
		if (m_fLeftTime <= 0) {
			m_fLeftTime = 3;
		}
	}
	
	void Update () {
		// After the fight ends, the obstacle removes itself on its next frame.
		if (BossControl.BC.m_bIsEnd == true) {
			OnDisappear();
			return;
		}
		Vector3 v3_pos = this.transform.position;
		v3_pos.z += m_fMoveSpeed * Time.deltaTime;
		this.transform.position = v3_pos;
	}

	void OnWillDisappear()
	{
        // This guard stops repeated ground contacts from scheduling removal more than once or
        // clearing the target UI twice.
        if (!IsInvoking("OnDisappear"))
        {
            Invoke("OnDisappear", m_fLeftTime);
           
            if (m_targetUI)
            {
                m_targetUI.RemoveTargetUI(true);
                m_targetUI = null;
            }
        }
	}
	
	void OnDisappear()
	{
		RemoveObstacle();
	}

	void OnTriggerEnter(Collider other)
	{
		GameGroud _GameGroud = other.transform.GetComponent<GameGroud>();
		if (_GameGroud != null) {
			if (m_bNoTouchFloor == true) { // 播放砸地效果
				PlayZhuziEffect();
				m_bNoTouchFloor = false;
				// Only the first ground contact advances the tutorial.
				BossControl.BC.m_bossNoviceControl.OnPlayBossNovice();
			}
			OnWillDisappear();
			CreateInvokeToChangeSpeed();
		} else if (other.gameObject.name.Equals("playerBody")) {
			PlayerControl.Pc.PossiblePlayerDeathEvent(null, null, AnimManagerBase.EnAnimState.None);
		}
	}

	protected override void OnChangeSpeedOnFloor()
	{
		m_fMoveSpeed = 4;
	}

	private void PlayZhuziEffect()
	{
		Sound.getInstance().Play("voice_bossblock", 1.0f, false, true);

		GameObject gobj_effect = SceneControl.Instance.LoadParticeResEffect("prefab", "Effect_bossGongji");
		Transform tf_effect = gobj_effect.transform;
		tf_effect.parent = this.gameObject.transform;
		tf_effect.localPosition = new Vector3(0, -0.25f, 0.15f);
		tf_effect.localEulerAngles = new Vector3(90, 0, 0);
	}
}
