/*
 * Pairs a pooled GameObject with an integer timer.
 */
using UnityEngine;

public struct ObjectPoolInfo
{
    public GameObject Obj { get; set; }
    public int Timer { get; set; }
}
