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
    public class LoginAwardConfig
    {
        [XmlElementAttribute("LoginAwardAttr")]
        public LoginAwardConfigLoginAwardAttr[] LoginAwardAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class LoginAwardConfigLoginAwardAttr
    {
        [XmlElementAttribute("award")]
        public LoginAwardConfigLoginAwardAttrAward award { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class LoginAwardConfigLoginAwardAttrAward
    {
        [XmlAttributeAttribute()]
        public int star { get; set; }

        [XmlAttributeAttribute()]
        public int diamond { get; set; }

        [XmlAttributeAttribute()]
        public int NE { get; set; }
    }
}
