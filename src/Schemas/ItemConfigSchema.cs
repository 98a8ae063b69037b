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
    public class ItemConfig
    {
        [XmlElementAttribute("item")]
        public ItemConfigItem[] item { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ItemConfigItem
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string explain { get; set; }

        [XmlAttributeAttribute()]
        public float last_time { get; set; }
    }
}
