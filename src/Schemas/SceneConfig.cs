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
    public class SceneConfig
    {
        [XmlAttributeAttribute()]
        public string GuideObstacleName {get;set;}

        [XmlAttributeAttribute()]
        public string GuideViewName { get; set; }

        [XmlElementAttribute("Style")]
        public SceneConfigStyle[] Style { get; set; }
    }

    [Serializable]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    public class SceneConfigStyle 
    {
        [XmlAttributeAttribute()]
        public string SceneName { get; set; }

        [XmlAttributeAttribute()]
        public string BossName { get; set; }

        [XmlAttributeAttribute()]
        public string StartName { get; set; }

        [XmlAttributeAttribute()]
        public int ID { get; set; }

        [XmlAttributeAttribute()]
        public int UnLockCondition { get; set; }

        [XmlAttributeAttribute()]
        public bool UnLock { get; set; }

        [XmlAttributeAttribute()]
        public string Description { get; set; }

        [XmlAttributeAttribute()]
        public int StartCost { get; set; }

        [XmlAttributeAttribute()]
        public float Size { get; set; }

        [XmlAttributeAttribute()]
        public bool Loaded { get; set; }

        [XmlAttributeAttribute()]
        public string NewMap { get; set; }

        [XmlElementAttribute("View")]
        public SceneConfigStyleView[] View { get; set; }
    }

    [Serializable]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    public class SceneConfigStyleView 
    {
        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlElementAttribute("Obstacle")]
        public SceneConfigStyleViewObstacle[] Obstacle { get; set; }

        [XmlAttributeAttribute()]
        public int Type { get; set; }
    }


    [Serializable]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    public class SceneConfigStyleViewObstacle 
    {
        [XmlAttributeAttribute()]
        public int Level { get; set; }

        [XmlElementAttribute("Section")]
        public SceneConfigStyleViewObstacleSection[] Section { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SceneConfigStyleViewObstacleSection 
    {
        [XmlAttributeAttribute()]
        public string Name{get;set;}
    }
}
