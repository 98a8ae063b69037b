using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static GameProcess;

// The screens that spend and earn, each reached from the hub's own buttons: characters, pets, maps, the luck draw, the rank list.
public class MetaTests : IDisposable
{
	readonly string m_dir = NewSaveFolder();

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("RANK_SERVER_URL", null);
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	const string CName = "CharacterListPanel/Panel1/CharacterSprite/CharacterMsg/Sprite/CName";

	[Fact]
	public void CharacterIsUnlockedThroughTheTipsAndLevelledUpWithStars()
	{
		// A player with a mission star, so the hub's classic-mode button is open.
		ToHub(m_dir);
		Data.m_missionData.SetStarsInfo(0, 1);
		DataManager.instance.SaveData();
		ToHub(m_dir);
		Assert.Equal("哪鹅去去", Text(CName));

		Click("CharacterListPanel/Panel1/BtnRight");
		RunUntil(() => Text(CName) == "哪鹅飞行员", 10);
		Assert.Equal("10,000", Text("CharacterListPanel/Panel1/LevelButton/LevelLabel"));
		Assert.Equal("icoStar", GameObject.Find("MsgIco").GetComponent<UISprite>().spriteName);

		// A locked character can't start a run: the unlock tips open, and too few stars are refused.
		Click("CharacterListPanel/Panel1/NextButton");
		Assert.True(UIManager.getInstance().isPanelActive("UnLockTipsPanel"));
		Data.star = 9999;
		Click("UnLockTipsPanel/Btn_unlock");
		Assert.Equal(-1, CharacterManager.instance.characterList[1].level);
		Assert.Equal(9999, Data.star);
		Assert.Equal(EnPackageViewType.ResourcePackage, PackageControl.GetInstance().m_enShowType);

		Data.star = 13000;
		Click("CharacterListPanel/Panel1/NextButton");
		Click("UnLockTipsPanel/Btn_unlock");
		Assert.True(CharacterManager.instance.characterList[1].isLock);
		Assert.Equal(1, CharacterManager.instance.nowID);
		Assert.Equal("3,000", Text("CharacterListPanel/MoneyPanel/TopLeftSprite1/MoneyStar"));
		Assert.Equal("0", Text("CharacterListPanel/Panel1/Spr_roldLv/Lab_lv"));

		// Owned: the level button opens LevelUpPanel, whose button pays the next level.
		Click("CharacterListPanel/Panel1/LevelButton");
		Assert.Equal("Lv.1", Text("LevelUpPanel/bg/LevelStar_after/Lab_lv"));
		Assert.Equal("2000", Text("LevelUpPanel/bg/label_spr/cost_lab"));
		Click("LevelUpPanel/bg/Btn_levelUp");
		RunUntil(() => Text("LevelUpPanel/bg/LevelStar_before/Lab_lv") == "Lv.1", 10);
		Assert.Equal(1000, Data.star);

		Relaunch(m_dir);
		Assert.Equal(1, Data.characterList[1].level);
		Assert.Equal(1, Data.character_id);
		Assert.Equal(1000, Data.star);
	}

	[Fact]
	public void PetIsBoughtTakenAlongAndLevelledUp()
	{
		ToHub(m_dir);
		Click("CharacterListPanel/Panel1/PetButton");
		RunUntil(() => Shown("PetPanel/CenterWindow/PetName") && Text("PetPanel/CenterWindow/PetName") == "石头", 10);

		Click("PetPanel/CenterWindow/Button_R");
		RunUntil(() => Text("PetPanel/CenterWindow/PetName") == "嗨米", 10);
		Assert.Equal("20000", Text("PetPanel/CenterWindow/UnLockButton/UnLockLabel"));
		Assert.False(Shown("PetPanel/CenterWindow/BringSpr_btn"));

		// Too few stars: refused, the pet stays locked.
		Data.star = 19999;
		Click("PetPanel/CenterWindow/UnLockButton");
		Assert.False(PetManager.instance.petList[2].isLock);
		Assert.Equal(19999, Data.star);

		Data.star = 25000;
		Click("PetPanel/CenterWindow/UnLockButton");
		Assert.True(PetManager.instance.petList[2].isLock);
		Assert.Equal(0, PetManager.instance.petList[2].level);
		Assert.Equal("1500", Text("PetPanel/CenterWindow/UnLockButton/UnLockLabel"));

		Click("PetPanel/CenterWindow/BringSpr_btn");
		Assert.True(Shown("PetPanel/CenterWindow/BringSpr_btn/IsBring_spr"));
		Assert.Equal(2, PetManager.instance.nowID);

		Click("PetPanel/CenterWindow/UnLockButton");
		Assert.Equal("Lv.1", Text("LevelUpPanel/bg/LevelStar_after/Lab_lv"));
		Click("LevelUpPanel/bg/Btn_levelUp");
		Assert.Equal(1, PetManager.instance.petList[2].level);
		Assert.Equal(25000 - 20000 - 1500, Data.star);

		Relaunch(m_dir);
		Assert.Equal(1, Data.petList[2].level);
		Assert.Equal(2, Data.pet_id);
		Assert.Equal(3500, Data.star);
	}

