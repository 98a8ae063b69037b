/*
 * Stores a world position and rotation for a transform and reapplies them, activating the object
 * if it is inactive.
 */
using UnityEngine;

public class SpecialItemInfo
{
    public Transform Tranself { get; set; }
    public Vector3 Pos { get; set; }
    public Vector3 Eulur { get; set; }

    public void SetOrientation()
    {
        Tranself.position = Pos;
        Tranself.eulerAngles = Eulur;
        if (!Tranself.gameObject.activeSelf)
            Tranself.gameObject.SetActive(true);
    }
    public override string ToString()
    {
        return Tranself.name + "  " + Pos + "   " + Eulur;
    }
}
