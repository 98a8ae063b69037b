using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// In-run novice guides through GuidePanel.
public class GuideTests : IDisposable
{
	readonly string m_dir;

	public GuideTests()
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		m_dir = Path.Combine(Path.GetTempPath(), "guide-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(m_dir);
		EngineLoop.SetPersistentDataPath(m_dir);
		typeof(DataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		ConfigGenetic.GetInstance().LoadConfig();
		Game.GetInstance().guideDirection = EnGuideDirection.None;
		Game.GetInstance().playerState = PlayerState.Alive;
		Game.GetInstance().propsState = PropsState.None;
	}

	public void Dispose()
	{
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static GameObject Child(string path)
	{
		return GuidePanel.GetInstance().transform.Find(path).gameObject;
	}

	[Fact]
	public void FirstUseOfAPropShowsItsTipAndClearsItsNoviceFlag()
	{
		Assert.True(DataManager.instance.dataAI.m_noviceData.GetToolsNovice(PropsState.DoubleStars));

		PropControler.GetInstance().OnBeginPropByType(PropsState.DoubleStars);

		Assert.True(Child("Lab_tips").activeSelf);
		Assert.Contains("星星加倍", Child("Lab_tips").GetComponent<UILabel>().text);
		Assert.True(Child("Btn_continue").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(DataManager.instance.dataAI.m_noviceData.GetToolsNovice(PropsState.DoubleStars));
	}

	[Fact]
	public void BossTipWaitsForTheGuidedSwipeThenTheDogClickEndsTheGuide()
	{
		BossNoviceControl novice = new BossNoviceControl();
		novice.SetBossKind(EnBossKind.BossAnJieBack);
		Assert.True(novice.GetIsNovice());

		novice.OnPlayBossNovice();
		Assert.True(Child("Spr_right").activeSelf);
		Assert.Equal(EnGuideDirection.GuideRight, Game.GetInstance().guideDirection);
		Assert.Equal(0f, Time.timeScale);

		// A swipe the other way does not end the tip.
		Input.EnqueueKeyDown(KeyCode.A);
		EngineLoop.Step();
		Assert.True(Child("Spr_right").activeSelf);
		Assert.Equal(0f, Time.timeScale);

		Input.EnqueueKeyDown(KeyCode.D);
		EngineLoop.Step();
		Assert.False(Child("Spr_right").activeSelf);
		Assert.Equal(EnGuideDirection.None, Game.GetInstance().guideDirection);
		Assert.Equal(1f, Time.timeScale);

		novice.OnPlayBossNovice();
		Assert.Equal(EnGuideDirection.GuideClikeDog, Game.GetInstance().guideDirection);
		// The player kicks the little dog.
		novice.OnClickBackBossDogNvioce();

		Assert.False(Child("Lab_tips").activeSelf);
		Assert.False(novice.GetIsNovice());
		Assert.False(DataManager.instance.dataAI.m_noviceData.GetBossNovice(EnBossKind.BossAnJieBack));
	}
}
