/*
 * Once the player is within triggerDis along their axis, the rock moves along its own right axis
 * at moveSpeed. A downward ray keeps it on the ground each frame. After moveDis units it
 * deactivates itself, and OnEnable zeroes the counters so a pooled rock can run again.
 */
using UnityEngine;

/// <summary>
/// 滚动的石头
/// </summary>
[AddComponentMenu("Baba/石头/滚石")]
public class ItemRollingRock : MonoBehaviour
{
    /// <summary>
    /// 触发距离
    /// </summary>
    public float triggerDis;
    /// <summary>
    /// 实际位移距离
    /// </summary>
    public float moveDis;
    /// <summary>
    /// 滚动速度
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// 实际距离，无意义
    /// </summary>
    private float realDis;
    /// <summary>
    /// 已经移动距离
    /// </summary>
    private float areadyMoveDis;

    private Transform tranself;
    /// <summary>
    /// 射线层过滤
    /// </summary>
    private int layerMask;
    private RaycastHit hit;
    private Vector3 direction = Vector3.down;

    private void Start()
    {
        tranself = transform;
        layerMask = (1 << 0) | (1 << 14);
    }

    private void Update()
    {
        Move();
    }

    private void Move()
    {
        if (PlayerControl.Pc == null)
        {
            return;
        }

        if (PlayerControl.Pc.GetAxisDis(tranself) > triggerDis)
        {
            return;
        }

        tranself.Translate(Vector3.right * moveSpeed * Time.deltaTime, Space.Self);
        areadyMoveDis += Time.deltaTime * moveSpeed;

        // The ray starts one unit above the rock, so ground that is slightly higher is still
        // found.
        if (Physics.Raycast(tranself.position - direction, direction, out hit, 15f, layerMask))
        {
            tranself.position = hit.point;
        }

        // For example, moveSpeed 4 and moveDis 10 give about 2.5 seconds of rolling.
        if (areadyMoveDis > moveDis)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        realDis = 0f;
        areadyMoveDis = 0f;
    }
}
