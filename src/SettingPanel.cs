/*
 * Runs the settings panel. Awake caches child transforms by path, and Start shows the sound toggle
 * from saved data and disables the about button for one payment type. The help and about views
 * replace the button list and then return to it, redrawing the sound toggle. Sound changes go
 * through SetSoundIsOpen, which swaps the two toggle buttons and, when saving, writes the flag,
 * mutes or unmutes music and sounds, and saves.
 */
using UnityEngine;

public class SettingPanel : PanelBase
{
	private UIButton m_btnAbout;

	private Transform btnList_spr{get;set;}
	private Transform helpDec_spr{get;set;}
	private Transform aboutDec_lab{get;set;}
	private Transform closeSound_btn{get;set;}
	private Transform openSound_btn{get;set;}

	void Awake ()
	{
		btnList_spr = transform.FindChild("bg/btnList_spr");
		helpDec_spr = transform.FindChild("bg/helpDec_spr");
		aboutDec_lab = transform.FindChild("bg/aboutDec_lab");
		closeSound_btn = btnList_spr.FindChild("closeSound_btn");
		openSound_btn = btnList_spr.FindChild("openSound_btn");
		m_btnAbout = btnList_spr.Find("about_btn").GetComponent<UIButton>();
	}

	void Start ()
	{
		initSoundShow();
		if(SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.ZhenQu)
		{
			m_btnAbout.enabled = false;
			m_btnAbout.state = UIButtonColor.State.Disabled;
		}

	}
	
	void initSoundShow()
	{
		// Passing false only shows the saved state; it neither rewrites the flag nor saves.
		SetSoundIsOpen(!DataManager.instance.dataAI.isSoundClose,false);
	}

	public void SetSoundIsOpen(bool isOpen_b,bool isSave_b=true)
	{
		// While sound is on, the close button is visible, so the shown button is the next action
		// the player can take.
		closeSound_btn.gameObject.SetActive(isOpen_b);
		openSound_btn.gameObject.SetActive(!isOpen_b);

		if(isSave_b)
		{
			// The stored flag is inverted: isOpen true stores isSoundClose false, and this closed
			// flag is what Music and Sound receive.
			DataManager.instance.dataAI.isSoundClose=!isOpen_b;
			Music.GetInstance().SetAllMusic(DataManager.instance.dataAI.isSoundClose);
			Sound.getInstance().SetAllSounds(DataManager.instance.dataAI.isSoundClose);
			DataManager.instance.SaveData();
		}
	}

	public void OpenHelpDecCallback()
	{
		btnList_spr.gameObject.SetActive(false);
		helpDec_spr.gameObject.SetActive(true);
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}
	public void OpenHelpReturnCallback()
	{
		btnList_spr.gameObject.SetActive(true);
		helpDec_spr.gameObject.SetActive(false);
		initSoundShow();
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}
	public void OpenAboutDecCallback()
	{
		btnList_spr.gameObject.SetActive(false);
		aboutDec_lab.gameObject.SetActive(true);
		// For the Telecom pay type the about page hides one child and shows another.
		if(SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
		{
			transform.Find("bg/aboutDec_lab/wid_dic").gameObject.SetActive(false);
			transform.Find("bg/aboutDec_lab/wid_teletom").gameObject.SetActive(true);
		}
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}
	public void OpenAboutReturnCallback()
	{
		btnList_spr.gameObject.SetActive(true);
		aboutDec_lab.gameObject.SetActive(false);
		initSoundShow();
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}
	public void CloseSoundCallback()
	{
		SetSoundIsOpen(false);
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}
	public void OpenSoundCallback()
	{
		SetSoundIsOpen(true);
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}

	public void Close()
	{
		UIManager.getInstance().activePanel("SettingPanel",false);
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}

	public void OnClickMoreGame()
	{
		SdkMgr.GetMgr().MoreGame();
	}
}
