using System;
using System.IO;
using UnityEngine;
using Xunit;

// Rules of the mended callers and callees: the shop's one-time offer leaving MallManager's list once bought.
public class MendsTests : IDisposable
{
	readonly string m_dir = GameProcess.NewSaveFolder();

	public MendsTests()
	{
		GameProcess.Restart(m_dir);
		ConfigGenetic.GetInstance().LoadConfig();
	}

	public void Dispose()
	{
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	[Fact]
	public void OneTimeDiamondOfferLeavesTheShopListOnceBought()
	{
		new GameObject("SdkMgr").AddComponent<SdkMgr>();
		new GameObject("Sound").AddComponent<Sound>();
		new GameObject("DataEyeSDK").AddComponent<DataEyeSDK>();
		GameObject hub = new GameObject("CharacterListPanel");
		hub.SetActive(false);
		CharacterListPanel.instance = hub.AddComponent<CharacterListPanel>();
		GameDataManager.getInstance().Load();
		// Pack 0 is the one-time offer (0.1 yuan, pay code key "diamond_0_0_0.1").
		GameObject row = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Panel/ShopDiamondSprite"));
		row.AddComponent<ShopDiamondSprite>().itemID = 0;
		EngineLoop.Step();
		Schemas.MallConfigMallAttrDiamond offer = MallManager.instance.mallDiamondList[0];
		int count = MallManager.instance.mallDiamondList.Length;
		Assert.True(offer.price > 0 && offer.price < 1);
		GameObject buyBtn = row.transform.Find("ShopItem/BuyButton").gameObject;

		AndroidJavaObject.AnswerPaid = true;
		buyBtn.SendMessage("OnClick");
		EngineLoop.Step();

		Assert.True(DataManager.instance.dataAI.m_bIsBoughtDiamonds);
		Assert.False(buyBtn.activeSelf);
		Assert.Equal(count - 1, MallManager.instance.mallDiamondList.Length);
		Assert.DoesNotContain(offer, MallManager.instance.mallDiamondList);
	}
}
