/*
 * A bomb obstacle in the boss fight. It moves forward along z each frame and slows to speed 4
 * after landing. When the player's body touches it, it is launched at the boss with a velocity
 * change. A launched bomb that reaches the boss plays an explosion on the boss, removes itself and
 * plays the boss's hit animation. It also removes itself when the boss is gone, when the boss
 * fight has ended, or when it leaves the camera view.
 */
using UnityEngine;

public class BossAnJieBoom : BossObstacleBase
{
	private Rigidbody m_rigidBody { get; set; }
	private SphereCollider	m_sphereCollider{get;set;}
	private bool m_bAttackBoss { get; set; }

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	void Start ()
	{
		m_bAttackBoss = false;
		m_rigidBody = this.gameObject.GetComponent<Rigidbody>();
		m_sphereCollider = transform.GetComponent<SphereCollider>();
	} 

	void Update ()
	{
		if (BossControl.BC == null) {
			RemoveObstacle ();
			return;
		}
		// Removal needs both conditions: the player has left the boss fight and the boss reports
		// its end.
		if (!PlayerControl.Pc.m_bIsPlayingBoss && BossControl.BC.m_bIsEnd) {
			RemoveObstacle ();
			return;
		}

		Vector3 postion = this.transform.position;
		if (m_bAttackBoss) {
			// 触飞时逐渐归位
			Vector3 p_vLineA_1 = Vector3.zero;
			Vector3 p_vLineA_2 = new Vector3((this.transform.position).x, 0, 0);
			Vector3 p_vLerp = Vector3.Lerp(p_vLineA_2, p_vLineA_1, Time.deltaTime);
			postion.x = p_vLerp.x;
		}
		postion.z += m_fMoveSpeed * Time.deltaTime;
		this.transform.position = postion;
	}

	void OnTriggerEnter (Collider other)
	{
		GameGroud gameGroud =  other.transform.GetComponent<GameGroud>();
		if (gameGroud != null) {
			// A launched bomb ignores ground contact so its launch speed is not replaced by the
			// landing speed.
			if (m_bAttackBoss)
				return;
			CreateInvokeToChangeSpeed ();
			if(m_targetUI)
			{
				m_targetUI.RemoveTargetUI(true);
				m_targetUI = null;
			}
			// Only the first landing triggers the boss novice step.
			if (m_bNoTouchFloor) {
				m_bNoTouchFloor = false;
				BossControl.BC.m_bossNoviceControl.OnPlayBossNovice();
			}
		} else if (other.gameObject.name.Equals ("playerBody")) {
			// 触飞BOSS
			if(!m_bAttackBoss)
			{
				Sound.getInstance().Play( "voice_hitboss", 1, false, true );
				m_bAttackBoss = true;
				OnAttackBoss ();
			}
		} else if (other.gameObject.name.Equals ("player_boss_anjie") && m_bAttackBoss) {
			// 引爆 Attack
			Sound.getInstance().Play("voice_bomb",1,false,true);
			OnPlayBommEffect ();
			BossControl.BC.GetBossItem().PlayBehitAnim(3.0f);
		}
	}

	protected override void OnChangeSpeedOnFloor(){
		if (m_bAttackBoss)
			return;
		m_fMoveSpeed = 4;
	}

	private void OnAttackBoss(){
		// Launch speed is 2.5 times the boss's speed, so a boss speed of 6 gives 15.
		m_fMoveSpeed = BossControl.BC.GetBossItem ().m_fMoveSpeed * 2.5f;
		Vector3 newFoce=BossControl.CalculaAttackBossSpeed (m_fMoveSpeed,this.transform.position);
		this.gameObject.GetComponent<Rigidbody> ().AddForce(newFoce,ForceMode.VelocityChange);
	} 

	private void OnPlayBommEffect(){
		CreateBoomEffect ();
		RemoveObstacle ();
	}
	
	void CreateBoomEffect(){
		string str_effectName = "Effects-zhadan";
		string str_obstaclePath = "prefab/" + str_effectName;
		ResourceHelper.Instantiate (str_effectName, str_obstaclePath,
		                            (name, res) => {
			GameObject go =  Instantiate(res) as GameObject;
			go.transform.name = str_effectName;
			go.transform.parent = BossControl.BC.GetBossItem().GetAttackBossTransform();
			go.transform.localPosition = Vector3.zero;
			Object.Destroy(go,3.0f);
		}
		);
	}
	void OnBecameInvisible() {
		RemoveObstacle ();
	}
}
