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
    public class CharacterConfig
    {
        [XmlElementAttribute("CharacterAttr")]
        public CharacterConfigCharacterAttr[] CharacterAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class CharacterConfigCharacterAttr
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string explain { get; set; }

        [XmlAttributeAttribute()]
        public string model { get; set; }

        [XmlAttributeAttribute()]
        public int hp { get; set; }

        [XmlElementAttribute("lockAttr")]
        public CharacterConfigCharacterAttrLockAttr lockAttr { get; set; }

        [XmlElementAttribute("ability")]
        public CharacterConfigCharacterAttrAbility[] ability { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class CharacterConfigCharacterAttrLockAttr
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
        public int lock_item_id { get; set; }

        [XmlAttributeAttribute()]
        public int lock_cart { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class CharacterConfigCharacterAttrAbility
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
        public int add_base { get; set; }

        [XmlAttributeAttribute()]
        public int add_score { get; set; }

        [XmlAttributeAttribute()]
        public int add_star { get; set; }

        [XmlAttributeAttribute()]
        public int first_resurrect { get; set; }

        [XmlAttributeAttribute()]
        public int item_id { get; set; }

        [XmlAttributeAttribute()]
        public float add_item { get; set; }

        [XmlAttributeAttribute()]
        public string explain_base { get; set; }

        [XmlAttributeAttribute()]
        public string explain_special { get; set; }
    }
}
