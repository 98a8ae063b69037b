/*
 * Stages the boss entrance where the boss overtakes the player: the player is shifted to the lane
 * at RelativeAxis -1, the boss spawns 16 behind and 1 to the side at 1.6 times the game speed, and
 * the camera swings round to watch it. OnStoryUpdate then steps through stages by the signed z gap
 * between boss and player, each run once: a stand-up animation, the meeting dialogue at matched
 * speed, a sprint at 2.5 times the game speed after the dialogue, a move to the middle lane, and
 * finally the fight.
 */
using UnityEngine;
using System.Collections;

public class BossViewAnJieFornt : BossViewBase 
{
	float m_fBossSpeed {get;set;}
	bool m_bHaveMeet;
	bool m_bOverOneBoss;
	bool m_bHaveStandUp;
	protected override void Awake ()
	{
		base.Awake ();	
		m_bossKindView = EnBossKind.BossAnJieFront;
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
			Vector3 _pos = Vector3.zero;
			_bossObj.transform.position = _pos;
			PlayerControl.Pc.Player.position = Vector3.zero;
			m_bossItem = _bossObj.AddComponent<BossItemAnJie>();
			m_bossItem.m_bossKindItem = m_bossKindView;
			
		},true,false);

		PlayBossStory();
	}
	protected override void OnBeginAttackBoss ()
	{
		base.OnBeginAttackBoss ();
		BossControl.BC.GetBossItem().SetHpBarVisible(true);
	}

	protected override void OnStoryUpdate ()
	{
		Vector3 _move = Game.GetInstance().MoveDirection * m_fBossSpeed * Time.deltaTime;
		m_bossItem.transform.transform.Translate(_move, Space.World);
		
		// Positive means the boss is ahead. Branches are checked from the largest gap down, so
		// only one stage runs per frame: at -16 none fires, at -7 the stand-up plays, and at -3
		// the dialogue starts.
		float distance = m_bossItem.transform.position.z - PlayerControl.Pc.Player.position.z;

		if(distance >= 15)
		{
			// Base OnBeginAttackBoss clears m_bIsStory, so OnStoryUpdate stops after this first
			// call.
			OnBeginAttackBoss();
		}
		else if(distance >= 5.1 && !m_bOverOneBoss)
		{
			m_bOverOneBoss = true;
			OnMoveBossToMid();
			PlayerControl.Pc.MoveHorizonalActionEvent(false);
		}
		else if(distance >= -3 && !m_bHaveMeet)
		{
			m_bHaveMeet = true;
			// The boss drops to the game speed here, and OnFinishDialogue raises it to 2.5 times
			// that speed.
			m_fBossSpeed = Game.GetInstance().moveSpeedState.getSpeed();
			OnPlayBossDialogue();
		}
		else if(distance >= -7f && !m_bHaveStandUp)
		{
			m_bHaveStandUp = true;
			m_bossItem.m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.Attack_4 , AnimManagerBase.EnAnimState.StandBy_3 , 1);
			m_bossItem.m_animManager.CrossFadeQueue(AnimManagerBase.EnAnimState.None , AnimManagerBase.EnAnimState.Stand , 1);
		}
	}

	protected override void PlayBossStory ()
	{
		Music.GetInstance().Stop(Music.MusicType.Back);
		Music.GetInstance().Stop(Music.MusicType.Citie);
		Music.GetInstance().Play(Music.MusicType.Boss, true , 1.0f,false);
		Sound.getInstance().Play("voice_bosscar");
		
		Invoke("PlayBossRunMusic",5.5f);

		bool _bIsBreak = false;
		
		// Shifts the player body 1 unit in -x while lowering RelativeAxis by 1, until RelativeAxis
		// is -1 or less; starting from 1 this takes two steps and moves x by -2.
		while(!_bIsBreak)
		{
			if( PlayerControl.Pc.RelativeAxis <= -1)
			{
				_bIsBreak = true;
			}
			else
			{
				Vector3 _pos = PlayerControl.Pc.PlayerBody.localPosition;
				_pos.x -= 1.0f;
				PlayerControl.Pc.PlayerBody.localPosition = _pos;

				PlayerControl.Pc.RelativeAxis -= 1.0f;
			}
		}

		Transform _transAnchor = PlayerControl.Pc.GetCameraAnchor();

		Vector3 v3_localPos = new Vector3(-1.56f,1.82f,-2);
		_transAnchor.localPosition = v3_localPos;

		Vector3 v3_localEuler = new Vector3(14.2f,38.3f,-6.2f);
		_transAnchor.localEulerAngles = v3_localEuler;

		float z_add = 16;

		Vector3 v3_pos = PlayerControl.Pc.Player.position;

		Vector3 _bornPos = v3_pos * 1 ;

		// Spawns 16 behind the player and 1 to +x: player (-1, 0, 50) gives boss (0, 0, 34).
		_bornPos.z = v3_pos.z - z_add;
		_bornPos.x = v3_pos.x + 1 ;

		m_bossItem.transform.position = _bornPos;
		m_fBossSpeed = Game.GetInstance().moveSpeedState.getSpeed() * 1.6f;

		m_bIsStory = true;

		OnMoveCameraToFront();
		
		MainScenePanel.Msp.ShowBossComing(true);
	}
	void OnMoveBossToMid()
	{
		float _time = 0.2f;
		Vector3 _pos = m_bossItem.transform.position;
		_pos.x = 0;
		// The target keeps the boss's forward progress over the 0.2 s tween: at speed 25 it adds 5
		// to z while x goes to 0.
		_pos.z += _time * m_fBossSpeed;

		Hashtable _hash = new Hashtable();
		_hash.Add("position", _pos);
		_hash.Add("time", _time);
		_hash.Add("islocal", true);
		_hash.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(m_bossItem.gameObject, _hash);
	}

	void OnPlayBossDialogue()
	{
		Sound.getInstance().Play("voice_anjie");
		
		Music.GetInstance().Stop(Music.MusicType.Citie);

		// After 3 seconds OnFinishDialogue speeds the boss up and tweens the camera down.
		Invoke("OnFinishDialogue",3.0f);
	}
	void PlayBossRunMusic()
	{		
		Music.GetInstance().Play(Music.MusicType.Bossrun, false , 1.0f , false);
	}
	void OnFinishDialogue( )
	{
		m_fBossSpeed = Game.GetInstance().moveSpeedState.getSpeed() * 2.5f;
		OnMovePlayerCameraDown();
	}
	void OnMovePlayerCameraDown()
	{
		float _time = 1f;
		Transform _transAnchor= PlayerControl.Pc.GetCameraAnchor();
		
		Vector3 _pos = new Vector3(0f,1.42f,-2.39f);
		
		Hashtable _hash2 = new Hashtable();
		_hash2.Add("position", _pos);
		_hash2.Add("time", _time);
		_hash2.Add("islocal", true);
		_hash2.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(_transAnchor.gameObject, _hash2);	
		
		Vector3 _rot = new Vector3(14.76f,0,0);
		
		Hashtable _hash = new Hashtable();
		_hash.Add("rotation", _rot);
		_hash.Add("time", _time);
		_hash.Add("islocal", true);
		_hash.Add("easetype", iTween.EaseType.linear);
		// When the rotation ends, OnMovePlayerCameraNormal on this object resets the camera
		// anchor.
		_hash.Add("oncomplete", "OnMovePlayerCameraNormal");
		_hash.Add("oncompletetarget", gameObject);

		iTween.RotateTo(_transAnchor.gameObject, _hash);
	}

	void OnMovePlayerCameraNormal()
	{
		MainCameControl.Mc.ResetCamAnchor(0,0,0.5f);
	}

	void OnMoveCameraToFront()
	{
		Transform _transAnchor= PlayerControl.Pc.GetCameraAnchor();
		
		Vector3 _pos = new Vector3(-1.34f,0.96f,2.91f);
		
		Hashtable _hash2 = new Hashtable();
		_hash2.Add("position", _pos);
		_hash2.Add("time", 1);
		_hash2.Add("islocal", true);
		_hash2.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(_transAnchor.gameObject, _hash2);	
		
		Vector3 _rot = new Vector3(1f,148.54f,15.43f);
		
		Hashtable _hash = new Hashtable();
		_hash.Add("rotation", _rot);
		_hash.Add("time", 1);
		_hash.Add("islocal", true);
		_hash.Add("easetype", iTween.EaseType.linear);
		
		iTween.RotateTo(_transAnchor.gameObject, _hash);
	}
}
