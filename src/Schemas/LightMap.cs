namespace Schemas {
    using System.Xml.Serialization;
    
    
    ///<remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class LightMap {
        
        private LightMapUV[] uvField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Uv")]
        public LightMapUV[] Uv {
            get {
                return this.uvField;
            }
            set {
                this.uvField = value;
            }
        }
    }
}
