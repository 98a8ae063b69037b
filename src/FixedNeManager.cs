/// <summary>
/// Lazy singleton that loads the local FixedNe config the first time it is accessed and exposes its
/// attribute rows.
/// </summary>
public class FixedNeManager
{
    private static FixedNeManager _instance;
    private void init()
    {
        FixedNeConfig.loadFromLocal();
        attrList = FixedNeConfig.getAll();
    }

    public static FixedNeManager instance
    {
        get {
            if ( _instance == null )
                _instance = new FixedNeManager();
            return _instance;
        }
    }

    public FixedNeManager()
    {
        init();
    }

    public Schemas.FixedNeConfigFixedNeAttr[] attrList;
}
