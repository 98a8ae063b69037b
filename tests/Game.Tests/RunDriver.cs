using System;
using UnityEngine;
using Xunit;

/// <summary>
/// What the run tests share: a run started from the hub's start button, and a careful player driving it by keys.
/// </summary>
public static class RunDriver
{
	static Game Run { get { return Game.GetInstance(); } }

	/// <summary>
	/// A player who has won mission 1 (the endless mode opens then) and seen the prop guide presses the hub's start
	/// button; before is what the save holds before the press. Frames until the player runs.
	/// </summary>
	public static void StartRun(string saveFolder, Action before = null)
	{
		GameProcess.StartToHub(saveFolder);
		EngineLoop.Run(3);
		DataAI data = DataManager.instance.dataAI;
		data.m_missionData.SetStarsInfo(0, 1);
		data.m_bIsPropGuide = false;
		CharacterListPanel.instance.SetJingDianBtnStage();
		if (before != null) before();
		GameProcess.Click("CharacterListPanel/Panel1/NextButton");
		GameProcess.Click("CharacterListPanel/Panel2/btn/StartButton");
		GameProcess.RunUntil(() => PlayerControl.Pc != null && PlayerControl.Pc.IsUpdate, 3000);
	}

	static Vector3 Ahead(Transform t) { return PlayerControl.Pc.Player.InverseTransformPoint(t.position); }

	/// <summary>One frame of a careful player: jumps the low fence, rolls under the bar, changes lanes around tall blocks; dodge false runs into them.</summary>
	public static void Drive(bool dodge)
	{
		PlayerControl pc = PlayerControl.Pc;
		if (dodge && Run.FnishStartRoad && Run.playerState == PlayerState.Alive && pc.GetPlayerCurveState() == PlayerControl.CurveState.None)
		{
			float lane = pc.RelativeAxis;
			bool[] blocked = new bool[3];
			foreach (ItemBase block in UnityEngine.Object.FindObjectsOfType<ItemBase>())
			{
				Vector3 p = Ahead(block.transform);
				if (block.name == "block_low" && p.z > 0.5f && p.z < 2.5f && Run.ColState == SpecialColState.Ground) Input.EnqueueKeyDown(KeyCode.W);
				if (block.name == "block_roll" && p.z > 0.5f && p.z < 2.5f && Run.ColState == SpecialColState.Ground) Input.EnqueueKeyDown(KeyCode.S);
				if (block.name == "block_high" && p.z > 0f && p.z < 12f) blocked[Mathf.RoundToInt(p.x) + 1] = true;
			}
			if (blocked[Mathf.RoundToInt(lane) + 1])
			{
				int free = Array.IndexOf(blocked, false) - 1;
				Input.EnqueueKeyDown(free < lane ? KeyCode.A : KeyCode.D);
			}
		}
		EngineLoop.Step();
	}

	/// <summary>Frames of the careful player until cond holds; fails the test after maxFrames.</summary>
	public static void DriveUntil(Func<bool> cond, int maxFrames, bool dodge = true)
	{
		for (int i = 0; i < maxFrames && !cond(); i++) Drive(dodge);
		Assert.True(cond(), "not reached in " + maxFrames + " frames");
	}
}
