using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameProcess;

// The shop (ShopMarkPanel) and the gift packs, reached from the hub's money bar and gift button; money prices go
// through SdkMgr and the billing stand-in, which answers unpaid unless the test itself says paid.
public class ShopTests : IDisposable
{
	const string Stars = "ShopMarkPanel/ShopPanel_Star/StarList/ShopItemLine2/ShopItemSprite";
	const string Diamonds = "ShopMarkPanel/ShopPanel_Diamond/DiamondList/ShopItemLine2/ShopItemSprite";
	const string Items = "ShopMarkPanel/ShopPanel_Item/ItemList/ShopItemLine2/ShopItemSprite";
	const string HubMoney = "CharacterListPanel/MoneyPanel/";

	readonly string m_dir = NewSaveFolder();

	public void Dispose()
	{
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	// A tap that opens the shop or one of its tabs, then frames until the tab's rows are built.
	static void Open(string button, string rows)
	{
		Click(button);
		RunUntil(() => Shown(rows + "1"), 10);
	}

	[Fact]
	public void StarsAndItemsAreBoughtWithDiamondsAndSaved()
	{
		ToHub(m_dir);
		Data.diamond = 20;
		Open(HubMoney + "Sprite/ShopButton", Items);
		Assert.Equal("三个爱心包", Text(Items + "3/ShopItem/ItemLabel"));
		Assert.Equal("×3", Text(Items + "3/ShopItem/BuyButton/BuyLabel"));

		Open("ShopMarkPanel/ButtonBar/StarButton", Stars);
		Assert.False(Shown("ShopMarkPanel/ShopPanel_Item"));
		Assert.Equal("一箱星星", Text(Stars + "2/ShopItem/ItemLabel"));
		Assert.Equal("×10", Text(Stars + "2/ShopItem/BuyButton/BuyLabel"));
		Assert.Equal("6元", Text(Stars + "3/ShopItem/BuyButton/BuyLabel"));
		Click(Stars + "2/ShopItem/BuyButton");
		Assert.Equal("5,000", Text(HubMoney + "TopLeftSprite1/MoneyStar"));
		Assert.Equal("10", Text(HubMoney + "TopLeftSprite2/MoneyDiamond"));

		// The three-heart bag: 3 diamonds, 5 hearts, counted for the main task.
		Open("ShopMarkPanel/ButtonBar/ItemButton", Items);
		Click(Items + "3/ShopItem/BuyButton");
		Assert.Equal("7", Text(HubMoney + "TopLeftSprite2/MoneyDiamond"));
		Assert.Empty(AndroidJavaObject.Calls.Where(c => c.Method == "MobilePay"));

		ToHub(m_dir);
		Assert.Equal(5000, Data.star);
		Assert.Equal(7, Data.diamond);
		Assert.Equal(11, Data.m_heartData.GetHeartCount());
		Assert.Equal(1, Data.m_mainTaskData.buyStarNum);
		Assert.Equal(1, Data.m_mainTaskData.buyThreeLoveBug);
	}

	[Fact]
	public void StarsWithTooFewDiamondsAreRefused()
	{
		ToHub(m_dir);
		Data.diamond = 9;
		Open(HubMoney + "TopLeftSprite1/Button1", Stars);
		Click(Stars + "2/ShopItem/BuyButton");

		Assert.Equal(9, Data.diamond);
		Assert.Equal(0, Data.star);
		Assert.Equal(0, Data.m_mainTaskData.buyStarNum);
		Assert.Equal(EnPackageViewType.ResourcePackage, PackageControl.GetInstance().m_enShowType);
		ToHub(m_dir);
		Assert.Equal(0, Data.star);
	}

	[Fact]
	public void DiamondsForMoneyAreGrantedAndSavedOnlyWhenTheBillingAnswersPaid()
	{
		ToHub(m_dir);
		Open(HubMoney + "TopLeftSprite2/Button2", Diamonds);
		Assert.True(Shown("ShopMarkPanel/Lab_tips"));
		Assert.Equal("一小盒钻石", Text(Diamonds + "2/ShopItem/ItemLabel"));
		Assert.Equal("6元", Text(Diamonds + "2/ShopItem/BuyButton/BuyLabel"));

		// Unpaid: the Java side answers PayFailed; nothing is granted or saved, and time runs again.
		Time.timeScale = 0f;
		Click(Diamonds + "2/ShopItem/BuyButton");
		AndroidJavaObject.JavaCall pay = AndroidJavaObject.Calls.Single(c => c.Method == "MobilePay");
		Assert.Equal(new object[] { "<MOBILE_PAYCODE_05>", 600 }, pay.Args);
		Assert.Equal("0", Text(HubMoney + "TopLeftSprite2/MoneyDiamond"));
		Assert.Equal("0", Text(HubMoney + "TopLeftSprite1/MoneyStar"));
		Assert.Equal(1f, Time.timeScale);

		ToHub(m_dir);
		Assert.Equal(0, Data.diamond);
		Assert.Equal(0, Data.m_mainTaskData.buyDiamondNum);

		// The test's own call makes the billing answer paid: one pack (num diamonds, GiftStarNum stars) arrives and is saved.
		Schemas.MallConfigMallAttrDiamond pack = MallManager.instance.mallDiamondList[1];
		Open(HubMoney + "TopLeftSprite2/Button2", Diamonds);
		AndroidJavaObject.AnswerPaid = true;
		Click(Diamonds + "2/ShopItem/BuyButton");
		Assert.Equal(pack.num, Data.diamond);
		Assert.Equal(pack.GiftStarNum, Data.star);
		Assert.Equal(1, Data.m_mainTaskData.buyDiamondNum);

		ToHub(m_dir);
		Assert.Equal(pack.num, Data.diamond);
	}

	// A player past the UI guide (written into the save), on the plain Mobile channel that the Android bridge answers
	// with no setting: the pay tips and the pack buy buttons open (1, 31-34), not the ids that hide the packs (21-24).
	void ToHubPastTheGuide()
	{
		ToHub(m_dir);
		Data.m_uiGuideData.m_bIsGuide = false;
		DataManager.instance.SaveData();
		ToHub(m_dir);
	}

	[Fact]
	public void ResourcePackFromTheHubGiftButtonIsPaidThroughBilling()
	{
		ToHubPastTheGuide();
		int[] before = { Data.star, Data.diamond, Data.m_heartData.GetHeartCount() };
		int[] tools = (int[])Data.toolAutoList.Clone();
		Click("CharacterListPanel/Panel1/GiftButton/GiftButton");
		Assert.True(Shown("PackagePanel"));

		// Unpaid: the pack stays on offer and nothing changes.
		Click("PackagePanel/Btn_bg");
		Assert.Equal(new object[] { "<MOBILE_PAYCODE_02>", 2900 }, AndroidJavaObject.Calls.Single(c => c.Method == "MobilePay").Args);
		Assert.True(Shown("PackagePanel"));
		Assert.Equal(before, new[] { Data.star, Data.diamond, Data.m_heartData.GetHeartCount() });
		Assert.Equal(tools, Data.toolAutoList);
		Assert.False(Data.m_bIsInfiniteResource);

		AndroidJavaObject.AnswerPaid = true;
		Click("PackagePanel/Btn_bg");
		Assert.False(Shown("PackagePanel"));
		Assert.True(Shown(HubMoney + "TopLeftSprite1/MoneyWuXian"));
		Assert.False(Shown("CharacterListPanel/Panel1/GiftButton"));

		ToHub(m_dir);
		Assert.True(Data.m_bIsInfiniteResource);
		Assert.False(Data.m_packageData.GetPackageViewStage(EnPackageViewType.ResourcePackage));
	}

	[Fact]
	public void NoPackOpensDuringTheGuide()
	{
		ToHub(m_dir);
		Assert.True(Data.m_uiGuideData.GetIsGuide());
		Click("CharacterListPanel/Panel1/NoviceButton/GiftButton");
		Assert.False(Shown("PackagePanel"));
		Assert.NotEqual(EnPackageViewType.NaerPackage, PackageControl.GetInstance().m_enShowType);
	}

	// The one-time offer (row 1 of the star and of the diamond tab) is bought once: its buy button goes, it leaves the
	// tab opened again, and the later rows still pay with their own codes. The next launch shows its row unbuyable.
	[Fact]
	public void OneTimeOffersAreBoughtOnceAndTheOtherRowsKeepTheirCodes()
	{
		ToHub(m_dir);
		AndroidJavaObject.AnswerPaid = true;
		foreach (var (tab, list, code, fen) in new[] { ("TopLeftSprite1/Button1", "Star/StarList", "<MOBILE_PAYCODE_07>", 600),
			("TopLeftSprite2/Button2", "Diamond/DiamondList", "<MOBILE_PAYCODE_06>", 1000) })
		{
			string rows = "ShopMarkPanel/ShopPanel_" + list + "/ShopItemLine";
			Open(HubMoney + tab, rows + "2/ShopItemSprite");
			Click(rows + "2/ShopItemSprite1/ShopItem/BuyButton");
			Assert.False(Shown(rows + "2/ShopItemSprite1/ShopItem/BuyButton"));
			Click("ShopMarkPanel/CloseButton");
			Open(HubMoney + tab, rows + "1/ShopItemSprite");
			Click(rows + "1/ShopItemSprite2/ShopItem/BuyButton");
			Assert.Equal(new object[] { code, fen }, AndroidJavaObject.Calls.Last(c => c.Method == "MobilePay").Args);
		}
		Assert.Equal(new object[] { "<MOBILE_PAYCODE_12>", 10 }, AndroidJavaObject.Calls.First(c => c.Method == "MobilePay").Args);
		Assert.True(Data.m_bIsBoughtStars && Data.m_bIsBoughtDiamonds);
		Assert.Equal(20000 + 60000 + 1000 + 12000, Data.star);
		Assert.Equal(10 + 120, Data.diamond);

		ToHub(m_dir);
		Assert.Equal(20000 + 60000 + 1000 + 12000, Data.star);
		Open(HubMoney + "TopLeftSprite1/Button1", Stars);
		Assert.Equal("一袋星星", Text(Stars + "1/ShopItem/ItemLabel"));
		Assert.False(Shown(Stars + "1/ShopItem/BuyButton"));
	}

	[Fact]
	public void PayKeyMobileLacksIsAnsweredFailedEvenWhenPaid()
	{
		ToHub(m_dir);
		// Nothing opens FirstPayPanel: it is built as an old caller would, and its pay button's handler run. Its key
		// firstpay_0_0_10 is not in MobilePay's table, so the carrier gets an empty pay code and answers failed.
		FirstPayPanel panel = new GameObject("FirstPayPanel").AddComponent<FirstPayPanel>();
		EngineLoop.Step();
		AndroidJavaObject.AnswerPaid = true;
		panel.Pay();
		Assert.Equal(new object[] { "", 1000 }, AndroidJavaObject.Calls.Single(c => c.Method == "MobilePay").Args);
		Assert.False(Data.isFirstPay);
		Assert.Equal(0, Data.diamond);
	}
}
