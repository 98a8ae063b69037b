using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The config tables (Assets/StreamingAssets/dat) read through the game's own loaders, one rule the
/// game builds on each table family. The pay type on this machine is Mobile, so the Mobile files load.
/// </summary>
public class TablesTests : IDisposable
{
	readonly string persistentDir = GameProcess.NewSaveFolder();

	public TablesTests()
	{
		GameProcess.Restart(persistentDir);
		// SceneControl.Awake loads SceneConfig; the first step of SceneControl.OnStart loads the save
		// (none here) and the Character, Pet, Achieve, DayQuest and LoginAward tables.
		new GameObject(SdkMgr.ObjectName).AddComponent<SdkMgr>();
		new GameObject("SceneControl").AddComponent<SceneControl>();
		new GameObject("DataEyeSDK").AddComponent<DataEyeSDK>();
		GameDataManager.getInstance().Load();
	}

	public void Dispose()
	{
		AndroidJavaObject.OpenIds = null;
		try { Directory.Delete(persistentDir, true); } catch (IOException) { }
	}

	// A first launch unlocks the scenes SceneConfig marks unlocked, and the run builds its track from
	// the chosen scene's views: every section type has a view, every straight has an obstacle per speed level.
	[Fact]
	public void FirstLaunchSelectsAnUnlockedSceneWhoseTrackHasEverySectionType()
	{
		DataAI dataAI = DataManager.instance.dataAI;
		Assert.Equal(ConfigGenetic.GetInstance().GetSceneLength(), dataAI.unLock.Length);
		Assert.True(dataAI.unLock[dataAI.SceneID]);

		SceneControl.Instance.SetSceneName(dataAI.SceneID);
		string scene = SceneControl.Instance.CurSceneName;
		Assert.Equal("Out", scene);
		foreach (SectionType type in Enum.GetValues(typeof(SectionType)))
			Assert.NotEmpty(ConfigGenetic.GetInstance().GetViewNames(scene, (int)type));
		foreach (string straight in ConfigGenetic.GetInstance().GetViewNames(scene, (int)SectionType.Straight))
			foreach (SpeedLevel level in Enum.GetValues(typeof(SpeedLevel)))
				Assert.NotEmpty(ConfigGenetic.GetInstance().GetObstacleNames(scene, (int)SectionType.Straight, straight, (int)level));
	}

	// Levelling up asks the table for the row of the next level: from the locked level -1 up to the
	// highest level the level button offers (ability.Length - 2), CharacterConfig finds that row.
	[Fact]
	public void EveryCharacterLevelTheHubCanReachHasItsAbilityRow()
	{
		List<CharacterXmlConfigData> characters = CharacterManager.instance.characterList;
		Assert.Equal(9, characters.Count);
		Assert.True(characters[0].isLock);
		Assert.Equal(0, characters[0].level);
		Assert.False(characters[8].isLock);

		for (int id = 0; id < characters.Count; id++)
		{
			int maxLevel = characters[id].characterConfigData.ability.Length - 2;
			for (int level = -1; level <= maxLevel; level++)
				Assert.Equal(level, CharacterConfig.findAttrByAbility(id, level).level);
		}
	}

	// The pet taken along by default (dataAI.pet_id) is owned from the start; a pet that must be
	// bought still has the row PetPanel reads its next level from.
	[Fact]
	public void DefaultPetIsOwnedAndLockedPetsHaveTheirBuyRow()
	{
		PetXmlConfigData taken = PetManager.instance.petList[PetManager.instance.nowID];
		Assert.True(taken.isLock);
		Assert.Equal(0, taken.petConfigData_Ability.level);

		PetXmlConfigData anjila = PetManager.instance.petList[5];
		Assert.False(anjila.isLock);
		Assert.Equal(-1, anjila.petConfigData_Ability.level);
		Assert.Equal(3, anjila.petConfigData.lockAttr.lock_type);
	}

	// AchieveManager pairs achieveList[i] with AchieveAttr[i]: unlocking character 1 finishes the
	// achievement whose requirement names that character, and only that one.
	[Fact]
	public void UnlockingACharacterFinishesItsAchievement()
	{
		int index = Array.FindIndex(AchieveConfig.getAll(), a => a.require.achieve_type == 8 && a.require.character_id == 1);
		Assert.True(index >= 0);
		CharacterManager.instance.upLevel(1, 0);

		AchieveManager.instance.JudgeUIAchieveComplete();

		Assert.Equal(index, AchieveManager.instance.achieveList[index].achieveConfigData.id);
		Assert.Equal(1, AchieveManager.instance.achieveList[index].state);
		Assert.Equal(1, AchieveManager.instance.achieveList.Count(a => a.state == 1));
	}

	// TaskPanel shows six daily quests, one per quest type.
	[Fact]
	public void DayQuestsDrawSixQuestsOfDifferentTypes()
	{
		List<DayQuestXmlConfigData> quests = DayQuestManager.GetInstance().dayQuestList;
		Assert.Equal(6, quests.Count);
		Assert.All(quests, q => Assert.Equal(q.type_id, q.xmlConfigData.require.quest_type));
		Assert.Equal(6, quests.Select(q => q.type_id).Distinct().Count());
	}

	// Ten draws: the tenth always comes from the precious library.
	[Fact]
	public void TenthLuckDrawComesFromThePreciousLibrary()
	{
		LuckConfig config = LoadLuckConfig();
		List<LuckConfigLuckLibraryLuckItem> items = LuckDrawControl.GetInstance().GetTenLuckItem();

		Assert.Equal(10, items.Count);
		Assert.All(items, Assert.NotNull);
		int[] precious = config.LuckLibrary[(int)EnLuckLibraryType.Precious].LuckItem.Select(i => i.ItemType).ToArray();
		int[] normal = config.LuckLibrary[(int)EnLuckLibraryType.Normal].LuckItem.Select(i => i.ItemType).ToArray();
		Assert.Contains(items[9].ItemType, precious);
		Assert.DoesNotContain(items[9].ItemType, normal);
	}

	static LuckConfig LoadLuckConfig()
	{
		System.Xml.XmlDocument doc = Config.getLocalXmlDoc("/dat/LuckConfig.xml");
		MemoryStream stream = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		return (LuckConfig)new System.Xml.Serialization.XmlSerializer(typeof(LuckConfig)).Deserialize(stream);
	}

	// A package view reads the reward list and price of its own EnPackageViewType row.
	[Fact]
	public void PackageViewReadsTheRewardListOfItsType()
	{
		DataManager.instance.dataAI.m_packageData.SetPackageViewStage(EnPackageViewType.ChildPackage, true);
		// A channel that lists 23 (the child pack's popup off), so no PackagePanel opens here without the hub's screens.
		AndroidJavaObject.OpenIds = "23";

		PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ChildPackage, true);

		Assert.Equal(EnPackageViewType.ChildPackage, PackageControl.GetInstance().m_enShowType);
		Dictionary<EnPackageItemType, int> items = PackageControl.GetInstance().GetItemList();
		Assert.Equal(new[] { EnPackageItemType.ChildAll }, items.Keys.ToArray());
		Assert.Equal(20, PackageControl.GetInstance().GetPackageMoney());
	}
}
