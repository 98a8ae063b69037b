/*
 * Shows only the stars within 50 units ahead of or behind the player along local z. Awake sorts
 * the child items by z, and InitAllStars sets every item's state at once. After that,
 * updateItemIsEnable moves two cursors through the sorted list each frame, enabling items that
 * come into range ahead and disabling those left behind.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/Player/SlideItemConfig")]
public class SlideItemConfig : MonoBehaviour
{
    private Transform[] items_trans = null;
    private Transform self_tran = null;

    private int loadCount_n = 0;
    private int unLoadCount_n = 0;

    /// <summary>
    /// Window ahead of and behind the player's local z.
    /// </summary>
    private float forwardZ_f = 50;
    private float afterZ_f = -50;
    
	void Awake ()
	{
        self_tran = transform;
        int count = self_tran.childCount;
        items_trans = new Transform[count];
        for (int i = 0; i < count; ++i)
        {
            items_trans[i] = self_tran.GetChild(i);
        }

        //排序：从小到大
        count = items_trans.Length;
        // Bubble sort ascending by local z; both cursors rely on this order.
        for (int i = 0; i < count - 1; ++i)
        {
            for (int j = 0; j < count - 1 - i; ++j)
            {
                if (items_trans[j].localPosition.z > items_trans[j + 1].localPosition.z)
                {
                    Transform temp = items_trans[j + 1];
                    items_trans[j + 1] = items_trans[j];
                    items_trans[j] = temp;
                }
            }
        } 

    }

    public void InitAllStars()
    {
        // Both cursors restart at 0, so the next update scans again from the first item.
        loadCount_n = 0;
        unLoadCount_n = 0;

        float myZ = PlayerControl.Pc.PlayerRigid.localPosition.z;

        float containerZ;
        int count = items_trans.Length;
        for (int i = 0; i < count; ++i)
        {
            containerZ = items_trans[i].localPosition.z;

            if (containerZ < myZ + forwardZ_f && containerZ > myZ + afterZ_f)
            {
                isEnableItem(i, true);
            }
            else
            {
                isEnableItem(i, false);
            }
        }
    }

    void isEnableItem(int index_n, bool isEnable_b)
    {
        // Calls SetActive only when the state actually changes.
        if (isEnable_b != items_trans[index_n].gameObject.activeSelf)
        {
            items_trans[index_n].gameObject.SetActive(isEnable_b);
        }
    }

    public void updateItemIsEnable()
    {
        float myZ = PlayerControl.Pc.PlayerRigid.localPosition.z;

        int allCount = items_trans.Length;
        // Example with player z 0 and items at -70, 10 and 60: the load cursor passes -70 and 10,
        // both below 50, and stops at 60. The unload cursor then disables -70, which is below -50,
        // and stops at 10, so -70 is enabled and disabled within the same call.
        if (loadCount_n < allCount)
        {
            for (int i = loadCount_n; i < allCount; ++i)
            {
                if (items_trans[i].localPosition.z < myZ + forwardZ_f)
                {
                    isEnableItem(i, true);
                    loadCount_n = i + 1;
                    continue;
                }
                break;
            }
        }

        // The cursors only move forward, so an unloaded item is not shown again until InitAllStars
        // runs.
        if (unLoadCount_n < loadCount_n)
        {
            for (int i = unLoadCount_n; i < loadCount_n; ++i)
            {
                if (items_trans[i].localPosition.z < myZ + afterZ_f)
                {
                    isEnableItem(i, false);
                    unLoadCount_n = i + 1;
                    continue;
                }
                break; 
            }
        }
    }
}
