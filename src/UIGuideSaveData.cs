/// <summary>
/// Saved state of the menu (UI) guide. A new player starts inside the guide.
/// </summary>
public class UIGuideSaveData
{
	//当前引导步骤
	public int m_nStepIndex;
	//是否在UI引导中
	public bool m_bIsGuide = true;

	public bool GetIsGuide()
	{
		return m_bIsGuide;
	}
}
