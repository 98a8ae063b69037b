/*
 * Returns from the unlock tips to the character list. Before switching, it either triggers
 * ClickLevel on the list or moves the list to its highest-index character.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/UnLockTipsPanel")]
public class UnLockTipsPanel : PanelBase {

	void Awake () {
	}

	public void UnLockBtnCallback()
	{
		if(CharacterListPanel.instance)
		{
			CharacterListPanel.instance.ClickLevel();
			OpenCharacterPanel();
		}
	}

	public void Close()
	{
		OpenCharacterPanel();
		CharacterListPanel.instance.OnMaxIndexCharacter ();
	}


	void OpenCharacterPanel()
	{
		// Switches panels only when the list was reached from somewhere else. It then sets
		// accessName, so a repeated call does nothing.
		if(CharacterListPanel.accessName != "CharacterListPanel")
		{
			Sound.getInstance().Play("voice_click", 1.0f, false, true);
			UIManager.getInstance().activePanel ("UnLockTipsPanel", false);
			UIManager.getInstance().activePanel ("CharacterListPanel", true, true, false);
			CharacterListPanel.accessName = "CharacterListPanel";
		}
	}
}