	[Fact]
	public void MapIsUnlockedWithDiamondsAndChosenForTheNextRun()
	{
		ToHub(m_dir);
		Click("CharacterListPanel/Panel1/MapButton");
		RunUntil(() => Shown("MapGrid/MapBar2"), 10);
		string forest = "MapGrid/MapBar1/MapSprite/";
		Assert.True(Shown("MapGrid/MapBar0/MapSprite/GotIt"));
		Assert.Equal("×30", Text(forest + "BarBtn_UnLock/BarNum"));
		Assert.Equal(ConfigGenetic.GetInstance().GetScene(1).Description, GameObject.Find(forest + "ExplainSprite").transform.Find("ExplainFrame/ExplainLabel").GetComponent<UILabel>().text);

		// Too few diamonds: refused, the map stays locked.
		Data.diamond = 29;
		Click(forest + "BarBtn_UnLock");
		Assert.False(Data.unLock[1]);
		Assert.Equal(29, Data.diamond);

		Data.diamond = 40;
		Click(forest + "BarBtn_UnLock");
		Assert.True(Data.unLock[1]);
		Assert.False(Shown(forest + "LockSprite"));
		Assert.Equal("×1", Text(forest + "BarBtn_Start/BarNum"));

		Click(forest + "BarBtn_Start");
		Assert.True(Shown(forest + "GotIt"));
		Assert.True(Shown("MapGrid/MapBar0/MapSprite/BarBtn_Start"));
		Assert.Equal("Forest", SceneControl.Instance.CurSceneName);

		Relaunch(m_dir);
		Assert.True(Data.unLock[1]);
		Assert.Equal(1, Data.SceneID);
		Assert.Equal(9, Data.diamond);
	}

	// The prizes a draw shows, as "name X count" labels.
	static Dictionary<string, int> Prizes(int count)
	{
		var prizes = new Dictionary<string, int>();
		for (int i = 0; i < count; i++)
		{
			string[] exp = Text("LuckDrawPanel/Spr_con/Spr_Item_" + i + "/Lab_exp").Split('X');
			prizes[exp[0]] = (prizes.ContainsKey(exp[0]) ? prizes[exp[0]] : 0) + int.Parse(exp[1]);
		}
		return prizes;
	}

	static int Prize(Dictionary<string, int> prizes, string name) { return prizes.ContainsKey(name) ? prizes[name] : 0; }

	[Fact]
	public void LuckDrawTakesItsStarsAndAddsThePrizesItShows()
	{
		ToHub(m_dir);
		Click("CharacterListPanel/MoneyPanel/Sprite/BoxButton");
		Assert.Equal("所需星星2000", Text("LuckDrawPanel/Btn_open/Lab_money"));

		// Too few stars: refused, nothing drawn, the single draw still waits.
		Data.star = 1999;
		Click("LuckDrawPanel/Btn_open");
		Assert.Equal(1999, Data.star);
		Assert.False(Shown("LuckDrawPanel/Spr_con/Spr_Item_0"));
		Assert.True(Data.m_bOpenOnceBox);

		Data.star = 2000;
		Click("LuckDrawPanel/Btn_open");
		RunUntil(() => Text("LuckDrawPanel/Btn_open/Lab_money") == "所需星星20000", 200);
		Dictionary<string, int> one = Prizes(1);
		Assert.Equal(Prize(one, "星星"), Data.star);
		Assert.False(Data.m_bOpenOnceBox);

		Data.star = 20000;
		int diamonds = Data.diamond, cards = Data.m_nCartCount;
		Click("LuckDrawPanel/Btn_open");
		RunUntil(() => Shown("LuckDrawPanel/Spr_con/Spr_Item_9") && GameObject.Find("LuckDrawPanel/Btn_open").GetComponent<UIButton>().enabled, 200);
		Dictionary<string, int> ten = Prizes(10);
		Assert.Equal(Prize(ten, "星星"), Data.star);
		Assert.Equal(diamonds + Prize(ten, "钻石"), Data.diamond);
		Assert.Equal(cards + Prize(ten, "卡牌"), Data.m_nCartCount);

		Relaunch(m_dir);
		Assert.False(Data.m_bOpenOnceBox);
		Assert.Equal(Prize(ten, "星星"), Data.star);
		Assert.Equal(cards + Prize(ten, "卡牌"), Data.m_nCartCount);
	}

