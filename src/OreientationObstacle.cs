/*
 * Splits this object's children into stars (children carrying a GameStar) and other items, sorts
 * both lists with Sort.SortForwardSelf, then calls SetActive(false). SetActive shows or hides the
 * group and reports to SceneControl. ActiveMonitor later hides each object, in list order, once
 * its axis distance passes a limit. The other routines line the stars up to fly in, absorb them
 * one at a time, or switch their double material by distance. StartFlyStar ends with
 * ResetStarOreintation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 方向_障碍物
[AddComponentMenu("Baba/OreientationObstacle/OreientationObstacle")]
public class OreientationObstacle : MonoBehaviour, IOptimize
{
    /// <summary>
    /// Set while StartAbsorbStar walks the stars. A call that finds it set clears it and returns at
    /// once, so it does not start a second walk.
    /// </summary>
    private bool isStar = false;
    public List<GameObject> Items { get; private set; }
    public List<GameStar> Stars { get; private set; }
    // 是否被激活
    private bool m_bIsActive = false;
    //是否双倍星星
    private bool m_bIsDouble = false;
    private int m_nStarIndex = 0;

    protected virtual void Start()
    {
        // 初始化方向   
        InitOrientations();
    }

    public void SetActive(bool active = false)
    {
        // With no items the method returns before touching the stars. The stars, m_bIsActive and
        // SceneControl's list then keep their previous state.
        if (Items == null || Items.Count == 0)
            return;

        GameObject item = null;
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            item = Items[i];
            if (item.activeSelf == active)
            {
                continue;
            }
            item.SetActive(active);
        }
        count = Stars.Count;
        for (int i = 0; i < count; i++)
        {
            item = Stars[i].gameObject;
            if (item.activeSelf == active)
            {
                continue;
            }
            if (Game.GetInstance().isUseStarless_b && active)
            {
                item.GetComponent<GameStar>().ChangeDoubleMaterials(true);
            }
            item.SetActive(active);
        }
        this.m_bIsActive = active;
        SceneControl.Instance.UpdateShowingOrieList(this, active);
    }

    public void SetAllStarDouble()
    {
        int count = Stars.Count;
        GameObject item = null;
        for (int i = 0; i < count; i++)
        {
            item = Stars[i].gameObject;
            item.GetComponent<GameStar>().ChangeDoubleMaterials(true);
        }
    }

    public bool GetActive()
    {
        return this.m_bIsActive;
    }

    public void ActiveMonitor()
    {
        // Both monitors use a limit of 5 and run on their own, so items and stars are hidden on
        // separate schedules.
        StartCoroutine(ItemsActiveMonitor(5.0f));
        StartCoroutine(StarsActiveMonitor(5.0f));
    }

    IEnumerator ItemsActiveMonitor(float conDis)
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            if (!Items[i].activeSelf)
                continue;
            // Starting at 0 makes the loop run at least once, since 0 > -5. The object is hidden
            // only once GetAxisDis returns -conDis or less: -6 ends the wait, while -3 keeps it
            // going. Items are handled strictly in list order, so a later item is not checked
            // until the one before it is hidden.
            float dis = 0;
            while (dis > -conDis)
            {
                if (!PlayerControl.Pc)
                {
                    yield break;
                }
                dis = PlayerControl.Pc.GetAxisDis(Items[i].transform);
                yield return 0;
            }
            Items[i].SetActive(false);
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator StarsActiveMonitor(float conDis)
    {
        int count = Stars.Count;
        for (int i = 0; i < count; i++)
        {
            GameStar star = Stars[i];
            if (!star.gameObject.activeSelf)
                continue;
            float dis = 0;
            while (dis > -conDis)
            {
                if (!PlayerControl.Pc)
                {
                    yield break;
                }
                // A captured star ends the wait and is left active, and the monitor moves on to
                // the next star.
                if (star.IsCapture)
                {
                    break;
                }

                dis = PlayerControl.Pc.GetAxisDis(star.Tranself);
                yield return 0;
            }
            if (!star.IsCapture)
                star.gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();
        }
    } 
    //是否双倍星星
    public void SetStarsDouble(bool b_double)
    {
        if (Stars == null)
            return;
        // Asking for the current mode again does nothing. A new mode restarts the sweep from star
        // 0, replaces any running invoke, and updates one star every 0.01 seconds.
        if (m_bIsDouble == b_double)
            return;
        m_bIsDouble = b_double;
        m_nStarIndex = 0;
        if (IsInvoking("SetOneStarsDouble"))
        {
            CancelInvoke("SetOneStarsDouble");
        }
        InvokeRepeating("SetOneStarsDouble", 0.0f, 0.01f);
    }
    void SetOneStarsDouble()
    {
        int countstars = Stars.Count;
        // In double mode the index wraps to 0 past the last star, so the sweep keeps cycling; with
        // three stars the calls go 0, 1, 2, then 0 again. Off mode makes one pass that clears
        // every star and then cancels. With no stars the invoke cancels at once.
        if (m_nStarIndex >= countstars)
        {
            if (m_bIsDouble && countstars > 0)
            {
                m_nStarIndex = 0;
            }
            else
            {
                CancelInvoke("SetOneStarsDouble");
                return;
            }
        }

        bool isdouble = false;
        if (m_bIsDouble)
        {
            // In double mode a star gets the double material only within 35 units of the player
            // position, and stars farther away switch back.
            Vector3 ppoint = PlayerControl.Pc.Player.position;
            Vector3 starpoint = Stars[m_nStarIndex].transform.position;
            float dis = Vector3.Distance(ppoint, starpoint);
            if ( dis <= 35.0f )
            {
                isdouble = true;
            }else
            {
                isdouble = false;
            }
            
        }else
        {
            isdouble = false;
        }

        Stars[m_nStarIndex].ChangeDoubleMaterials(isdouble);
        m_nStarIndex++;

    }
    /// <summary>
    ///  初始化
    /// </summary>
    public void InitOrientations()
    {
        Items = new List<GameObject>();
        Stars = new List<GameStar>();

        var trans = this.transform;

        int count = trans.childCount;
        GameStar star = null;
        for (int i = 0; i < count; ++i)
        {
            var tmpTran = trans.GetChild(i);
            star = tmpTran.GetComponent<GameStar>();
            if (star)
            {
                Stars.Add(star);
            }
            else
                Items.Add(tmpTran.gameObject);
        }

        Items.TrimExcess();
        Stars.TrimExcess();
        //按照前后关系排序
        Items.Sort(SortForwardItem);
        Stars.Sort(SortForwardStar);
        SetActive(false);
    }
    public IEnumerator StartAbsorbStar()
    {
        if (isStar)
        {
            isStar = false;
            yield break;
        }
        isStar = true;
        int count = Stars.Count;
        for (int i = 0; i < count; ++i)
        {
            var star = Stars[i];

            if (!star.gameObject.activeSelf)
            {
                continue;
            }

            if (Game.GetInstance().propsState != PropsState.AbsorbStars)
            {
                isStar = false;
                yield break;
            }
            // Waits frame by frame until AbsorbMonitor returns true or the star is deactivated, so
            // stars are absorbed one at a time in sorted order. Leaving AbsorbStars stops the walk
            // between stars.
            while (!star.AbsorbMonitor())
            {
                if (!star.gameObject.activeSelf)
                {
                    break;
                }
                yield return 0;
            }
        }
        isStar = false;
    }
    /// <summary>
    /// 激活效果
    /// 激活下一区域的星星
    /// 让他像虫子一样向玩家飞过来
    /// </summary>
    /// <param name="localPos"></param>
    /// <returns></returns>
    public IEnumerator StartFlyStar(Vector3 localPos)
    {
        if (Game.GetInstance().propsState != PropsState.None)
        {
            yield break;
        }
        int index = 0;
        int posX = 0;
        // The line starts 10 units along the move direction from the given position, at a fixed
        // height of 8.
        localPos += 10 * Game.GetInstance().MoveDirection;
        float maxDis = 200;
        int[] sideArray = new int[] { -1, 0, 1 };
        List<int> sideList = new List<int>(sideArray);
        localPos.y = 8;
        int reside = 0;

        int count = Stars.Count;
        for (int i = 0; i < count; ++i)
        {
            if (!Stars[i].gameObject.activeSelf)
            {
                continue;
            }

            index = i;
            // i counts every star, inactive ones included. At every 20th index a lane x is drawn
            // from -1, 0 and 1, with no repeat until all three have been used, and the line moves
            // 5 more units along the move direction. Index 0 takes a random lane, 1 to 19 keep it,
            // and 20 takes one of the two left. Before the first such index, x stays 0.
            reside = index % 20;
            if (reside == 0)
            {
                int indexA = UnityEngine.Random.Range(0, sideList.Count);
                posX = sideList[indexA];
                sideList.RemoveAt(indexA);
                if (sideList.Count == 0)
                {
                    sideList = new List<int>(sideArray);
                }
                localPos += 5 * Game.GetInstance().MoveDirection;
            }
            localPos.x = posX;
            // Each star sits 4 units further along z and gets the double material. One star is
            // placed per frame.
            localPos.z += 4;
            Stars[i].transform.localPosition = localPos;
            Stars[i].ChangeDoubleMaterials(true);
            yield return 0;
            if (Game.GetInstance().propsState != PropsState.None)
            {
                ResetStarOreintation();
                yield break;
            }
        }
        // Once every star is placed, the line stays until the props state leaves None, and then
        // the stars are reset.
        while (Game.GetInstance().propsState == PropsState.None)
        {
            yield return 0;
        }
        ResetStarOreintation();
    }
    /// <summary>
    /// 将星星组按照前后关系排序
    /// </summary>
    /// <param name="starA"></param>
    /// <param name="starB"></param>
    /// <returns></returns>
    int SortForwardStar(GameStar starA, GameStar starB)
    {
        return Sort.SortForwardSelf(starA.transform, starB.transform);
    }
    /// <summary>
    /// 将物体组按照前后关系排序
    /// </summary>
    /// <param name="infoa"></param>
    /// <param name="infob"></param>
    /// <returns></returns>
    int SortForwardItem(GameObject infoa, GameObject infob)
    {
        return Sort.SortForwardSelf(infoa.transform, infob.transform);
    }

    /// <summary>
    /// 重置星星组的方位
    /// </summary>
    public void ResetStarOreintation()
    {
        if (Stars == null || Stars.Count == 0)
            return;

        int count = Stars.Count;
        for (int i = 0; i < count; i++)
        {
            // StartFlyStar calls this both when it aborts and when it finishes, so every star gets
            // SetOrientation and loses its double material.
            Stars[i].SetOrientation();
            Stars[i].ChangeDoubleMaterials(false);
        }
    }
}
