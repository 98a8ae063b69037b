/*
 * A rock stays invisible until the player comes within triggerDis along their axis. It then
 * appears and slides straight down onto the ground below over fallTime. Update polls each frame,
 * and the isFall flag limits this to once per activation. OnDisable clears the flag and hides the
 * rock again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 石头掉落道具
/// </summary>
[AddComponentMenu("Baba/石头/落石")]
public class ItemFallingRock : MonoBehaviour
{
    /// <summary>
    /// 触发距离
    /// </summary>
    public float triggerDis;
    /// <summary>
    /// 掉落时间
    /// </summary>
    public float fallTime;

    private bool isFall;
    private Transform tranself;
    private Vector3 localPos;

    private void Start()
    {
        tranself = transform;
        // Local position is saved so OnDisable can reset the rock for reuse, wherever its section is placed next.
        localPos = tranself.localPosition;
        ActiveRender(false);
    }

    private void Update()
    {
        OnTriggerFall();
    }

    private void OnTriggerFall()
    {
        //触发只能触发一次
        if (isFall)
        {
            return;
        }

        //跳次板不会发生触发
        if (PlayerControl.Pc == null)
        {
            return;
        }

        //检查轴向距离
        if (PlayerControl.Pc.GetAxisDis(tranself) > triggerDis)
        {
            return;
        }

        isFall = true;
        Fall();
    }

    /// <summary>
    /// 向下掉落到地面
    /// </summary>
    private void Fall()
    {
        RaycastHit hit;
        // Ground is looked for on layers 0 and 14 within 50 units. If nothing is hit, the rock
        // stays hidden, and since isFall is already set it never tries again until disabled.
        int layerMask = (1 << 14) | (1 << 0);
        if (Physics.Raycast(tranself.position, Vector3.down, out hit, 50, layerMask))
        {
            ActiveRender(true);

            Hashtable hash = new Hashtable();
            hash.Add("position", hit.point);
            hash.Add("time", fallTime);
            hash.Add("easetype", iTween.EaseType.linear);
            // There is no completion callback; the rock simply rests at the hit point.
            iTween.MoveTo(gameObject, hash);
        }
    }

    private void OnDisable()
    {
        isFall = false;
        tranself.localPosition = localPos;
        ActiveRender(false);
    }

    /// <summary>
    /// 设置渲染显示
    /// </summary>
    /// <param name="active"></param>
    private void ActiveRender(bool active)
    {
        // Includes renderers on child objects, so a rock made of several parts is shown or hidden
        // as a whole.
        Renderer[] rendArray = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0, iMax = rendArray.Length; i < iMax; i++)
        {
            rendArray[i].enabled = active;
        }
    }
}
