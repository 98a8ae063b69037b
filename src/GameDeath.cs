/*
 * Obstacle trigger. A gunBullet breaks it unless its name contains chalu: an attack is counted, a
 * sound plays and a hit effect spawns. A playerBody may pass through it, set off the player's
 * death handling, or break it while the Attack prop is active. Passing through turns off every
 * child BoxCollider until playerBody leaves again.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameDeath")]
public class GameDeath : ItemBase
{
	public bool canPassUsBy;

	protected override void Start()
	{
		base.Start();
		// Layer 15 is set after the base Start has run.
		this.gameObject.layer = 15;
	}

    protected override void OnTriggerEnter(Collider other)
    {
        // Hands over the collider's transform, so OnTriggerDeath can also be called directly with
        // just a transform.
        OnTriggerDeath(other.gameObject.transform);
    }

    public void OnTriggerDeath(Transform other)
    {
        if (other.gameObject.name.Equals("gunBullet"))
        {
            // 枪击
            if (!transform.name.Contains("chalu"))
            {
                DataManager.instance.AttackObstacleNum();
                Sound.getInstance().Play("voice_gun");
                OnTouchGunDo(other, true);
            }
        }
        else if (other.gameObject.name.Equals("playerBody"))
        {
			// Needs both the canPassUsBy flag and PassUsBy returning true; the colliders turned
			// off here are turned back on in OnTriggerExit.
			if(canPassUsBy&&PlayerControl.Pc.PassUsBy()){//用于碰到时改变碰撞盒子，让小人穿过
				ColliderActive(false);
				return;
			}
			
            // If death handling returns true, an effect with start size 20 is attached 0.8 units
            // above the player body.
            if (PlayerControl.Pc.PossiblePlayerDeathEvent(gameObject, this))
            {
                GameObject eff = SceneControl.Instance.LoadParticeResEffect("prefab", "Effects-bao", "_bigger");
                Transform tran = eff.transform;
                tran.parent = PlayerControl.Pc.PlayerBody;
                tran.localPosition = Vector3.up * 0.8f;
                ParticleSystem ps = eff.GetComponent<ParticleSystem>();
                if (ps)
                {
                    ps.startSize = 20;
                }
            }
            else if (Game.GetInstance().propsState != PropsState.SurperMan)
            {
                if (Game.GetInstance().propsState == PropsState.Attack)
                {
                    OnTouchGunDo(other, false);
                }
            }
        }
    }

	void OnTriggerExit(Collider other){
		if (!other.gameObject.name.Equals ("playerBody")){
			return;
		}
		this.ColliderActive(true);
		
	}
	
	
	/// <summary>
	/// Sets the enabled state of the BoxColliders returned by Obj.GetComponentsInChildren.
	/// </summary>
	private void ColliderActive(bool active){
		var cbs=Obj.GetComponentsInChildren<BoxCollider>();
		foreach(var cb in cbs){
			cb.enabled=active;
		}
	}
	
    /// <summary>
    /// Places the hit effect at this object's x and z, 0.3 above the hitter's y. For gun hits it
    /// also re-targets the bullet effect. It then hides this object if it has its own MeshRenderer,
    /// otherwise its parent.
    /// </summary>
    void OnTouchGunDo(Transform other, bool b_isGun = false)
    {
        string effRes = "texiao_gongji_2";

        GameObject eff = SceneControl.Instance.LoadParticeResEffect("prefab", effRes, null);
        Vector3 effPos = transform.position;
        effPos.y = other.gameObject.transform.position.y + 0.3f;
        eff.transform.position = effPos;

        if (b_isGun)
        {
            if(PlayerControl.Pc.m_bulletControl)
            {
                PlayerControl.Pc.m_bulletControl.OnChangeEffectLenght(transform.position);
            }
        }
        MeshRenderer mr = transform.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// When the parent's lowercase name contains block and the parent has a RelMoveRotate, asks the
    /// player controller to clear all iTweens on the parent.
    /// </summary>
    void checkIsStopMoving()
    {
        GameObject parent = transform.parent.gameObject;
        string strName = parent.name.ToLower();
        if (strName.Contains("block"))
        {
            RelMoveRotate rmr = parent.GetComponent<RelMoveRotate>();
            if(rmr)
            {
                PlayerControl.Pc.ClearAllItweens(parent);
            }
        }
    }
}
