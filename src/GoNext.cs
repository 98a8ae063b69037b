/*
 * When playerBody enters, clears the object pool before loading MainScene.
 */
using System;
using UnityEngine;

[AddComponentMenu("Zalrinor/Item/GoNext")]
public class GoNext : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            ObjectPool.GetInstance().Clear();
            Application.LoadLevel("MainScene");
        }
    }
}
