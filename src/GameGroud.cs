/*
 * Puts the object on layer 14 at Start and forwards each playerBody entry to the player's ground
 * event; subclasses may override the virtual entry handler.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameGroud")]
public class GameGroud : MonoBehaviour
{
	void Start(){
		gameObject.layer = getLayerNum ();
	}
	
	protected int getLayerNum(){
		return 14;
	}
	
	protected virtual void OnTriggerEnter(Collider other)
	{
        if (!other.gameObject.name.Equals("playerBody"))
        {
            return;
        }

        PlayerControl.Pc.OnTriggerGroundEvent();
    }
}
