/*
 * Tests the boss novice guide from start to end. Each test gets its own save folder and a fresh
 * launch, with the genetic config loaded and props cleared. It then drives BossNoviceControl
 * through the right-swipe tip and the dog click, checking GuidePanel's children, Game's guide
 * direction, the time scale and the saved novice flag.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameProcess;

// In-run novice guides through GuidePanel.
public class GuideTests : IDisposable
{
	readonly string m_dir = NewSaveFolder();

	public GuideTests()
	{
		// Restart comes first: it clears the game's static fields, so anything set up before it
		// would not survive.
		Restart(m_dir);
		ConfigGenetic.GetInstance().LoadConfig();
		Game.GetInstance().propsState = PropsState.None;
	}

	public void Dispose()
	{
		// An IOException is swallowed so a folder that is still in use does not fail the test.
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	[Fact]
	public void BossTipWaitsForTheGuidedSwipeThenTheDogClickEndsTheGuide()
	{
		BossNoviceControl novice = new BossNoviceControl();
		novice.SetBossKind(EnBossKind.BossAnJieBack);
		Assert.True(novice.GetIsNovice());

		novice.OnPlayBossNovice();
		Assert.True(Guide("Spr_right").activeSelf);
		Assert.Equal(EnGuideDirection.GuideRight, Game.GetInstance().guideDirection);
		Assert.Equal(0f, Time.timeScale);

		// A swipe the other way does not end the tip.
		Input.EnqueueKeyDown(KeyCode.A);
		EngineLoop.Step();
		Assert.True(Guide("Spr_right").activeSelf);
		Assert.Equal(0f, Time.timeScale);

		Input.EnqueueKeyDown(KeyCode.D);
		EngineLoop.Step();
		Assert.False(Guide("Spr_right").activeSelf);
		Assert.Equal(EnGuideDirection.None, Game.GetInstance().guideDirection);
		Assert.Equal(1f, Time.timeScale);

		// A second call after the swipe moves the guide to its next step, the dog click.
		novice.OnPlayBossNovice();
		Assert.Equal(EnGuideDirection.GuideClikeDog, Game.GetInstance().guideDirection);
		// The player kicks the little dog.
		novice.OnClickBackBossDogNvioce();

		Assert.False(Guide("Lab_tips").activeSelf);
		Assert.False(novice.GetIsNovice());
		Assert.False(Data.m_noviceData.GetBossNovice(EnBossKind.BossAnJieBack));
	}
}
