using UnityEngine;
/// <summary>
/// Class MissionFailPanel.
/// </summary>
public class MissionFailPanel : PanelBase
{
	void Start()
	{
		int n_curIndex = SceneControl.Instance.GetSelectMissionIndex();
		UILabel lab_level = transform.FindChild("Lab_level").GetComponent<UILabel>();
		lab_level.text = string.Format("{0}", n_curIndex + 1);

		//--------关闭进度条--------
		UIManager.getInstance().activePanel("MissionProgressPanel", false);
		//--------关闭进度条--------

		DataEyeSDK.instance.LevlesComplete("第" + (n_curIndex + 1).ToString() + "关");

		OnOpenPackage();
		
		//失败
		Sound.getInstance().Play("voice_mission_fail");
	}

	private void OnOpenPackage()
	{
	}
	
	/// <summary>
	/// Raises the click agrain button event.
	/// </summary>
	public void OnClickAgainBtn()
	{
		//直接回到挑战过关界面
		OnExitDo();
	}

	/// <summary>
	/// Raises the click close button event.
	/// </summary>
	public void OnClickCloseBtn()
	{
		OnExitDo();
	}

	/// <summary>
	/// Raises the exit do event.
	/// </summary>
	private void OnExitDo()
	{
		SceneControl.Instance.BackToMainClear();
		SceneControl.Instance.Clear();
		Sound.getInstance().StopAllSounds();
		// The culling mask is reset the same way as in MissionClearPanel.OnExitDo.
		SceneControl.Instance.MainUICamara.cullingMask = 1537;
		
		//关闭当前
		UIManager.getInstance().activePanel("MainMissionPanel", true);
		UIManager.getInstance().activePanel("MissionFailPanel", false, true);
		
		Music.GetInstance().Play(Music.MusicType.Back, "voice_bgm");
		Sound.getInstance().Play("voice_click");
	}
}
