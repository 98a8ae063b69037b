namespace Schemas {
    
    
    ///<remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class LightMapUV {
        
        private LightMapUVV2[] v2Field;

        private string keyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("V2")]
        public LightMapUVV2[] V2 {
            get {
                return this.v2Field;
            }
            set {
                this.v2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

}
