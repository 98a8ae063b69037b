/*
 * Comparison functions that order Transforms or GameObjects by one position axis, world or local.
 * Forward, Right and Height sort ascending; Back and Left sort descending. Two helpers collect
 * numbered sibling nodes into a path, as transforms or as world positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Sort
{
    /// <summary>
    /// Ascending by world z: z 3 against z 1 returns 1, placing the first argument later; equal
    /// values, or NaN, return 0.
    /// </summary>
    public static int SortForwardWorld(Transform ta, Transform tb)
    {
        if (ta.position.z > tb.position.z)
            return 1;
        if (ta.position.z < tb.position.z)
            return -1;
        return 0;
    }
    public static int SortForwardWorld(GameObject obja, GameObject objb)
    {
        return SortForwardWorld(obja.transform, objb.transform);
    }
    /// <summary>
    /// Negating turns ascending world z into descending.
    /// </summary>
    public static int SortBackWorld(Transform ta, Transform tb)
    {
        return -SortForwardWorld(ta, tb);
    }
    public static int SortBackWorld(GameObject obja, GameObject objb)
    {
        return -SortForwardWorld(obja, objb);
    }

    /// <summary>
    /// Same as SortForwardWorld but on localPosition.z, which is relative to each transform's own
    /// parent.
    /// </summary>
    public static int SortForwardSelf(Transform ta, Transform tb)
    {
        if (ta.localPosition.z > tb.localPosition.z)
            return 1;
        if (ta.localPosition.z < tb.localPosition.z)
            return -1;
        return 0;
    }
    public static int SortForwardSelf(GameObject obja, GameObject objb)
    {
        return SortForwardSelf(obja.transform, objb.transform);
    }

    /// <summary>
    /// Ascending by local y.
    /// </summary>
    public static int SortHeightSelf(GameObject obja, GameObject objb)
    {
        return SortHeightSelf(obja.transform, objb.transform);
    }
    public static int SortHeightSelf(Transform ta, Transform tb)
    {
        if (ta.localPosition.y > tb.localPosition.y)
            return 1;
        if (ta.localPosition.y < tb.localPosition.y)
            return -1;
        return 0;
    }

    public static int SortBackSelf(Transform ta, Transform tb)
    {
        return -SortForwardSelf(ta, tb);
    }
    public static int SortBackSelf(GameObject obja, GameObject objb)
    {
        return -SortForwardSelf(obja, objb);
    }

    /// <summary>
    /// Ascending by world x; the Left variants negate it.
    /// </summary>
    public static int SortRightWorld(Transform ta, Transform tb)
    {
        if (ta.position.x > tb.position.x)
            return 1;
        if (ta.position.x < tb.position.x)
            return -1;
        return 0;
    }
    public static int SortRightWorld(GameObject obja, GameObject objb)
    {
        return SortRightWorld(obja.transform, objb.transform);
    }
    public static int SortLeftWorld(Transform ta, Transform tb)
    {
        return -SortRightWorld(ta, tb);
    }
    public static int SortLeftWorld(GameObject obja, GameObject objb)
    {
        return -SortRightWorld(obja, objb);
    }

    /// <summary>
    /// Local-x counterparts of the world x comparers.
    /// </summary>
    public static int SortRightSelf(Transform ta, Transform tb)
    {
        if (ta.localPosition.x > tb.localPosition.x)
            return 1;
        if (ta.localPosition.x < tb.localPosition.x)
            return -1;
        return 0;
    }
    public static int SortRightSelf(GameObject obja, GameObject objb)
    {
        return SortRightSelf(obja.transform, objb.transform);
    }
    public static int SortLeftSelf(Transform ta, Transform tb)
    {
        return -SortRightSelf(ta, tb);
    }
    public static int SortLeftSelf(GameObject obja, GameObject objb)
    {
        return -SortRightSelf(obja, objb);
    }



    /// <summary>
    /// 排序节点
    /// </summary>
	public static void TransSortPath(string point, List<Transform> translist, ref Transform[] transArray, bool isReverse, Transform tranself, bool isDevice = false)
    {
        //将transform信息，添加到链表中
        if (translist == null)
        {
            // A null list is replaced only inside this method; a list passed in keeps its existing
            // entries, which then join the reversal and the output array.
            translist = new List<Transform>();
        }
        int i = 0;
        StringBuilder sb = new StringBuilder();
        // Nodes are looked up among the siblings of tranself, named point followed by 0, 1, 2 and
        // so on.
        Transform tf = tranself.parent;

        // Stops at the first missing number: with p0, p1, p2 and p4, only p0 to p2 are collected.
        while (true)
        {
            if (sb.Length != 0)
            {
                // Clears the builder so each name is built fresh.
                sb.Remove(0, sb.Length);
            }
            sb.Append(point).Append(i);

            Transform childtran = tf.FindChild(sb.ToString());
            if (childtran != null)
            {
                i++;
                translist.Add(childtran);
            }
            else
            {
                break;
            }

        }

        if (isReverse)
        {
            translist.Reverse();
        }
        // Drops the first and last node, which needs at least two nodes; with fewer, RemoveAt
        // throws ArgumentOutOfRangeException.
        if (isDevice)
        {
            translist.RemoveAt(0);
            translist.RemoveAt(translist.Count - 1);
        }
        translist.TrimExcess();

        // The result is a new array, handed back through the ref parameter.
        transArray = new Transform[translist.Count];
        for (i = 0; i < transArray.Length; i++)
        {
            transArray[i] = translist[i];
        }
    }

    /// <summary>
    /// 排序节点位置集
    /// </summary>
    public static void VectorsSortPath(List<Transform> translist, List<Vector3> pointPath, bool isReverse, bool isDevice = false)
    {
        //将transform信息，添加到链表中
        for (int i = 0; i < translist.Count; i++)
        {
            // Appends the world positions as they are now; later moves of the transforms do not
            // change them.
            pointPath.Add(translist[i].position);
        }
        if (isReverse)
        {
            // Reverses the whole list, including any points it held before the call.
            pointPath.Reverse();
        }
        if (isDevice)
        {
            // Needs at least two points, as in TransSortPath.
            pointPath.RemoveAt(0);
            pointPath.RemoveAt(pointPath.Count - 1);
        }
        translist.TrimExcess();
        pointPath.TrimExcess();
    }
}
