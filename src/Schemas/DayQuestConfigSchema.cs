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
    public class DayQuestConfig
    {
        [XmlElementAttribute("DayQusetAttr")]
        public DayQuestConfigDayQusetAttr DayQusetAttr { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DayQuestConfigDayQusetAttr
    {
        [XmlElementAttribute("day_quest")]
        public DayQuestConfigDayQusetAttrDay_quest[] day_quest { get; set; }

        [XmlElementAttribute("main_task")]
        public DayQuestConfigDayQusetAttrMain_task[] main_task { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DayQuestConfigDayQusetAttrDay_quest
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public string name { get; set; }

        [XmlAttributeAttribute()]
        public string explain { get; set; }

        [XmlElementAttribute("require")]
        public DayQuestConfigDayQusetAttrDay_questRequire require { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DayQuestConfigDayQusetAttrDay_questRequire
    {
        [XmlAttributeAttribute()]
        public int quest_type { get; set; }

        [XmlAttributeAttribute()]
        public int num { get; set; }

        [XmlAttributeAttribute()]
        public int map_id { get; set; }

        [XmlAttributeAttribute()]
        public int item_id { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DayQuestConfigDayQusetAttrMain_task
    {
        [XmlAttributeAttribute()]
        public int id { get; set; }

        [XmlAttributeAttribute()]
        public string explain { get; set; }

        [XmlElementAttribute("require")]
        public DayQuestConfigDayQusetAttrMain_taskRequire require { get; set; }

        [XmlElementAttribute("award")]
        public DayQuestConfigDayQusetAttrMain_taskAward award { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DayQuestConfigDayQusetAttrMain_taskRequire
    {
        [XmlAttributeAttribute()]
        public int task_type { get; set; }

        [XmlAttributeAttribute()]
        public int leave { get; set; }

        [XmlAttributeAttribute()]
        public int num { get; set; }

        [XmlAttributeAttribute()]
        public int some { get; set; }

        [XmlAttributeAttribute()]
        public int character_id { get; set; }

        [XmlAttributeAttribute()]
        public int pet_id { get; set; }

        [XmlAttributeAttribute()]
        public int map_id { get; set; }

        [XmlAttributeAttribute()]
        public int guanqia_num { get; set; }

        [XmlAttributeAttribute()]
        public int skip_type { get; set; }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DayQuestConfigDayQusetAttrMain_taskAward
    {
        [XmlAttributeAttribute()]
        public int star { get; set; }

        [XmlAttributeAttribute()]
        public int diamond { get; set; }

        [XmlAttributeAttribute()]
        public int NE { get; set; }

        [XmlAttributeAttribute()]
        public int energy { get; set; }
    }
}
