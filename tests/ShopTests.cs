/*
 * Exercises the gem shop and other gem sources, starting from 300 gems and 500 material_01.
 * Materials are traded for gems, and gem packs go through the Store class's recorded requests and
 * its paid marker. The other sources are the timed gift, cloud save and load, and the five-tap
 * lamp event. Several tests restart the game to show that a one-time reward is not paid twice.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
	const string Grp = "ui/panel_2/popup/popup_grp/";
	const string Shop = "click ui/panel_1/pos_top/top/resource/btn_plus\nwait 1";

	[Fact]
	public void TheShopSellsMaterialsForGemsAndRefusesWhenShort()
	{
		using (var game = new GameRun().ToLobby())
		{
			string shown = game.Do(Shop + "\nshow " + Grp + "popup_shop");
			// list_01 is priced in money; list_03 and list_06 show the amounts they give.
			Assert.Contains("list/list_01/btn_buy/text_cost: 120円", shown);
			Assert.Contains("list/list_03/text_count: + 1300", shown);
			Assert.Contains("list/list_06/text_count: + 100", shown);

			// list_04 trades 10 gems for 100 material_01.
			Assert.Contains("[system] 交換が完了しました。", game.Do("click " + Grp + "popup_shop/list/list_04/btn_buy\nshow"));
			Assert.Equal(290, game.kDef.iUserGem);
			Assert.Equal(600UL, game.kDef.iMaterial_01);

			game.kDef.iUserGem = 9;
			// 9 gems is short for list_05, so material_02 stays at 500.
			game.Do("wait 2\nclick " + Grp + "popup_shop/list/list_05/btn_buy");
			Assert.Equal(9, game.kDef.iUserGem);
			Assert.Equal(500UL, game.kDef.iMaterial_02);
		}
	}

	[Fact]
	public void AGemPackPurchaseIsRefusedByTheStoreAndGivesNothing()
	{
		// Store's request list is static, so it is emptied first to hold only this test's
		// requests.
		Store.Clear();
		using (var game = new GameRun().ToLobby())
		{
			game.Do(Shop + "\nclick " + Grp + "popup_shop/list/list_01/btn_buy\nwait 1");
			// The request goes out with product ID neko_01 but is not paid, so gems stay at 300.
			Assert.Equal(new[] { "neko_01" }, Store.requests);
			Assert.Equal(300, game.kDef.iUserGem);
		}
	}

	[Fact]
	public void APaidGemPackGivesItsGemsOnce()
	{
		Store.Clear();
		using (var game = new GameRun().ToLobby())
		{
			// Marking neko_02 as paid lets its purchase succeed: 300 + 300 = 600, and the ID lands
			// in iapChecks.
			Store.SetPaidForTest("neko_02");
			Assert.Contains("[system] 購入が完了しました。", game.Do(Shop + "\nclick " + Grp + "popup_shop/list/list_02/btn_buy\nshow"));
			Assert.Equal(600, game.kDef.iUserGem);
			Assert.Contains("neko_02", IGAWorks.Instance.iapChecks);
			game.Do("wait 2\nclick " + Grp + "popup_shop/list/list_02/btn_buy\nwait 1");
			Assert.Equal(600, game.kDef.iUserGem);

			// Nor again when the main scene opens once more.
			game.Do("pause");
			game.Restart();
			game.ToLobby();
			Assert.Equal(600, game.kDef.iUserGem);
		}
	}

	[Fact]
	public void TheFairyGiftPaysOneToFiveGemsForAnAd()
	{
		using (var game = new GameRun().ToLobby())
		{
			GameObject kGift = Host.Find("ui/panel_1/pos_top/gift/ani/btn_gift");
			Assert.False(kGift.activeSelf);
			// The ad event draws on the 2 s ticks, then the gift comes after its cool time.
			game.Do("wait 120");
			Assert.True(kGift.activeSelf);
			game.Do("click ui/panel_1/pos_top/gift/ani/btn_gift\nwait 1\nclick " + Grp + "popup_gift/btn_yes\nwait 1");
			// 300 plus a gift of 1 to 5.
			Assert.InRange(game.kDef.iUserGem, 301, 305);
		}
	}

	[Fact]
	public void ACloudSaveIsBroughtBackByALoad()
	{
		using (var game = new GameRun().ToLobby())
		{
			const string Cloud = "click ui/panel_1/pos_top/top/lobby/btn_option\nwait 1\nclick " + Grp + "popup_option/cloud/{0}\nwait 1\nclick " + Grp + "popup_yesno/btn_yes\nwait 2";
			game.Do(string.Format(Cloud, "btn_save"));
			game.kDef.iUserGem = 1;
			game.kDef.iMaterial_01 = 0;
			game.Do(string.Format(Cloud, "btn_load"));
			Assert.Equal(300, game.kDef.iUserGem);
			Assert.Equal(500UL, game.kDef.iMaterial_01);
			// Loading reloads the scene, which leaves level 2 loaded.
			Assert.Equal(2, Application.loadedLevel);
		}
	}

	[Fact]
	public void TheLampTappedFiveTimesGivesAHundredGemsOnce()
	{
		using (var game = new GameRun().ToLobby())
		{
			const string Tap = "click ui/UI_main/effect/btn_ramp";
			// Four taps give nothing; the fifth pays 100.
			game.Do(Tap + "\n" + Tap + "\n" + Tap + "\n" + Tap);
			Assert.Equal(300, game.kDef.iUserGem);
			Assert.Contains("[system] イベント報酬でジェムを100個もらいました!", game.Do(Tap + "\nshow"));
			Assert.Equal(400, game.kDef.iUserGem);

			game.Do("pause");
			game.Restart();
			game.ToLobby();
			// After a restart five taps bring the already-received message, and gems stay at 400.
			Assert.Contains("[system] イベント報酬はすでに受け取りました。", game.Do(Tap + "\n" + Tap + "\n" + Tap + "\n" + Tap + "\n" + Tap + "\nshow"));
			Assert.Equal(400, game.kDef.iUserGem);
		}
	}
}
