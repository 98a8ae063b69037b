/*
 * Ground trigger that re-declares Start and OnTriggerEnter with the same behaviour as GameGroud.
 */
using UnityEngine;

public class GameSlopeGround : GameGroud
{
    void Start()
    {
        gameObject.layer = getLayerNum();
    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
