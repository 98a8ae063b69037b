/*
 * A robot-dog obstacle in the boss fight that runs forward. Its behavior depends on whether
 * SetDogFace has turned it. An unturned dog switches to Run on landing, slows to speed 4, and is
 * launched at the boss when the player's body touches it. A turned dog lands at 1.4 times the
 * game's current speed and kills the player on contact; only a mouse click sends it to the boss. A
 * launched dog that reaches the boss plays an effect and the boss's hit animation.
 */
using UnityEngine;

public class BossAnJieDog : BossObstacleBase
{
	protected bool m_bAttackBoss{ get; set;}
	protected AnimManagerBase m_animManager{ get; set;}
	protected GameObject m_goRender{ get; set;}
	protected bool m_isChangeFace{get;set;}
	protected override void Awake ()
	{
		base.Awake ();
		m_bAttackBoss = false;
		m_isChangeFace = false;
		m_animManager = this.gameObject.AddComponent<AnimManagerBase>();
		// Attack_1 is set to loop; Start plays it first, and removal waits while it is playing.
		m_animManager.UpdateOneAnimMode(AnimManagerBase.EnAnimState.Attack_1,WrapMode.Loop);
		
	}
	
	protected virtual void Start ()
	{
		m_animManager.CrossFade (AnimManagerBase.EnAnimState.Attack_1);
		m_goRender = this.transform.Find ("player_role_jiqigou").gameObject;
	}
	
	protected virtual void Update ()
	{
		MoveDog ();
		bool isRemove = false;
		bool isAttack_1 = m_animManager.IsPlaying (AnimManagerBase.EnAnimState.Attack_1);
		// Removal happens when the render child is off-screen or the boss fight is over, but not
		// while Attack_1 plays. Player death removes the dog in every case.
		if (m_goRender.renderer.isVisible == false || !PlayerControl.Pc.m_bIsPlayingBoss) {
			if (isAttack_1 == false) {
				isRemove = true;
			}
		}
		if (Game.GetInstance ().playerState == PlayerState.Death) {
			isRemove = true;
		}
		if (isRemove) {
			RemoveObstacle ();
		}
	}

	public void SetDogFace(float f_ang){
		Vector3 p_rolLocalAngle = this.transform.localEulerAngles;
		// Adds f_ang degrees to the yaw, so 0 plus 180 faces it backward. The flag then changes
		// how the dog lands, collides and reacts to clicks.
		p_rolLocalAngle.y = p_rolLocalAngle.y + f_ang;
		this.transform.localEulerAngles = p_rolLocalAngle;
		m_isChangeFace = true;
	}
	
	protected void MoveDog ()
	{
		float f_moveForward = m_fMoveSpeed * Time.deltaTime;
		Vector3 player_pos = this.transform.position;
		player_pos.z += f_moveForward;

		if (m_bAttackBoss) {
			// 触飞时逐渐归位
			Vector3 p_vLineA_1 = Vector3.zero;
			Vector3 p_vLineA_2 = new Vector3((this.transform.position).x, 0, 0);
			Vector3 p_vLerp = Vector3.Lerp(p_vLineA_2, p_vLineA_1, Time.deltaTime);
			player_pos.x = p_vLerp.x;
		}

		this.transform.position = player_pos;
	}

	protected override void CreateInvokeToChangeSpeed(){
		// A turned dog skips the base class's deferred speed change and applies its landing speed
		// at once.
		if (!m_isChangeFace) {
						base.CreateInvokeToChangeSpeed ();
		} else {
			OnChangeSpeedOnFloor();		// 直接改变速度
		}
	}

	protected override void OnChangeSpeedOnFloor(){
		if (m_bAttackBoss)
			return;
		if(m_isChangeFace)
		{
			// A turned dog runs at 1.4 times the game speed, so a speed of 10 gives 14.
			m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed () * 1.4f;
		}else{
			m_fMoveSpeed = 4;
		}
	}

