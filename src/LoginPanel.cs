/// <summary>
/// Login screen panel that loads character configuration from local data when it starts.
/// </summary>
public class LoginPanel : PanelBase
{
    private void Start()
    {
        CharacterConfig.loadFromLocal();
    }

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
    }
}
