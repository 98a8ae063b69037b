/*
 * Binds three named end anchors to direct child transforms in Awake and lets a section publish one
 * anchor's world position to the scene controller. ModifyAnchorInfos can later rebind an anchor to
 * a child with another name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnchorInfo
{
    public AnchorInfo(string newName)
    {
        Name = newName;
    }

    public string Name { get; set; }
    public Transform Trans { get; set; }
}

public class SectionAnchor : MonoBehaviour
{
    public enum Anchor
    {
        End,
        EndLeft,
        EndRight,
    }
    /// <summary>
    /// Filled only in Awake; an anchor whose child is not found keeps a null Trans.
    /// </summary>
    protected Dictionary<Anchor, AnchorInfo> AnchorInfos = new Dictionary<Anchor, AnchorInfo>();


    /// <summary>
    /// A subclass that overrides this must call base.Awake, or the dictionary stays empty and every
    /// lookup throws KeyNotFoundException.
    /// </summary>
    protected virtual void Awake()
    {
        InitAnchorName();
    }

    void InitAnchorName()
    {
        AnchorInfos.Add(Anchor.End, new AnchorInfo("End"));
        AnchorInfos.Add(Anchor.EndLeft, new AnchorInfo("EndLeft"));
        AnchorInfos.Add(Anchor.EndRight, new AnchorInfo("EndRight"));

        /*----- 将子节点与名字关联起来 -----*/

        foreach (Anchor a in AnchorInfos.Keys)
        {
            Transform t = transform.FindChild(AnchorInfos[a].Name);
            if (!t)
                t = null;
            else
            {
                AnchorInfos[a].Trans = t;
            }

        }
    }

    /// <summary>
    /// 设置刷新点为未缓存的节点
    /// </summary>
    public void SetSectionAnchor(Anchor anchorType)
    {
        // The anchor's child must have been found, since Trans is read here without a check.
        SceneControl.Instance.AnchorPos = AnchorInfos[anchorType].Trans.position;

    }


    /// <summary>
    /// 修改锚点名字,得在Awake之后使用
    /// </summary>
    protected virtual void ModifyAnchorInfos(Anchor anchor, string newName)
    {
        //先找到节点
        Transform t = transform.FindChild(newName);
        // A name with no matching child leaves the previous name and transform in place.
        if (!t)
            return;
        AnchorInfos[anchor].Name = newName;
        AnchorInfos[anchor].Trans = t;
    }

    void OnDestroy()
    {
        AnchorInfos.Clear();
    }

}
