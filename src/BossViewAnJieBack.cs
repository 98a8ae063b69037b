/*
 * Stages the boss entrance where the boss comes from behind: the boss spawns at the origin with
 * the player placed 12 units ahead, the camera first faces back, and after 2 seconds it swings to
 * the front while boss music starts. Each story frame moves the boss along the run direction; once
 * the boss closes to the attack distance, it is snapped back to that gap, matched to the game
 * speed and given its dialogue. Five seconds later the fight begins and the boss health bar
 * appears.
 */
using UnityEngine;
using System.Collections;

public class BossViewAnJieBack : BossViewBase 
{
	float m_fAttackDis;
	bool m_bStopStoryUpdate;
	protected override void Awake ()
	{
		base.Awake ();
		m_bossKindView = EnBossKind.BossAnJieBack;

		m_fAttackDis = 12;

		m_bStopStoryUpdate = false;

		// Runs once here: calls MoveHorizonalActionEvent with true when RelativeAxis is 1 or more,
		// with false when it is -1 or less, and at 0 only cancels a pending call of itself.
		OnPlayerTrunToMid();
	}
	void OnPlayerTrunToMid()
	{
		if(0 == PlayerControl.Pc.RelativeAxis)
		{
			CancelInvoke("OnPlayerTrunToMid");
		}
		else if(PlayerControl.Pc.RelativeAxis >= 1)
		{
			PlayerControl.Pc.MoveHorizonalActionEvent(true);
		}
		else if(PlayerControl.Pc.RelativeAxis <= -1)
		{
			PlayerControl.Pc.MoveHorizonalActionEvent(false);
		}
	}
	protected override void CreateBossItem ()
	{
		string _bossName = "player_boss_anjie";
		string resourcePath = "prefab/" + _bossName;
		ResourceHelper.Instantiate(resourcePath,resourcePath,delegate(string name, Object res) {

			RemoveBoss();

			GameObject _bossObj = Instantiate(res) as GameObject;
			_bossObj.transform.name = _bossName;
			
			PlayerControl.Pc.Player.eulerAngles = Vector3.zero;
			Game.GetInstance().MoveDirection = Vector3.forward;
			Vector3 _pos = new Vector3(0.0f,0.0f,m_fAttackDis);
			_bossObj.transform.position = Vector3.zero;
			PlayerControl.Pc.Player.position = _pos;
			m_bossItem = _bossObj.AddComponent<BossItemAnJieBack>();
			m_bossItem.m_bossKindItem = m_bossKindView;
			
		},true,false);
		
		// The camera anchor jumps to a fixed pose now, and onPlayBackBossStory tweens it to the
		// front pose 2 seconds later.
		SetBeginStoryCamera();
		Invoke("onPlayBackBossStory",2f);
	}
	void onPlayBackBossStory()
	{
		SetFrontCameraPos();
		PlayBossStory();
		MainScenePanel.Msp.ShowBossComing(true);
	}
	protected override void PlayBossStory ()
	{
		Music.GetInstance().Stop(Music.MusicType.Back);
		Music.GetInstance().Stop(Music.MusicType.Citie);
		Music.GetInstance().Play(Music.MusicType.Boss, true , 1.0f,false);
		
		Sound.getInstance().Play("voice_bosscar");
		
		Invoke("PlayBossRunMusic",5.5f);
		
		m_bIsStory = true;
	}

	protected override void OnStoryUpdate ()
	{		
		// Movement runs even after m_bStopStoryUpdate is set, so the boss keeps moving until
		// OnBeginAttackBoss ends the story.
		Vector3 _move = Game.GetInstance().MoveDirection * GetBossItem().m_fMoveSpeed * Time.deltaTime;
		m_bossItem.transform.transform.Translate(_move, Space.World);

		if(m_bStopStoryUpdate)
		{
			return ;
		}
		float distance = Vector3.Distance(m_bossItem.transform.position , PlayerControl.Pc.Player.position);
		
		// A boss 20 or more away that has nearly stopped (speed 0.1 or less) is sent at twice the
		// game speed to catch up.
		if( distance >= 20 && GetBossItem().m_fMoveSpeed <= 0.1f)
		{
			GetBossItem().m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed() * 2;
		}
		else if(m_fAttackDis >= distance)
		{
			// Overshoot correction: at distance 11.7 the boss z is pushed back by 0.3, which
			// restores the 12-unit gap when the boss is directly behind the player.
			float addDis = m_fAttackDis - distance;
			
			Vector3 _pos = m_bossItem.transform.position;
			_pos.z -= addDis;
			m_bossItem.transform.position = _pos;
			
			GetBossItem().m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed();
			
			OnPlayBossDialogue();
			m_bStopStoryUpdate = true;
		}
	}
	void OnPlayBossDialogue()
	{
		Sound.getInstance().Play("voice_anjie");
		// Queues Attack_4 into StandBy_3 and then Stand; the fight starts 5 seconds later through
		// OnFinishDialogue.
		m_bossItem.m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.Attack_4 , AnimManagerBase.EnAnimState.StandBy_3 , 1);
		m_bossItem.m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.None , AnimManagerBase.EnAnimState.Stand , 1);
		Invoke("OnFinishDialogue",5.0f);
	}
	void PlayBossRunMusic()
	{		
		Music.GetInstance().Play(Music.MusicType.Bossrun, false , 1.0f , false);
	}
	void OnFinishDialogue( )
	{
		OnBeginAttackBoss();
	}
	void SetFrontCameraPos( )
	{
		MainCameControl.Mc.SetIsFront(true);

		float _time = 2f;
		Transform _transAnchor= PlayerControl.Pc.GetCameraAnchor();

		Vector3 _pos = new Vector3(-0.543f,3.201f,3.15f);

		Hashtable _hash2 = new Hashtable();
		_hash2.Add("position", _pos);
		_hash2.Add("time", _time);
		_hash2.Add("islocal", true);
		_hash2.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(_transAnchor.gameObject, _hash2);	
		
		Vector3 _rot = new Vector3(21.46f,174.77f,-2.714f);
		
		Hashtable _hash = new Hashtable();
		_hash.Add("rotation", _rot);
		_hash.Add("time", _time);
		_hash.Add("islocal", true);
		_hash.Add("easetype", iTween.EaseType.linear);
		iTween.RotateTo(_transAnchor.gameObject, _hash);
	}
	void SetBeginStoryCamera()
	{
		Transform _transAnchor = PlayerControl.Pc.GetCameraAnchor();			
		Vector3 _vec = new Vector3(-0.043f,0.48f,1.56f);
		_transAnchor.localPosition = _vec;
		Vector3 _roo = new Vector3(0,176.96f,0);
		_transAnchor.localEulerAngles = _roo;
	}
	protected override void OnBeginAttackBoss ()
	{
		base.OnBeginAttackBoss ();
		BossControl.BC.GetBossItem().SetHpBarVisible(true);
	}
}
