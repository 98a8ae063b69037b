using System;
using System.IO;
using UnityEngine;
using Xunit;

// The NGUI stand-in as the screens use it: a click is the message OnClick that runs a button's onClick list,
// and a played tween runs its onFinished callbacks once it has run its duration.
public class NguiTests : IDisposable
{
	readonly string persistent = GameProcess.NewSaveFolder();

	public NguiTests()
	{
		GameProcess.Restart(persistent);
	}

	public void Dispose()
	{
		if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The rank list's connection overlay registers its cancel button in Awake; clicking it hides the overlay.
	[Fact]
	public void ClickOnConnectStateCancelButtonHidesTheOverlay()
	{
		GameObject overlay = new GameObject("ConnectState");
		GameObject windows = Child(overlay, "Windows");
		Child(windows, "InConnect");
		Child(windows, "ConnectOff");
		GameObject cancel = Child(windows, "CancelButton");
		cancel.AddComponent<UIButton>();
		overlay.AddComponent<ConnectState>();
		EngineLoop.Step();
		Assert.True(overlay.activeSelf);

		cancel.SendMessage("OnClick");

		Assert.False(overlay.activeSelf);
	}

	// The fade panel is played while the game is paused (timeScale 0): its tween still runs on real time
	// and the callback handed to SecLoadingPnl.Play runs when the fade has ended, not before.
	[Fact]
	public void SecLoadingFadeRunsItsCallbackAfterItsDurationWhileTheGameIsPaused()
	{
		GameObject panel = new GameObject("SecLoadingPnl");
		GameObject tex = Child(panel, "loadingTex");
		UITexture texture = tex.AddComponent<UITexture>();
		TweenAlpha alpha = tex.AddComponent<TweenAlpha>();
		alpha.from = 0f;
		alpha.to = 1f;
		alpha.enabled = false;
		tex.AddComponent<UIPlayTween>();
		panel.AddComponent<SecLoadingPnl>();
		EngineLoop.Step();
		Time.timeScale = 0f;
		int finished = 0;

		SecLoadingPnl.GetSlp().Play(true, () => finished++, 0.5f);
		EngineLoop.Run(10);
		Assert.Equal(0, finished);
		Assert.InRange(texture.color.a, 0.1f, 0.9f);
		EngineLoop.Run(10);

		Assert.Equal(1, finished);
		Assert.Equal(1f, texture.color.a);
	}
}
