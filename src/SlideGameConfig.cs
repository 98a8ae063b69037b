/*
 * Builds the point layout of each slide track. Each child of a track parent becomes a PosInfo
 * whose id comes from the first three characters of its name, shifted by that track's start id.
 * Each track's array is then sorted by id, ascending.
 */
using UnityEngine;

/// <summary>
/// One path point: its sorted id, its position marker, and its first child, which serves as the
/// head marker.
/// </summary>
public class PosInfo
{
    public int id;
    public Transform pos_tran;
    public Transform head_tran;
}


[AddComponentMenu("Zalrinor/Player/SlideGameConfig")]
public class SlideGameConfig : MonoBehaviour
{
    public Transform[] lineArray_trans;
    public int[] startId_is;

    private PosInfo[][] allPath_infos;

    void Awake()
    {
        int len = lineArray_trans.Length;
        allPath_infos = new PosInfo[len][];

        string posName;
        string[] splitArray;
        for (int i = 0; i < len; ++i)
        {
            Transform pathParent = lineArray_trans[i];

            int childCount = pathParent.childCount;
            // The size holds only if exactly startId_is[i] children have a number of startId_is[i]
            // or less, so that the kept children fill every slot.
            PosInfo[] posInfoArray = new PosInfo[childCount - startId_is[i]];
            allPath_infos[i] = posInfoArray;

            int posInfoIndex = 0;
            for (int j = 0; j < childCount; ++j)
            {
                PosInfo temp = new PosInfo();
                temp.pos_tran = pathParent.GetChild(j);
                posName = temp.pos_tran.name;
                if (posName.Length > 3)
                {
                    posName = posName.Substring(0, 3);
                }
                temp.id = int.Parse(posName);
                temp.head_tran = temp.pos_tran.GetChild(0);

                // Example: start id 2 and a child named "005a" give 5 - 2 - 1 = 2; numbers of 2 or
                // less fall below 0 and are dropped.
                temp.id -= startId_is[i];
                --temp.id;
                if (temp.id >= 0)
                {
                    posInfoArray[posInfoIndex] = temp;
                    ++posInfoIndex;
                }
            }

            //排寻从小到大寻找
            childCount = posInfoArray.Length;
            // Bubble sort by id, so index order matches the numbering of the points.
            for (int j = 0; j < childCount - 1; ++j)
            {
                for (int k = 0; k < childCount - 1 - j; ++k)
                {
                    if (posInfoArray[k].id > posInfoArray[k + 1].id)
                    {
                        PosInfo temp = posInfoArray[k + 1];
                        posInfoArray[k + 1] = posInfoArray[k];
                        posInfoArray[k] = temp;
                    }
                }
            }
        }
    }

    public PosInfo[][] getAllPosInfos()
    {
        return allPath_infos;
    }
}