	// The rank list shows the server's boards, the player first on stars and second on score; a rename on either
	// board writes the player's own row in each list, leaves the other player's, and is saved.
	[Fact]
	public void RankListShowsTheServersListsAndSavesTheNewName()
	{
		using (var server = new global::RankServer.RankServer(FreePort()))
		using (var http = new System.Net.Http.HttpClient())
		{
			Environment.SetEnvironmentVariable("RANK_SERVER_URL", server.Url);
			http.GetStringAsync(server.Url + "/GetPlayerRank?uuid=other&uname=高手&score=5000&star=10").Wait();
			ToHub(m_dir);
			// The player's top score reaches the server as the end of a run sends it.
			Data.topScore = 1234;
			Data.star = 80;
			HttpData.GetInstance().GetHttpPlayerRank();
			WaitFor(() => Data.scoreRank != 999);
			Assert.Equal(2, Data.scoreRank);
			Assert.Equal(1, Data.starRank);

			Click("CharacterListPanel/MoneyPanel/Sprite/RankButton");
			// The rows are filled once the server's lists have come in.
			WaitFor(() => Shown("ScoreView/ScoreGrid/RankSprite1") && Shown("StarView/StarGrid/RankSprite1")
				&& Text("ScoreView/ScoreGrid/RankSprite0/RankItem/PlayerName") != "");
			Assert.Equal("高手", Text("ScoreView/ScoreGrid/RankSprite0/RankItem/PlayerName"));
			Assert.Equal("5000", Text("ScoreView/ScoreGrid/RankSprite0/RankItem/TopScore"));
			Assert.Equal("1234", Text("ScoreView/ScoreGrid/RankSprite1/RankItem/TopScore"));
			Assert.Equal("rank2", GameObject.Find("PlayerRankSprite/RankIco").GetComponent<UISprite>().spriteName);
			Assert.False(Shown("RankListPanel/ConnectState"));
			WaitFor(() => Data.uid == 2);

			// Renaming on each board: typed into the name field and submitted.
			UIInput input = GameObject.Find("PlayerRankSprite/PlayerName").GetComponent<UIInput>();
			foreach (var (board, name) in new[] { ("StarButton", "星星名"), ("ScoreButton", "新名字") })
			{
				Click("RankListPanel/SprListBg/" + board);
				input.value = name;
				input.Submit();
				Assert.Equal(name, Data.StarRankList[0].uname);
				Assert.Equal(name, Data.ScoreRankList[1].uname);
			}
			Assert.Equal("新名字", Text("ScoreView/ScoreGrid/RankSprite1/RankItem/PlayerName"));

			Relaunch(m_dir);
			Assert.Equal("新名字", Data.name);
			Assert.Equal(2, Data.ScoreRankList.Count);
			Assert.Equal("高手", Data.StarRankList[1].uname);
			Assert.Equal("高手", Data.ScoreRankList[0].uname);
		}
	}

	[Fact]
	public void RankListWithTheServerUnreachableShowsConnectOff()
	{
		Environment.SetEnvironmentVariable("RANK_SERVER_URL", "http://127.0.0.1:" + FreePort());
		ToHub(m_dir);
		Click("CharacterListPanel/MoneyPanel/Sprite/RankButton");
		WaitFor(() => Shown("RankListPanel/ConnectState/Windows/ConnectOff"));
		Assert.False(Shown("RankListPanel/ConnectState/Windows/InConnect"));
		Assert.Empty(Data.ScoreRankList);
	}

	// Level 6 moves a character to the next tier of level effect: on the hub's model the old effect is gone and
	// the new one is the only one left.
	[Fact]
	public void LevelSixSwapsTheModelsLevelEffect()
	{
		// The save holds the first character at level 5 and the 5 diamonds that level 6 costs.
		ToHub(m_dir);
		Data.characterList[0].level = 5;
		Data.diamond = 5;
		DataManager.instance.SaveData();
		ToHub(m_dir);
		Transform model = Obj("CharacterListPanel/CharacterViewSprite/CharacterView(Big)/UIGrid/player_goose_0").transform;
		Click("CharacterListPanel/Panel1/LevelButton");
		Click("LevelUpPanel/bg/Btn_levelUp");
		EngineLoop.Run(2);
		Assert.Equal(6, Data.characterList[0].level);
		var children = new List<string>();
		for (int i = 0; i < model.childCount; i++) children.Add(model.GetChild(i).gameObject.name);
		Assert.Equal(new[] { "playerRigid", "Effect_sj002" }, children);
	}
}
