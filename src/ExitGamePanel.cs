/*
 * Exit dialog whose continue and exit buttons are wired up in Start. Continue hides this panel. On
 * Android, when SdkMgr.IsNoSdkTest is false, exit goes through the SDK manager's Exit with
 * onTrueExit as its callback; otherwise exit calls onTrueExit directly, which notifies the DataEye
 * SDK and quits the application.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/ExitGamePanel")]
public class ExitGamePanel : PanelBase
{
	private UIButton continueBtn, exitBtn;

	void Start()
	{
		continueBtn = transform.Find("PauseBg/ResureBtn").GetComponent<UIButton>();
		EventDelegate.Add(continueBtn.onClick, new EventDelegate.Callback(continusPlayCallback));

		exitBtn = transform.Find("PauseBg/ExitBtn").GetComponent<UIButton>();
		EventDelegate.Add(exitBtn.onClick, new EventDelegate.Callback(exitPlayCallback));
	}

	private void continusPlayCallback()
	{
		UIManager.getInstance().activePanel("ExitGamePanel",false,false,false,false);
	}

	private void exitPlayCallback()
	{
		if (Application.platform == RuntimePlatform.Android && !SdkMgr.IsNoSdkTest)
		{
			SdkMgr.GetMgr().Exit(onTrueExit);
		}
		else
		{
			onTrueExit();
		}
	}

	public void onTrueExit()
	{
		DataEyeSDK.instance.exitDEye();
		
		Application.Quit();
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
