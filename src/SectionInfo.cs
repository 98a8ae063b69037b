/*
 * Bundles a section's game object with its part type, section type and optimizer of type T. The
 * constructor leaves SectionAnchor unset.
 */
using UnityEngine;

public class SectionInfo<T> where T : IOptimize
{
    public SectionInfo(PartType partType, SectionType type, GameObject obj, T optimize)
    {
        this.PartType = partType;
        SectionType = type;
        this.Section = obj;
        this.Optimize = optimize;
    }

    public PartType PartType { get; set; }

    public SectionType SectionType { get; set; }

    public GameObject Section { get; set; }

    public T Optimize { get; set; }

    //该小节首尾连接点
    public SectionAnchor SectionAnchor { get; set; }
}
