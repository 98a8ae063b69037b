/*
 * A projectile that launches itself on Awake: it starts 0.5 above the player's body and 2 ahead
 * along the move axis. It then tweens linearly a further 28 along that axis at twice the game
 * speed and destroys itself when the tween ends.
 */
using UnityEngine;
using System.Collections;

public class BulletItem : MonoBehaviour 
{
	void Awake () 
	{
		BulletFly();
	}

	void Start () 
	{
	}
	void BulletFly()
	{
		Physics.IgnoreCollision (PlayerControl.Pc.PlayerBody.collider, collider);
		
		Vector3 _playerPos = PlayerControl.Pc.PlayerBody.position;
		_playerPos.y += 0.5f;

		Hashtable _hash = new Hashtable();
		
		float _baseItem = 2;
		float _baseItem_left = 28;
		float _baseItem_right = 0.1373291f;
		switch (Game.GetInstance().moveAxis) 
		{
		case MoveAxis.Forword:
			_playerPos.z += _baseItem;
			// The target uses the already advanced position: body z 10 starts the bullet at 12 and
			// sends it to 40, with x shifted 0.137 sideways.
			_hash.Add("z", _playerPos.z + _baseItem_left);
			_playerPos.x -= _baseItem_right;
			break ;
		case MoveAxis.Back:
			_playerPos.z -= _baseItem;
			_hash.Add("z",  _playerPos.z - _baseItem_left);
			_playerPos.x += _baseItem_right;
			break ;
			
		case MoveAxis.Left:
			_playerPos.x -= _baseItem;
			_hash.Add("x",_playerPos.x - _baseItem_left);
			_playerPos.z += _baseItem_right;
			break ;
			
		case MoveAxis.Right:
			_playerPos.x += _baseItem;
			_hash.Add("x",_playerPos.x + _baseItem_left);
			_playerPos.z -= _baseItem_right;
			break ;
		default:
			break;
		}
		
		transform.position = _playerPos;

		_hash.Add("speed",Game.GetInstance().moveSpeedState.getSpeed() * 2);
		_hash.Add("easetype", iTween.EaseType.linear);
		_hash.Add("oncomplete","OnItweenEndCallBack");
		_hash.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject,_hash);
	}
	public void OnItweenEndCallBack()
	{
		Destroy(gameObject);
	}
	void Update ()
	{
	}
}
