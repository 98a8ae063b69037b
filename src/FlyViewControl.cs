/*
 * Keeps a pool of fly-scenery objects and lays one over each track section shown during a flight.
 * Views are registered with AddFlyView; BeginFlyView starts a flight and covers the current and
 * next sections, ShowNextView covers each new section while flying, HidePreView frees the view of
 * a section left behind, and EndFlyView hides and frees them all. m_dicShowView maps each covered
 * section to its view, so a view serves at most one section at a time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fly scenery (task/fly flystraightN) that SceneControl builds at load. While the fly prop
/// is on, a free fly view is laid over each shown section; it is freed when that section is
/// hidden, and all are hidden when the flight ends.
/// </summary>
public class FlyViewControl
{
    private static FlyViewControl m_instance = null;

    private List<GameObject> m_listFlyView = new List<GameObject>();
    // 赛道 -> 覆盖它的飞行景物
    private Dictionary<GameObject, GameObject> m_dicShowView = new Dictionary<GameObject, GameObject>();
    private bool m_bIsFlying = false;

    public static FlyViewControl GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FlyViewControl();
        }
        return m_instance;
    }

    public void AddFlyView(GameObject go_view)
    {
        // 重新载入场景后，旧的景物已被销毁
        m_listFlyView.RemoveAll(go => go == null);
        // Registered views stay hidden until ShowView places one.
        go_view.SetActive(false);
        m_listFlyView.Add(go_view);
    }

    public void BeginFlyView(SectionInfo<IOptimize> cur, SectionInfo<IOptimize> next)
    {
        m_bIsFlying = true;
        ShowView(cur);
        ShowView(next);
    }

    public void ShowNextView(SectionInfo<IOptimize> next)
    {
        if (m_bIsFlying)
        {
            ShowView(next);
        }
    }

    public void HidePreView(SectionInfo<IOptimize> pre)
    {
        // A section that got no view, because none was free, is simply ignored here.
        if (pre == null || pre.Section == null || !m_dicShowView.ContainsKey(pre.Section))
        {
            return;
        }
        GameObject go_view = m_dicShowView[pre.Section];
        m_dicShowView.Remove(pre.Section);
        if (go_view != null)
        {
            go_view.SetActive(false);
        }
    }

    public void EndFlyView()
    {
        m_bIsFlying = false;
        foreach (GameObject go_view in m_dicShowView.Values)
        {
            if (go_view != null)
            {
                go_view.SetActive(false);
            }
        }
        m_dicShowView.Clear();
    }

    private void ShowView(SectionInfo<IOptimize> section)
    {
        if (section == null || section.Section == null || m_dicShowView.ContainsKey(section.Section))
        {
            return;
        }
        GameObject go_view = null;
        // Takes the first registered view not already in use; when all are in use the section
        // stays uncovered.
        foreach (GameObject go in m_listFlyView)
        {
            if (go != null && !m_dicShowView.ContainsValue(go))
            {
                go_view = go;
                break;
            }
        }
        if (go_view == null)
        {
            return;
        }
        // The view takes the section's position and rotation, so it sits exactly over that stretch
        // of track.
        go_view.transform.position = section.Section.transform.position;
        go_view.transform.rotation = section.Section.transform.rotation;
        go_view.SetActive(true);
        m_dicShowView.Add(section.Section, go_view);
    }
}
