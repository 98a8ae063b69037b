using System;
using System.IO;
using UnityEngine;
using Xunit;

// The save through the JSON stand-ins: DataManager.SaveData writes dataAI with SimpleJson, and
// GameDataManager.Load reads it back with MiniJSON into DataAI.initData.
public class PluginsTests : IDisposable
{
	readonly string m_dir = GameProcess.NewSaveFolder();

	public void Dispose()
	{
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	[Fact]
	public void SavedProfileIsReadBackWholeAfterARestart()
	{
		DataAI data = GameProcess.Relaunch(m_dir);
		data.star = 1234;
		data.name = "玩家_7";
		data.isFirstPay = true;
		data.LerpNum = 42;
		data.ItemGetNum[2] = 5;
		data.unLock = new bool[] { true, false, true };
		data.characterList.Clear();
		data.characterList.Add(new CharacterXmlConfigData { id = 0, level = 2, isLock = true });
		data.m_missionData.SetStarsInfo(3, 2);
		data.m_missionData.SetIsFristReward(3, false);
		data.m_noviceData.SetToolsNovice(PropsState.Resist, false);
		data.m_heartData.m_nHeartCount = 6;
		double lastTicks = data.m_heartData.m_dbLastTicks;
		data.dayQuestTime = DateTime.Now.Date;
		data.m_dayQuestData.cityDist = 321;
		data.m_dayQuestData.shieldDistNum = 2.5f;
		data.m_bIsInfiniteRevive = true;
		DataManager.instance.SaveData();

		// A restart: new singletons read the save file again.
		DataAI loaded = GameProcess.Relaunch(m_dir);

		Assert.NotSame(data, loaded);
		Assert.True(GameDataManager.getInstance().IsJson);
		Assert.Equal(1, loaded.data_version);
		Assert.Equal(1234, loaded.star);
		Assert.Equal("玩家_7", loaded.name);
		Assert.True(loaded.isFirstPay);
		Assert.Equal(42, loaded.LerpNum);
		Assert.Equal(new int[] { 0, 0, 5, 0, 0, 0 }, loaded.ItemGetNum);
		Assert.Equal(new bool[] { true, false, true }, loaded.unLock);
		CharacterXmlConfigData character = Assert.Single(loaded.characterList);
		Assert.Equal(2, character.level);
		Assert.True(character.isLock);
		Assert.Equal(2, loaded.m_missionData.GetStarsInfo(3));
		Assert.False(loaded.m_missionData.GetIsFristReward(3));
		Assert.False(loaded.m_noviceData.GetToolsNovice(PropsState.Resist));
		Assert.True(loaded.m_noviceData.GetToolsNovice(PropsState.Fly));
		Assert.Equal(lastTicks, loaded.m_heartData.m_dbLastTicks);
		// Same-day quest counters are kept, and the load ran through to its last key.
		Assert.Equal(DateTime.Now.Date, loaded.dayQuestTime);
		Assert.Equal(321, loaded.m_dayQuestData.cityDist);
		Assert.Equal(2.5f, loaded.m_dayQuestData.shieldDistNum);
		Assert.True(loaded.m_bIsInfiniteRevive);
	}
}
