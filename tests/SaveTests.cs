/*
 * Checks what the game keeps under its PlayerPrefs entry "ttu_neko". The tests cover a first
 * start's values from the system table, and a quit-and-restart round trip of cats, rooms, items
 * and flags. They also cover pay for time away, worked out from the saved last-login time, the
 * money checks and their messages, and loading back the cloud copy from the options popup. Cats()
 * turns the roster into one string so it can be compared across a restart.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// Joins the UID, cat ID, name ID, location and two model IDs of each slot with a nonzero iUID,
	/// in array order; a change in any field or in the order changes the string.
	/// </summary>
	static string Cats(CGameDef kDef)
	{
		return string.Join(";", kDef.kCatArray.Where(c => c.iUID != 0).Select(c => c.iUID + "," + c.iCatID + "," + c.iCatNameID + "," + c.iLocation + "," + c.iModelID_01 + "," + c.iModelID_07));
	}

	[Fact]
	public void ANewPlayerGetsTheSystemTablesStartWithItsCatsWaiting()
	{
		using (var game = new GameRun())
		{
			game.Do("wait 2.1");
			CGameDef kDef = game.kDef;
			TableInfo_system kSysT = game.CGame.kSysT;

			Assert.True(PlayerPrefs.HasKey("ttu_neko"));
			Assert.Equal(1, kDef.iUserLevel);
			Assert.Equal((ulong)kSysT.iInitCoin, kDef.iUserCoin);
			Assert.Equal((ulong)kSysT.iInitFood, kDef.iUserFood);
			Assert.Equal(kSysT.iInitGem, kDef.iUserGem);
			Assert.Equal((ulong)kSysT.iInitMaterial_03, kDef.iMaterial_03);
			Assert.Equal(kSysT.iInitMaxCatCount, kDef.GetCatMaxCount());

			Assert.Equal(kSysT.iInitCatCount, kDef.GetCatCount());
			Assert.Equal(kSysT.iInitCatCount, kDef.kRoomArray[0].iCurrentCatCnt);
			// The first GetCatCount slots hold the starting cats, all waiting at location 1.
			Assert.All(kDef.kCatArray.Take(kDef.GetCatCount()), c => Assert.Equal(1, c.iLocation));
			// The cat array holds at least 100 slot objects, empty ones included, none null.
			Assert.True(kDef.kCatArray.Length >= 100 && kDef.kCatArray.All(c => c != null));
			Assert.All(kDef.kRoomArray, r => Assert.NotNull(game.CGame.kTable.GetTableInfo_room(r.iRoomID)));
			// Six rooms, one per type, in type order.
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, kDef.kRoomArray.Select(r => r.iRoomType));
		}
	}

	[Fact]
	public void QuitAndStartAgainBringsBackTheSameState()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			CGameDef kDef = game.kDef;
			// Cats 0 and 1 go into the grove (type 2) and share a floor, which makes them a pair.
			game.CGame.InsertRoom(kDef.kCatArray[0], 2, null);
			game.CGame.InsertRoom(kDef.kCatArray[1], 2, null);
			kDef.AddProduct(4201, 2);
			kDef.AddUnlockItem(12003);
			kDef.MaxContestScore = 4;
			kDef.iTuto_Lobby = 1;
			kDef.iCoupon_Index[0] = 123;
			kDef.iUserGem = 77;
			string sCats = Cats(kDef);
			// ToArray copies the seat IDs before the quit so they can be compared with the
			// reloaded room.
			int[] iFishRoom = kDef.kRoomArray[1].iUserCatID.ToArray();

			// Quit saves; the restart and a short wait load from that save.
			game.Do("quit");
			game.Restart();
			game.Do("wait 0.1");
			kDef = game.kDef;

			Assert.Equal(sCats, Cats(kDef));
			Assert.Equal(iFishRoom, kDef.kRoomArray[1].iUserCatID);
			Assert.Equal(2, kDef.kRoomArray[1].iCurrentCatCnt);
			// the couple on floor 1 is linked again: its buff is not saved as a link
			Assert.Same(kDef.kCatArray[1], kDef.kCatArray[0].SameFloorCat);
			Assert.Equal(1, kDef.kCatArray[1].iSameBuff);
			Assert.Equal(2, kDef.GetCountProduct(4201));
			Assert.False(kDef.bNeedUnlockCustomItem(12003));
			Assert.Equal(4, kDef.MaxContestScore);
			Assert.Equal(1, kDef.iTuto_Lobby);
			Assert.Equal(123, kDef.iCoupon_Index[0]);
			Assert.Equal(77, kDef.iUserGem);
		}
	}

	[Fact]
	public void TimeAwayIsPaidToTheRoomsAtTheNextStart()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			CGameDef kDef = game.kDef;
			CatSlot kFish = kDef.kCatArray[0], kTemple = kDef.kCatArray[1];
			game.CGame.InsertRoom(kFish, 2, null);
			game.CGame.InsertRoom(kTemple, 3, null);
			// The cats' per-tick outputs are read before quitting; the ranges below multiply them
			// by the number of ticks.
			ulong iFood = kFish.iProduceFoodHour_Cur, iCoin = kTemple.iProduceCoinHour_Cur;
			game.Do("quit");

			// ten minutes away: 300 work ticks of 2 s
			JsonNode kSave = JsonNode.Parse(PlayerPrefs.GetString("ttu_neko"));
			// The saved JSON is edited so the last login is 600 s back, written with DateTime's
			// default string form.
			kSave["sLastLoginDate"] = DateTime.Now.AddSeconds(-600).ToString();
			PlayerPrefs.SetString("ttu_neko", kSave.ToJsonString());
			game.Restart();
			game.Do("wait 0.1");

			// 300 to 302 ticks allows for the ticks that run during the restart and the wait.
			Assert.InRange(game.kDef.kRoomArray[1].iAccumulatedGoods, iFood * 300, iFood * 302);
			Assert.InRange(game.kDef.kRoomArray[2].iAccumulatedGoods, iCoin * 300, iCoin * 302);
			Assert.True(game.kDef.FindCatSlot(kFish.iUID).iLevel > 1);
		}
	}

	[Fact]
	public void TheMoneyChecksPassAtTheAmountHeldAndSayWhatIsShort()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			CGameDef kDef = game.kDef;
			kDef.iUserCoin = 100;
			kDef.iUserFood = 50;
			kDef.iMaterial_02 = 7;
			kDef.iFamePoint = 3;
			kDef.iUserGem = 10;

			// IsMoney takes type 1 for coin and 3 for food, IsMaterial type 2 for material_02 and
			// 4 for fame points; an amount equal to the one held passes.
			Assert.True(kDef.IsMoney(100, 1) && kDef.IsMoney(50, 3) && kDef.IsMaterial(7, 2) && kDef.IsMaterial(3, 4));
			Assert.True(kDef.IsCash(10) && kDef.IsFood(50) && kDef.IsHonor(3));
			Assert.False(kDef.IsCash(11) || kDef.IsFood(51) || kDef.IsHonor(4));
			Assert.DoesNotContain("[system]", game.Do("show"));

			Assert.False(kDef.IsMoney(101, 1));
			Assert.Contains("[system] コインが足りません。", game.Do("show"));
			// Each 1.6 s wait separates one failing check's message from the next.
			game.Do("wait 1.6");
			Assert.False(kDef.IsMoney(51, 3));
			Assert.Contains("[system] エサが足りません。", game.Do("show"));
			game.Do("wait 1.6");
			Assert.False(kDef.IsMaterial(8, 2));
			Assert.Contains("[system] 素材が足りません。", game.Do("show"));
			game.Do("wait 1.6");
			// The _Nontext forms fail without a message, and no check takes anything: coin is
			// still 100.
			Assert.False(kDef.IsMoney_Nontext(101, 1) || kDef.IsMaterial_Nontext(4, 4));
			Assert.DoesNotContain("[system]", game.Do("show"));
			Assert.Equal(100ul, kDef.iUserCoin);
		}
	}

	[Fact]
	public void TheOptionsTestButtonLoadsBackTheCloudCopy()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			// Opens the options popup, starts a cloud save and answers no.
			game.Do("click ui/panel_1/pos_top/top/lobby/btn_option\nwait 1\nclick ui/panel_2/popup/popup_grp/popup_option/cloud/btn_save\nwait 1\nclick ui/panel_2/popup/popup_grp/popup_yesno/btn_no\nwait 1");
			// The gem count is changed so the restore can be seen.
			game.kDef.iUserGem = 1;

			game.Do("click ui/panel_1/pos_top/top/lobby/btn_option\nwait 1\nclick ui/panel_2/popup/popup_grp/popup_option/cloud/m_btn_test\nwait 1");

			Assert.Equal(300, game.kDef.iUserGem);
			Assert.Contains("text_cash: 300", game.Do("show ui/panel_1/pos_top"));
		}
	}
}
