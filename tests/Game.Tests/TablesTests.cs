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
		new GameObject("SdkMgr").AddComponent<SdkMgr>();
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

	// TaskPanel shows six daily quests, one per quest type; main tasks are found by their index.
	[Fact]
	public void DayQuestsDrawSixQuestsAndMainTasksAreFoundByIndex()
	{
		List<DayQuestXmlConfigData> quests = DayQuestManager.GetInstance().dayQuestList;
		Assert.Equal(6, quests.Count);
		Assert.All(quests, q => Assert.Equal(q.type_id, q.xmlConfigData.require.quest_type));
		Assert.Equal(6, quests.Select(q => q.type_id).Distinct().Count());

		Schemas.DayQuestConfigDayQusetAttrMain_task[] tasks = DayQuestConfig.GetAll();
		for (int i = 0; i < tasks.Length; i++)
			Assert.Same(tasks[i], DayQuestConfig.FindById(i));
	}

	// The login award cycle is seven days, and each day gives something the panel can show.
	[Fact]
	public void LoginAwardCycleIsSevenDays()
	{
		Assert.Equal(7, LoginAwardManager.GetInstance().loginAwardList.Count);
		Assert.All(LoginAwardConfig.GetAll(), a => Assert.True(a.award.star + a.award.diamond + a.award.NE > 0));
	}

	// NE past the last FixedNe threshold raises the score multiplier level (NE_DB) to its cap; a
	// character's add_DB starts the run with that TempNe tier's Naer points.
	[Fact]
	public void NaerTablesGiveTheMultiplierLevelAndTheStartingPoints()
	{
		Schemas.FixedNeConfigFixedNeAttr[] tiers = FixedNeManager.instance.attrList;
		DataManager.instance.dataAI.NE = tiers[tiers.Length - 2].total;
		SceneControl.Instance.UpdateNEDB();
		Assert.NotEqual(DataManager.instance.dataAI.NE_DB_max, DataManager.instance.dataAI.NE_DB);
		DataManager.instance.dataAI.NE = tiers[tiers.Length - 1].total;
		SceneControl.Instance.UpdateNEDB();
		Assert.Equal(DataManager.instance.dataAI.NE_DB_max, DataManager.instance.dataAI.NE_DB);

		CharacterManager.instance.upLevel(6, 0);
		CharacterManager.instance.nowID = 6;
		Game.GetInstance().InitPlayerAbility();
		int tier = CharacterManager.instance.CharacterData.characterConfigData_Ability.add_DB;
		Assert.True(tier > 0);
		Assert.Equal(TempNeManager.instance.attrList[tier].total, Game.GetInstance().TempAddNae);
	}

	// Item ids are the indices ItemMannger names; the six run props last a while.
	[Fact]
	public void ItemTableIsIndexedByItemId()
	{
		Schemas.ItemConfigItem[] items = ItemMannger.instance.itemList;
		for (int i = 0; i < items.Length; i++)
			Assert.Equal(i, items[i].id);
		Assert.Equal(ItemMannger.instance.threeLoveBag_constId, items[ItemMannger.instance.threeLoveBag_constId].id);
		Assert.All(items.Take(6), item => Assert.True(item.last_time > 0));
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

	// The mission explain panel sums every pass tier's first-clear rewards for a stage not yet
	// cleared, and its target is the third tier's pass mark.
	[Fact]
	public void MissionPreviewSumsFirstClearRewardsOfEveryTier()
	{
		for (int i = 0; i <= MissionSceneController.MAX_MISSION_INDEX; i++)
			Assert.False(string.IsNullOrEmpty(MissionSceneController.GetRoleResName(i)));

		MissionExplainInfo info = MissionSceneController.GetMaxRewardInfo(0);

		Assert.Equal(1300, info.m_dicRewardInfo[EnRewardType.Stars]);
		Assert.Equal(2, info.m_dicRewardInfo[EnRewardType.Diamonds]);
		Assert.Equal(1, info.m_dicRewardInfo[EnRewardType.OpenNextMission]);
	}

	// The legacy shop builds AllItemCount rows of each tab, reading props entry i for row i.
	[Fact]
	public void LegacyShopHasAPropsEntryForEveryRow()
	{
		ShopConfig.loadFromLocal();
		Schemas.ShopConfigProps first = ShopConfig.findAttrById(0);
		for (int i = 0; i < first.Staritem.AllItemCount; i++)
			Assert.NotNull(ShopConfig.findAttrById(i).Staritem);
		for (int i = 0; i < first.Item.AllItemCount; i++)
			Assert.NotNull(ShopConfig.findAttrById(i).Item);
	}
}
