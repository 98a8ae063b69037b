/*
 * Marks a zone with one trigger: playerBody entering raises GameGyroSliStartEvent and leaving
 * raises GameGyroSliEndEvent, so each start is paired with an end.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GameGyroSliStart")]
public class GameGyroSliStart : MonoBehaviour
{
	private void OnTriggerEnter ( Collider other  ){
        if (other.gameObject.name.Equals("playerBody"))
        {
            PlayerControl.Pc.GameGyroSliStartEvent();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name.Equals("playerBody"))
        {
            PlayerControl.Pc.GameGyroSliEndEvent();
        }
    }
}
