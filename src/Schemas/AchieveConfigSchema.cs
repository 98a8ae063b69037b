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
    public class AchieveConfig
    {
        [XmlElementAttribute("AchieveAttr")]
        public AchieveConfigAchieveAttr[] AchieveAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class AchieveConfigAchieveAttr
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public string explain { get; set; }

        [XmlAttributeAttribute()]
        public int award { get; set; }

        [XmlElementAttribute("require")]
        public AchieveConfigAchieveAttrRequire require { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class AchieveConfigAchieveAttrRequire
    {
        [XmlAttributeAttribute()]
        public int achieve_type { get; set; }

        [XmlAttributeAttribute()]
        public int some { get; set; }

        [XmlAttributeAttribute()]
        public int map_id { get; set; }

        [XmlAttributeAttribute()]
        public int num { get; set; }

        [XmlAttributeAttribute()]
        public int item_id { get; set; }

        [XmlAttributeAttribute()]
        public int character_id { get; set; }

        [XmlAttributeAttribute()]
        public int guanqia_id { get; set; }

        [XmlAttributeAttribute()]
        public int lit_game { get; set; }
    }
}
