/*
 * When playerBody touches this trigger and the SurperMan prop is not active, passes this object's
 * world position to the player's ResMoveEvent.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameObstacleSides")]
public class GameObstacleSides : MonoBehaviour
{
	private void OnTriggerEnter ( Collider other  ){
        if (!other.gameObject.name.Equals("playerBody")
            || Game.GetInstance().propsState == PropsState.SurperMan)
        {
            return;
        }

        PlayerControl.Pc.ResMoveEvent(transform.position);
    }
}
