/*
 * Reacts only to the first playerBody entry: it sets the first-lock speed flag when no mission
 * controller exists, then raises the player's first-ground event.
 */
using System;
using UnityEngine;

public class FristGroud : ItemBase
{
    bool m_bEnter;

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody") && !m_bEnter)
        {
            m_bEnter = true;
            if (SceneControl.Instance.m_missionControl == null)
            {
                Game.GetInstance().moveSpeedState.isFirstLock_b = true;
            }
            PlayerControl.Pc.OnTriggerFristGroundEvent();
        }
     }
}
