/*
 * Data for one star: position, name, object, transform and move-to-player flag.
 */
using UnityEngine;

public class StarInfo{
    public Vector3 pos;
    public string name_str;
    public GameObject star_obj;
    public Transform star_tran;
    public bool isMoveToPlayer_b = false;
}
