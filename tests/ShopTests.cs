using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Purchaser keeps its store controller in a static field, so only the first Purchaser of the test
	// run initialises the store (and logs "OnInitialized: PASS"); later ones find it set. The tests
	// therefore never assert on that line: they assert that a purchase reaches the store (which it
	// does only when the store is initialised with that product) and on what the store answers.
	public class ShopTests
	{
		static cs_ItemManager Shop(params object[] prefs)
		{
			Front.Enter("Shop", prefs);
			return Front.Get<cs_ItemManager>("ItemManager");
		}

		static bool ScrollOn(GameObject area) { return area.GetComponent<BoxCollider>().enabled; }

		// J6: Start shows the gold, the prices, what is owned and locked; the goMy* buttons swap panels.
		[Fact]
		public void ShopShowsGoldPricesAndOwnership()
		{
			var shop = Shop("gold", 300, "item4", 1, "activityUnit2", 1, "activityHero1", 1, "upgrade1", 1);
			Assert.Equal("300", shop.InfoGoldAmount.text);
			Assert.Equal("5", shop.itemPriceText[0].text);
			Assert.Equal("300", shop.itemPriceText[19].text);
			Assert.False(shop.LockBoxArr[2].activeSelf || shop.goldBox[2].activeSelf);
			Assert.True(shop.activityText[2].activeSelf && shop.LockBoxArr[0].activeSelf && shop.goldBox[0].activeSelf);
			Assert.False(shop.heroLockBoxArr[1].activeSelf);
			Assert.True(shop.itemSoldTextArr[4].activeSelf && !shop.itemSupplyBoxArr[4].activeSelf);
			Assert.True(shop.itemSupplyBoxArr[5].activeSelf);
			Assert.True(shop.InfoUpgradeCompliteTextArr[1].activeSelf && !shop.InfoUpgradeGoldImageArr[1].activeSelf);
			Assert.True(shop.InfoUpgradeGoldImageArr[0].activeSelf);
			Assert.True(shop.MyHeroObject.activeSelf && !shop.MyTeamObject.activeSelf);

			World.Click("ItemManager", "goMyItem");
			Assert.True(shop.MyItemObject.activeSelf && !shop.MyHeroObject.activeSelf);
			World.Click("ItemManager", "goMyGold");
			Assert.True(shop.MyGoldObject.activeSelf && !shop.MyItemObject.activeSelf);
			World.Click("ItemManager", "goMyUpgrade");
			Assert.True(shop.MyUpgradeObject.activeSelf && !shop.MyGoldObject.activeSelf);
			World.Click("ItemManager", "goMyTeam");
			Assert.True(shop.MyTeamObject.activeSelf && !shop.MyUpgradeObject.activeSelf);
		}

		// J7: a unit's box opens with its price; yes takes the gold and saves it and the unit at once.
		[Fact]
		public void BuyingAUnitTakesItsPriceAndSavesIt()
		{
			var shop = Shop("gold", 100);
			World.Click("ItemManager", "buyUnit03");
			Assert.True(shop.buyInfoBox.activeSelf);
			Assert.Equal("50", shop.InfoText.text);
			Assert.False(ScrollOn(shop.scrollableArea));
			World.Click("ItemManager", "yes");
			Assert.Equal(1, PlayerPrefs.GetInt("activityUnit3"));
			Assert.Equal("50", shop.InfoGoldAmount.text);
			Assert.Equal(50, PlayerPrefs.GetInt("gold"));
			Assert.False(shop.buyInfoBox.activeSelf || shop.LockBoxArr[3].activeSelf);
			Assert.True(ScrollOn(shop.scrollableArea) && shop.activityText[3].activeSelf);
		}

		// The hero and an item: the box shows the price, the answer takes it and saves the gold left
		// and the ownership.
		[Theory]
		[InlineData("buyHero01", "heroYes", 500, "activityHero1")]
		[InlineData("buyItem19", "itemYes", 300, "item19")]
		public void PriceIsTakenForHeroAndItem(string buy, string answer, int price, string key)
		{
			var shop = Shop("gold", 1000);
			World.Click("ItemManager", buy);
			Assert.Equal(price.ToString(), (buy == "buyHero01" ? shop.heroInfoText : shop.itemInfoText).text);
			World.Click("ItemManager", answer);
			Assert.Equal((1000 - price).ToString(), shop.InfoGoldAmount.text);
			Assert.Equal(1000 - price, PlayerPrefs.GetInt("gold"));
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		}

		// Each refusal opens its own box, writes nothing, and its button closes it again.
		[Theory]
		[InlineData("activityUnit0", 1, "buyUnit00", null, "already", "alreadyInfoBoxRelease")]
		[InlineData("activityHero1", 1, "buyHero01", null, "already", "alreadyInfoBoxRelease")]
		[InlineData("item7", 1, "buyItem07", null, "already", "alreadyInfoBoxRelease")]
		[InlineData("limitedStageNum", 14, "buyUnit05", null, "stage", "alreadyInfoBoxRelease")]
		[InlineData("gold", 24, "buyUnit01", "yes", "notEnough", "NotEnoughOkay")]
		[InlineData("gold", 499, "buyHero01", "heroYes", "notEnough", "NotEnoughOkay")]
		[InlineData("gold", 4, "buyItem00", "itemYes", "notEnough", "NotEnoughOkay")]
		[InlineData("gold", 1000, "buyUnit01", "BuyNo", "buy", null)]
		[InlineData("gold", 1000, "buyHero01", "BuyHeroNo", "hero", null)]
		[InlineData("gold", 1000, "buyItem00", "BuyItemNo", "item", null)]
		public void RefusalsOpenTheirOwnBox(string key, int value, string buy, string answer, string box, string close)
		{
			var shop = Shop("gold", 1000, key, value);
			int gold = PlayerPrefs.GetInt("gold");
			var before = Engine.Prefs.ToList();
			GameObject shown = box == "already" ? shop.alreadyInfoBox : box == "stage" ? shop.stageLevelLowInfoBox
				: box == "notEnough" ? shop.notEnoughInfoBox : box == "buy" ? shop.buyInfoBox
				: box == "hero" ? shop.buyHeroInfoBox : shop.buyItemInfoBox;
			World.Click("ItemManager", buy);
			if (close == null) Assert.True(shown.activeSelf);
			if (answer != null) World.Click("ItemManager", answer);
			if (close != null)
			{
				Assert.True(shown.activeSelf);
				Assert.False(shop.buyInfoBox.activeSelf || shop.buyHeroInfoBox.activeSelf || shop.buyItemInfoBox.activeSelf);
				World.Click("ItemManager", close);
			}
			Assert.False(shown.activeSelf);
			Assert.Equal(gold.ToString(), shop.InfoGoldAmount.text);
			Assert.Equal(before, Engine.Prefs.ToList());
			Assert.True(ScrollOn(shop.scrollableArea) && ScrollOn(shop.heroScrollableArea) && ScrollOn(shop.itemScrollableArea));
		}

		// Units 0-4 have no gate; units 5-7 need stage 15, units 8-12 stage 30, units 13-14 stage 40.
		[Theory]
		[InlineData(14)]
		[InlineData(15)]
		[InlineData(30)]
		[InlineData(40)]
		public void UnitStageGates(int limited)
		{
			var shop = Shop("gold", 1000, "limitedStageNum", limited);
			for (int unit = 0; unit < 15; unit++)
			{
				bool opens = limited >= (unit < 5 ? 0 : unit < 8 ? 15 : unit < 13 ? 30 : 40);
				World.Click("ItemManager", "buyUnit" + unit.ToString("00"));
				Assert.Equal(opens, shop.buyInfoBox.activeSelf);
				Assert.Equal(!opens, shop.stageLevelLowInfoBox.activeSelf);
				World.Click("ItemManager", opens ? "BuyNo" : "alreadyInfoBoxRelease");
			}
		}

		// goTitle saves the gold left and every unit and hero flag, and returns to the title.
		[Fact]
		public void GoTitleSavesGoldAndOwnership()
		{
			Shop("gold", 600, "activityUnit9", 1);
			foreach (string click in new[] { "buyUnit01", "yes", "buyHero01", "heroYes", "buyItem16", "itemYes", "goTitle" })
				World.Click("ItemManager", click);
			Assert.Equal("Title", Engine.CurrentScene);
			Assert.Equal(600 - 25 - 500 - 10, PlayerPrefs.GetInt("gold"));
			var saved = Enumerable.Range(0, 15).Select(i => PlayerPrefs.GetInt("activityUnit" + i)).ToArray();
			Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0 }, saved);
			Assert.Contains(Engine.Prefs, p => p.Key == "activityUnit0");
			Assert.Equal(1, PlayerPrefs.GetInt("activityHero0"));
			Assert.Equal(1, PlayerPrefs.GetInt("activityHero1"));
		}

		// J8: each upgrade's box shows its price; No closes it with nothing written; yes saves the
		// upgrade and the gold at once; the bought upgrade's button then opens no box to buy it again.
		[Theory]
		[InlineData("setCoinMachine1", 0, 50)]
		[InlineData("setCoinMachine2", 1, 100)]
		[InlineData("setCoinMachine3", 2, 200)]
		[InlineData("setItem_goldBox1", 3, 100)]
		public void UpgradesSaveAndTakeThePrice(string button, int n, int price)
		{
			var shop = Shop("gold", 300);
			World.Click("ItemManager", button);
			Assert.True(shop.buyUpgradeInfoBox.activeSelf);
			Assert.Equal(price.ToString(), shop.InfoUpgradePriceText.text);
			World.Click("ItemManager", "upGradeNo");
			Assert.False(shop.buyUpgradeInfoBox.activeSelf);
			Assert.True(ScrollOn(shop.upGradeScrollableArea));
			Assert.Equal(0, PlayerPrefs.GetInt("upgrade" + n));

			World.Click("ItemManager", button);
			World.Click("ItemManager", "upGradeYes");
			Assert.Equal(1, PlayerPrefs.GetInt("upgrade" + n));
			Assert.Equal(300 - price, PlayerPrefs.GetInt("gold"));
			Assert.Equal((300 - price).ToString(), shop.InfoGoldAmount.text);
			Assert.True(shop.InfoUpgradeCompliteTextArr[n].activeSelf && !shop.buyUpgradeInfoBox.activeSelf);

			World.Click("ItemManager", button);
			Assert.False(shop.buyUpgradeInfoBox.activeSelf);
		}

		// J9: every product reaches the store, which answers unpaid: the gold stays as it was.
		// Restoring is not supported on this platform.
		[Fact]
		public void GoldPacksAreAnsweredUnpaid()
		{
			var shop = Shop("gold", 100);
			foreach (string buy in new[] { "BuyConsumable", "BuyConsumable2", "BuyConsumable3", "BuyNonConsumable", "BuySubscription", "RestorePurchases" })
				World.Click("Purchaser", buy);
			foreach (string id in new[] { "600gold", "1200gold", "2500gold", "nonconsumable", "subscription" })
				Assert.Contains("Purchasing product asychronously: '" + id + "'", World.Log);
			Assert.Equal(5, World.Log.Count(l => l.StartsWith("OnPurchaseFailed") && l.EndsWith("PaymentDeclined")));
			Assert.DoesNotContain(World.Log, l => l.StartsWith("ProcessPurchase"));
			Assert.Contains(World.Log, l => l.StartsWith("RestorePurchases FAIL. Not supported on this platform"));
			Assert.Equal(100, PlayerPrefs.GetInt("gold"));
			Assert.Equal("100", shop.InfoGoldAmount.text);
			Assert.False(shop.gold700InfoBox.activeSelf);
		}

		// With the store set to approve by this test, each pack reaches the shop and the gold grows.
		[Theory]
		[InlineData("BuyConsumable", 600)]
		[InlineData("BuyConsumable2", 1200)]
		[InlineData("BuyConsumable3", 2500)]
		public void ApprovedGoldPacksAddGold(string buy, int added)
		{
			var shop = Shop("gold", 100);
			Store.ApprovePurchases();
			World.Click("Purchaser", buy);
			Assert.Equal(100 + added, PlayerPrefs.GetInt("gold"));
			Assert.Equal((100 + added).ToString(), shop.InfoGoldAmount.text);
			GameObject box = added == 600 ? shop.gold700InfoBox : added == 1200 ? shop.gold1200InfoBox : shop.gold2500InfoBox;
			Assert.True(box.activeSelf);
			World.Click("ItemManager", "buyGoldInfoBoxRelese");
			Assert.False(box.activeSelf);
		}
	}
}
