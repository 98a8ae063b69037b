using UnityEngine;

/// <summary>
/// One basic-guide marker: the handler to run (Opr), its hint (Msg), the marker (Tg) and how
/// near (Dis, in z) the player must come before it runs.
/// </summary>
public class OpInfo
{
    public Op Opr;
    public string Msg;
    public Transform Tg;
    public float Dis;

    public OpInfo(Op opr, string msg, Transform tg, float dis)
    {
        Opr = opr;
        Msg = msg;
        Tg = tg;
        Dis = dis;
    }
}
