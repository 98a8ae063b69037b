/*
 * A boss-fight dog obstacle that starts in its Attack_1 animation and reacts to trigger contacts:
 * touching ground sets it running, while touching the player's body kills the player with the
 * Die_4 animation, spawns the death effect and removes the dog.
 */
using UnityEngine;

public class BossRedDog : BossAnJieDog 
{
	protected override void Awake ()
	{
		base.Awake ();
	}
	protected override void Start ()
	{
		m_animManager.CrossFade(AnimManagerBase.EnAnimState.Attack_1);
		m_goRender = transform.Find ("player_role_jiqigou02").gameObject;
		m_fMoveSpeed = Game.GetInstance().moveSpeedState.getSpeed ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

	protected override void OnTriggerEnter (Collider other)
	{
		GameGroud _collide = other.transform.GetComponent<GameGroud>();
		if(_collide!=null)
		{
			// The run switch and the speed change happen only when Run is not already playing, so
			// repeated ground contacts don't restart them.
			if(!m_animManager.IsPlaying(AnimManagerBase.EnAnimState.Run))
			{
				m_animManager.CrossFade(AnimManagerBase.EnAnimState.Run);
				CreateInvokeToChangeSpeed();
			}
			// m_bNoTouchFloor is cleared after the novice prompt, so the prompt plays on the first
			// landing only.
			if( m_bNoTouchFloor )
			{
				BossControl.BC.m_bossNoviceControl.OnPlayBossNovice();
				m_bNoTouchFloor = false;
			}
		}
		else if(other.gameObject.name.Equals("playerBody"))
		{
			AnimManagerBase.EnAnimState _enAnimState = AnimManagerBase.EnAnimState.Die_4;
			PlayerControl.Pc.PossiblePlayerDeathEvent(null,null , _enAnimState);

			CreateDeathPlayerEffect();

			RemoveObstacle();
		}
	}

	protected override void OnMouseUp ()
	{
	}
}
