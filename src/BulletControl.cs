/*
 * Keeps a single gun effect object beside the player's body while the props state is Attack,
 * re-aiming it every frame from the player's rotation and move axis. It destroys the object once
 * the player is gone or dead or the props state changes. OnShoot recreates it, and
 * OnChangeEffectLenght stretches its lightning particles toward a hit point until OnNoEffect
 * shrinks them back half a second after the last stretch.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour 
{
	GameObject m_bulletItem {get;set;}
	void Start () 
	{
		CreateBulletItem();
	}
	
	void Update () 
	{
		if(null != m_bulletItem)
		{
			if(PlayerControl.Pc == null
			   || Game.GetInstance().playerState == PlayerState.Death
			   || Game.GetInstance().propsState != PropsState.Attack )
			{
				CloseTimer();
				return ;
			}

			Vector3 _angle = PlayerControl.Pc.Player.eulerAngles;
			Vector3 _playerPos = PlayerControl.Pc.PlayerBody.position;

			m_bulletItem.transform.eulerAngles = _angle;
			
			Vector3 _pos = Vector3.zero;

			float _baseItem = 0.34f;
			float _baseItem_Left = 0.21f;
			float _baseItem_Right = -0.21f;

			// Offsets keep y at 0.21 and turn with the axis: moving Forword with the body at (0,
			// 0, 10), the effect sits at (-0.21, 0.21, 10.34).
			_pos.y = _baseItem_Left;
			
			switch (Game.GetInstance().moveAxis) 
			{
			case MoveAxis.Forword:
				_pos.z = _baseItem;
				_pos.x = _baseItem_Right;
				break ;
			case MoveAxis.Back:
				_pos.z = _baseItem * -1;
				_pos.x = _baseItem_Right * -1;
				break ;
			case MoveAxis.Left:
				_pos.x = _baseItem * -1;
				_pos.z = _baseItem_Right ;
				break ;
			case MoveAxis.Right:
				_pos.x = _baseItem;
				_pos.z = _baseItem_Right * -1;
				break ;
			default:
				break;
			}
			m_bulletItem.transform.position = _playerPos + _pos;
		}
	}
	 
	void CreateBulletItem()
	{
		string _bulletPath = "gunBullet";
		string resourcePath = "prefab/" + _bulletPath;
		ResourceHelper.Instantiate(resourcePath,resourcePath,delegate(string name, Object res) {

			GameObject _bulletObj = Instantiate(res) as GameObject;
			
			Transform _bulletParent = _bulletObj.transform;

			_bulletParent.name = _bulletPath;
			m_bulletItem = _bulletObj;
			// Keeps the effect from colliding with the player's own body.
			Physics.IgnoreCollision (PlayerControl.Pc.PlayerBody.collider, m_bulletItem.collider);
		},true,false);
		OnNoEffect();
	}
	void RemoveBulletItem()
	{
		if ( m_bulletItem ) {
			Destroy(m_bulletItem);
			m_bulletItem = null;
		}
	}
	public void CloseTimer()
	{
		RemoveBulletItem();
	}
	public void OnShoot()
	{
		if(PlayerControl.Pc == null
		   || Game.GetInstance().playerState == PlayerState.Death
		   || Game.GetInstance().propsState != PropsState.Attack )
		{
			CloseTimer();
			return ;
		}
		CreateBulletItem();
	}
	public void OnChangeEffectLenght(Vector3 v3_otherPos)
	{
		if(m_bulletItem)
		{
			Transform _child = m_bulletItem.transform.Find("shandian gongji");
			if(null != _child)
			{
				ParticleSystem _particle = _child.particleSystem;
				
				float _realLenght = Vector3.Distance( v3_otherPos,m_bulletItem.transform.position);
				
				if(null != _particle)
				{
					ParticleSystemRenderer _render = (ParticleSystemRenderer)_particle.renderer;
					
					// The particle length is 1.5 times the distance, negated: a target 4 away
					// gives -6.
					_render.lengthScale = _realLenght * 1.5f * -1;
					
					if(IsInvoking("OnNoEffect"))
					{
						CancelInvoke("OnNoEffect");
					}
					
					// Each new call restarts the 0.5 s timer; OnNoEffect then passes the effect's
					// own position, which gives distance 0 and length 0.
					Invoke("OnNoEffect" , 0.5f);
				}
			}
		}
	}

	void OnNoEffect()
	{
		if(m_bulletItem) 
		{			
			OnChangeEffectLenght(m_bulletItem.transform.position);
		}
	}
}
