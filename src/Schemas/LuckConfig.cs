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
public class LuckConfig
{
    [XmlElementAttribute("LuckLibrary")]
    public LuckConfigLuckLibrary[] LuckLibrary { get; set; }
}

[Serializable]
[XmlTypeAttribute(AnonymousType = true)]
[DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "0.0.0.0")]
[DebuggerStepThroughAttribute()]
public class LuckConfigLuckLibrary
{
    [XmlElementAttribute("LuckItem")]
    public LuckConfigLuckLibraryLuckItem[] LuckItem { get; set; }
}

[Serializable]
[XmlTypeAttribute(AnonymousType = true)]
[DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "0.0.0.0")]
[DebuggerStepThroughAttribute()]
public class LuckConfigLuckLibraryLuckItem
{
    [XmlAttributeAttribute()]
    public int ItemType { get; set; }

    [XmlAttributeAttribute()]
    public int ItemCount { get; set; }

    [XmlAttributeAttribute()]
    public int LuckWeight { get; set; }
}
