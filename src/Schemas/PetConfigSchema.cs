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
    public class PetConfig
    {
        [XmlElementAttribute("PetAttr")]
        public PetConfigPetAttr[] PetAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class PetConfigPetAttr
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public int scene_id { get; set; }

        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string model { get; set; }

        [XmlElementAttribute("lockAttr")]
        public PetConfigPetAttrLockAttr lockAttr { get; set; }

        [XmlElementAttribute("ability")]
        public PetConfigPetAttrAbility[] ability { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class PetConfigPetAttrLockAttr
    {
        [XmlAttributeAttribute()]
        public int lock_type { get; set; }

        [XmlAttributeAttribute()]
        public int lock_star { get; set; }

        [XmlAttributeAttribute()]
        public int lock_diamond { get; set; }

        [XmlAttributeAttribute()]
        public int lock_RMB { get; set; }

        [XmlAttributeAttribute()]
        public int lock_item_num { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class PetConfigPetAttrAbility
    {
        [XmlAttributeAttribute()]
        public int level { get; set; }

        [XmlAttributeAttribute()]
        public int up_diamond { get; set; }

        [XmlAttributeAttribute()]
        public int up_star { get; set; }

        [XmlAttributeAttribute()]
        public int up_RMB { get; set; }

        [XmlAttributeAttribute()]
        public int add_DB { get; set; }

        [XmlAttributeAttribute()]
        public int add_score { get; set; }

        [XmlAttributeAttribute()]
        public int item_id { get; set; }

        [XmlAttributeAttribute()]
        public int add_item_time { get; set; }

        [XmlAttributeAttribute()]
        public string explain_base_one { get; set; }

        [XmlAttributeAttribute()]
        public string explain_base_two { get; set; }
    }
}
