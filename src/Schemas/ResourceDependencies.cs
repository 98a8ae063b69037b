using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Schemas
{
    [Serializable]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ResourceDependencies
    {
        [XmlElementAttribute("Entry")]
        public ResourceDependenciesEntry[] Entry { get; set; }
    }

    [Serializable]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    public class ResourceDependenciesEntry
    {
        [XmlAttributeAttribute()]
        public string url { get; set; }

        [XmlAttributeAttribute()]
        public string require { get; set; }
    }
}