	protected virtual void OnTriggerEnter (Collider other)
	{
		GameGroud gameGroud = other.transform.GetComponent<GameGroud> ();
		if (null != gameGroud) {
			// The target marker is destroyed on any ground contact, even for a launched dog.
			if(m_targetUI != null)
			{
				GameObject.Destroy(m_targetUI.gameObject);
				m_targetUI = null;
			}
			if (m_bAttackBoss)
				return;
			m_animManager.CrossFade (AnimManagerBase.EnAnimState.Run);
			CreateInvokeToChangeSpeed ();
			if (m_bNoTouchFloor) {
				m_bNoTouchFloor = false;
				BossControl.BC.m_bossNoviceControl.OnPlayBossNovice();
			}
		} else if (other.gameObject.name.Equals ("playerBody")) {
			// 触飞BOSS
			if (m_bAttackBoss)
				return;
			if(!m_isChangeFace)
			{
				Sound.getInstance().Play( "voice_hitboss", 1, false, true );
				PlayerAnimManager.Am.CrossFadeQueue(AnimManagerBase.EnAnimState.Attack_1,AnimManagerBase.EnAnimState.Run,1.0f);
				Sound.getInstance().Play("voice_shexianggou_die", 1, false, true);
				OnFlyToBoss ();
			}else{
				AnimManagerBase.EnAnimState state = AnimManagerBase.EnAnimState.Die_4;
				// A turned dog kills the player with the Die_4 animation, plays a hit effect 0.4
				// below itself, and removes itself.
				PlayerControl.Pc.PossiblePlayerDeathEvent (null,null,state);		//玩家死亡
				CreateDeathPlayerEffect();
				RemoveObstacle();
			}
		} else if (other.gameObject.name.Equals ("player_boss_anjie") && m_bAttackBoss) {
			// 引爆 Attack
			CreateBoomEffect ();
			RemoveObstacle ();
			BossControl.BC.GetBossItem().PlayBehitAnim(1.0f);
		}
	}

	protected void CreateBoomEffect(){
		string str_effectName = "Effect_daji";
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

	protected void CreateDeathPlayerEffect(){
		string str_effectName = "Effect_daji";
		string str_obstaclePath = "prefab/" + str_effectName;
		ResourceHelper.Instantiate (str_effectName, str_obstaclePath,
		                            (name, res) => {
			GameObject go =  Instantiate(res) as GameObject;
			go.transform.name = str_effectName;
			Vector3 pos = this.transform.position;
			pos.y -= 0.4f;
			go.transform.position = pos;
			Object.Destroy(go,3.0f);
		}
		);
	}
	
	protected virtual void OnMouseUp ()
	{
		// A click only acts on a turned dog that has not been launched. After launch the forward
		// speed is set to 0, so only the applied force moves it.
		if (!m_bAttackBoss) {
			if (m_isChangeFace) {
				Sound.getInstance ().Play ("voice_hitboss", 1, false, true);
				Sound.getInstance ().Play ("voice_shexianggou_die", 1, false, true);
				OnFlyToBoss ();
				m_fMoveSpeed = 0;
				BossControl.BC.m_bossNoviceControl.OnClickBackBossDogNvioce ();
			}
		}
	}
	
	protected void OnFlyToBoss ()
	{
		// The guard makes the launch happen once. Each launch counts one casual event and one boss
		// dog.
		if (!m_bAttackBoss) {
			m_bAttackBoss = true;
			m_animManager.CrossFade(AnimManagerBase.EnAnimState.Beaten_1);		//播放被击飞的动画
			if(!m_isChangeFace)
			{
				// An unturned dog's launch speed is 2.5 times the boss's speed; a turned dog uses
				// 1.0 when the launch force is computed.
				m_fMoveSpeed = BossControl.BC.GetBossItem ().m_fMoveSpeed * 2.5f;
			}else{
				m_fMoveSpeed = 1.0f;
			}
			Vector3 newFoce=BossControl.CalculaAttackBossSpeed (m_fMoveSpeed,this.transform.position);
			this.gameObject.GetComponent<Rigidbody> ().AddForce(newFoce,ForceMode.VelocityChange);
			PlayerControl.Pc.NaeCasualEvent (1);
			Game.GetInstance ().AddBossDogSum (1);
		}
	}
}
