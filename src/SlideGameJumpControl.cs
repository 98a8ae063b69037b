/*
 * Jump pad for the slide game. Awake orders each lane's path points by their numeric names. When
 * the player body enters, the lane is picked from the body's sideways offset and passed to
 * SlideGameControl.Jump together with that lane's next path index and the turn amount.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/Player/SlideGameJumpControl")]
public class SlideGameJumpControl : MonoBehaviour
{
    public Transform[] pathParent_trans;
    public int[] nextPathIndex_ns;
    private float cutX_f = 0.25f;
    public int rorate_n =0;

    /// <summary>
    /// One point array per lane, indexed by child name minus one.
    /// </summary>
    private Transform[][] pathPoints_trans;

    void Awake()
    {
        //获取节点
        int parantCount = pathParent_trans.Length;
        pathPoints_trans = new Transform[parantCount][];
        for (int i = 0; i < parantCount; ++i)
        {
            Transform pathParent = pathParent_trans[i];
            int childCount = pathParent.childCount;
            Transform[] points = new Transform[childCount];

            int index = 0;
            Transform child;
            for (int j = 0; j < childCount; ++j)
            {
                child = pathParent.GetChild(j);
                // Names must parse as integers; "1" goes to slot 0, and numbers outside
                // 1..childCount are skipped, leaving null slots.
                index = int.Parse(child.name);
                --index;
                if (index >= 0 && index < childCount)
                {
                    points[index] = child;
                }
            }


            pathPoints_trans[i] = points;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            SlideGameControl slideControl_script = null;
            slideControl_script = PlayerControl.Pc.PlayerRigid.GetComponent<SlideGameControl>();

            if (null != slideControl_script)
            {
                float x = PlayerControl.Pc.PlayerBody.localPosition.x;
                // Picks the lane from local x with a 0.25 dead zone: x 0.3 gives 2, x -0.3 gives
                // 0, x 0.1 gives 1, so both arrays need three entries.
                int index = 1;
                if (x > cutX_f)
                {
                    index = 2;
                }
                else if (x < -1 * cutX_f)
                {
                    index = 0;
                }

                slideControl_script.Jump(pathPoints_trans[index], nextPathIndex_ns[index], rorate_n);
            }
        }
    }

    public Transform[][] getAllPathPoints()
    {
        return pathPoints_trans;
    }
}
