/// <summary>
/// Holds one main task's runtime state; setting id also looks up its DayQuestConfig entry and
/// caches it, so mainTaskConfigData follows id.
/// </summary>
public class MainTaskXmlConfigData
{
    private int _id;

    public int id
    {
        get { return _id; }
        set
        { 
            _id = value;
            mainTaskConfigData = DayQuestConfig.FindById(_id);
        }
    }

    public int complete;
    public int finishNum;
    public bool isStart = true;
    public Schemas.DayQuestConfigDayQusetAttrMain_task mainTaskConfigData;
}
