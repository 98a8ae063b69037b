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
    public class FixedNeConfig
    {
        [XmlElementAttribute("FixedNeAttr")]
        public FixedNeConfigFixedNeAttr[] FixedNeAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class FixedNeConfigFixedNeAttr
    {
        [XmlAttributeAttribute()]
        public int level { get; set; }

        [XmlAttributeAttribute()]
        public int total { get; set; }
    }
}
