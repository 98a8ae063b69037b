/*
 * Switches the main camera into tunnel mode when playerBody enters this trigger, provided the
 * camera controller exists.
 */
using System;
using UnityEngine;

public class DownGrade : MonoBehaviour
{
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody")
            && (bool)MainCameControl.Mc)
        {
            MainCameControl.Mc.InTunnelCamera();
        }
    }
}
