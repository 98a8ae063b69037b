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
    public class ShopConfig
    {
        [XmlElementAttribute("props")]
        public ShopConfigProps[] props { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ShopConfigProps
    {
        [XmlAttributeAttribute()]
        public int ID { get; set; }

        [XmlElementAttribute("Item")]
        public ShopConfigPropsItem Item { get; set; }

        [XmlElementAttribute("Staritem")]
        public ShopConfigPropsStaritem Staritem { get; set; }

        [XmlElementAttribute("Starzuanitem")]
        public ShopConfigPropsStarzuanitem Starzuanitem { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ShopConfigPropsItem
    {
        [XmlAttributeAttribute()]
        public int AllItemCount { get; set; }

        [XmlAttributeAttribute()]
        public string ButtonIcon { get; set; }

        [XmlAttributeAttribute()]
        public string Icon { get; set; }

        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public int Price { get; set; }

        [XmlAttributeAttribute()]
        public string PriceState { get; set; }

        [XmlAttributeAttribute()]
        public string intro { get; set; }

        [XmlAttributeAttribute()]
        public int count { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ShopConfigPropsStaritem
    {
        [XmlAttributeAttribute()]
        public int AllItemCount { get; set; }

        [XmlAttributeAttribute()]
        public string ButtonIcon { get; set; }

        [XmlAttributeAttribute()]
        public string Icon { get; set; }

        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public int Price { get; set; }

        [XmlAttributeAttribute()]
        public int count { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ShopConfigPropsStarzuanitem
    {
        [XmlAttributeAttribute()]
        public int AllItemCount { get; set; }

        [XmlAttributeAttribute()]
        public string ButtonIcon { get; set; }

        [XmlAttributeAttribute()]
        public string Icon { get; set; }

        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public int Price { get; set; }

        [XmlAttributeAttribute()]
        public string PriceState { get; set; }

        [XmlAttributeAttribute()]
        public int count { get; set; }
    }
}
