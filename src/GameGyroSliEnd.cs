/*
 * Calls the player's GameGyroSliEndEvent whenever playerBody enters this trigger.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameGyroSliEnd")]
public class GameGyroSliEnd : MonoBehaviour
{
	private void  OnTriggerEnter ( Collider other  ){
        if (other.gameObject.name.Equals("playerBody"))
        {
            PlayerControl.Pc.GameGyroSliEndEvent();
        }
	}
}
