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
    public class MallConfig
    {
        [XmlElementAttribute("MallAttr")]
        public MallConfigMallAttr MallAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class MallConfigMallAttr
    {
        [XmlElementAttribute("Star")]
        public MallConfigMallAttrStar[] Star { get; set; }

        [XmlElementAttribute("Diamond")]
        public MallConfigMallAttrDiamond[] Diamond { get; set; }

        [XmlElementAttribute("Item")]
        public MallConfigMallAttrItem[] Item { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class MallConfigMallAttrStar
    {
        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string ico { get; set; }

        [XmlAttributeAttribute()]
        public string effect { get; set; }

        [XmlAttributeAttribute()]
        public int num { get; set; }

        [XmlAttributeAttribute()]
        public int buy_way { get; set; }

        [XmlAttributeAttribute()]
        public float price { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class MallConfigMallAttrDiamond
    {
        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string ico { get; set; }

        [XmlAttributeAttribute()]
        public string effect { get; set; }

        [XmlAttributeAttribute()]
        public int num { get; set; }

        [XmlAttributeAttribute()]
        public int GiftStarNum { get; set; }

        [XmlAttributeAttribute()]
        public float price { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class MallConfigMallAttrItem
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string ico { get; set; }

        [XmlAttributeAttribute()]
        public string effect { get; set; }

        [XmlAttributeAttribute()]
        public int num { get; set; }

        [XmlAttributeAttribute()]
        public int buy_way { get; set; }

        [XmlAttributeAttribute()]
        public float price { get; set; }
    }
}
