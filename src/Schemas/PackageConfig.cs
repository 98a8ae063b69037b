using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute(Namespace = "", IsNullable = false)]
[XmlTypeAttribute(AnonymousType = true)]
[DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "0.0.0.0")]
[DebuggerStepThroughAttribute()]
public class PackageConfig
{
    [XmlElementAttribute("PackageItem")]
    public PackageConfigPackageItem[] PackageItem { get; set; }
}

[Serializable]
[XmlTypeAttribute(AnonymousType = true)]
[DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "0.0.0.0")]
[DebuggerStepThroughAttribute()]
public class PackageConfigPackageItem
{
    [XmlAttributeAttribute()]
    public int Money { get; set; }

    [XmlElementAttribute("RewardItem")]
    public PackageConfigPackageItemRewardItem[] RewardItem { get; set; }
}

[Serializable]
[XmlTypeAttribute(AnonymousType = true)]
[DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "0.0.0.0")]
[DebuggerStepThroughAttribute()]
public class PackageConfigPackageItemRewardItem
{
    [XmlAttributeAttribute()]
    public int Type { get; set; }

    [XmlAttributeAttribute()]
    public int Count { get; set; }
}
