/// <summary>
/// Lazily creates one shared instance, whose constructor loads TempNeConfig from local data and
/// keeps its TempNeAttr array in attrList for callers.
/// </summary>
public class TempNeManager
{
    private static TempNeManager _instance;
    private void init()
    {
        TempNeConfig.loadFromLocal();
        attrList = TempNeConfig.config.TempNeAttr;
    }

    public static TempNeManager instance
    {
        get {
            if ( _instance == null )
                _instance = new TempNeManager();
            return _instance;
        }
    }

    public TempNeManager()
    {
        init();
    }

    public Schemas.TempNeConfigTempNeAttr[] attrList;
}
