/*
 * Checks the lobby's work rooms through runs started by Lobby(). Cats are moved with drag, auto
 * and hold commands, and their iLocation follows the room type they sit in: 1 waiting, 2 grove, 4
 * café. Production advances in 2-second work ticks, so a 20-second wait is ten ticks. The grove is
 * kRoomArray[1] and the under room kRoomArray[2]. Each test compares room storage, cat status and
 * exp, and the player's coin, food, material and gems before and after an action, including
 * refusals read back as "[system]" messages.
 */
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>The working rooms: placing cats, production, storage, upgrades, the café and the waiting room.</summary>
public class RoomTests
{
	/// <summary>
	/// Waiting-room list widgets; scroll/grid/0 is the first cat still waiting, so repeated drags
	/// of it move different cats.
	/// </summary>
	const string Wait = "ui/panel_1/wait/pos_list/list/";
	const string Grove = "ui/UI_grove/UI_grp/";
	const string Under = "ui/UI_under/UI_grp/";
	const string Cafe = "ui/UI_cafe/UI_grp/";
	const string Popup = "ui/panel_2/popup/popup_grp/";

	/// <summary>To the lobby with every tutorial already seen (they are another job), three cats waiting.</summary>
	public static GameRun Lobby()
	{
		var game = new GameRun();
		// Waiting 2.1 s lets the first start create its save before the tutorial flags are
		// written.
		game.Do("wait 2.1");
		CGameDef kDef = game.kDef;
		kDef.iTuto_Lobby = kDef.iTuto_Fruit = kDef.iTuto_Cafe = kDef.iTuto_Love = kDef.iTuto_Mine = kDef.iTuto_Play = 1;
		kDef.iTuto_QuestIcon = kDef.iTuto_Roomopen = kDef.iTuto_SlotFull = kDef.iTuto_CatInput = kDef.iTuto_CatStop = kDef.iTuto_Customize = 1;
		// The key press then leads into the lobby with every tutorial flag already at 1.
		game.Do("key\nwait 3.1");
		return game;
	}

	[Fact]
	public void CatsArePlacedByAutoByDragAndSentBackByHolding()
	{
		using (var game = Lobby())
		{
			RoomData kFish = game.kDef.kRoomArray[1];
			// The first waiting cat dropped on floor_02 takes the room's third seat (index 2) and
			// shows as cat_03.
			game.Do("click ui/UI_main/btn_produce\nwait 0.5\ndrag " + Wait + "scroll/grid/0 " + Grove + "floor_02\nwait 0.5");
			CatSlot kFirst = game.kDef.FindCatSlot(kFish.iUserCatID[2]);
			Assert.Equal(2, kFirst.iLocation);
			Assert.True(Active("cat_grp/cat_03"));

			game.Do("click " + Wait + "btn_auto\nwait 0.5");
			CatSlot kLeft = game.kDef.FindCatSlot(kFish.iUserCatID[0]), kRight = game.kDef.FindCatSlot(kFish.iUserCatID[1]);
			Assert.Equal(3, kFish.iCurrentCatCnt);
			// Auto fills seats 0 and 1 on the first floor; sharing a floor gives both iSameBuff 1,
			// while the cat alone on floor two keeps 0.
			Assert.Equal(1, kLeft.iSameBuff);
			Assert.Equal(1, kRight.iSameBuff);
			Assert.Equal(0, kFirst.iSameBuff);

			// Holding cat_01 for 1.5 s sends it back to the waiting room (location 1), and its
			// floor partner loses the pair buff.
			game.Do("touch cat_grp/cat_01 1.5\nwait 0.5");
			Assert.Equal(1, kLeft.iLocation);
			Assert.Equal(0, kRight.iSameBuff);
			Assert.False(Active("cat_grp/cat_01"));
			// "2/4" is the two cats left in the grove against the four places of its two open
			// floors.
			Assert.Contains("btn_produce/progress/ani/text_count: 2/4", game.Do("click ui/panel_1/pos_top/top/btn_x\nwait 1\nshow ui/UI_main"));
		}
	}

	[Fact]
	public void GroveMakesFoodAndTempleCoinUntilCollected()
	{
		using (var game = Lobby())
		{
			RoomData kFish = game.kDef.kRoomArray[1], kTemple = game.kDef.kRoomArray[2];
			// One cat goes to the under room's first floor, then auto fills the grove; the 20 s
			// wait is ten ticks for both rooms.
			game.Do("click ui/UI_main/btn_explorer\nwait 0.5\ndrag " + Wait + "scroll/grid/0 " + Under + "floor_01\nwait 0.5");
			game.Do("click ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_produce\nwait 0.5\nclick " + Wait + "btn_auto\nwait 20");
			Assert.Equal(40UL, kFish.iAccumulatedGoods);
			// 40 food in storage shows as a bar value of 0.02 to three decimal places.
			Assert.Equal(0.02f, Host.Find(Grove + "storage/bar_storage").GetComponent<UIProgressBar>().value, 3);
			Assert.True(game.kDef.FindCatSlot(kFish.iUserCatID[0]).iExp_Cur > 0);
			Assert.True(kTemple.iAccumulatedGoods > 0);

			// Tapping the bar collects: +40 shown, food 5000 + 40, storage emptied.
			Assert.Contains("get/ani/img_storage_get/text_count: +40", game.Do("click " + Grove + "storage/bar_storage\nshow ui/UI_grove"));
			Assert.Equal(5040UL, game.kDef.iUserFood);
			Assert.Equal(0UL, kFish.iAccumulatedGoods);

			// The under room's coin is read here because it keeps producing during the extra 3 s,
			// so the collect is checked as at least this much.
			ulong iCoin = kTemple.iAccumulatedGoods;
			game.Do("wait 3\nclick ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_explorer\nwait 0.5");
			Assert.True(Active("cat_grp/cat_01"));
			Assert.True(Host.Find(Under + "storage/bar_storage").GetComponent<UIProgressBar>().value > 0);
			game.Do("click " + Under + "storage/bar_storage");
			Assert.True(game.kDef.iUserCoin >= 5000 + iCoin);
			Assert.Equal(0UL, kTemple.iAccumulatedGoods);
		}
	}

	[Fact]
	public void AFullStorageStopsTheCatsAndShowsFull()
	{
		using (var game = Lobby())
		{
			RoomData kFish = game.kDef.kRoomArray[1];
			game.Do("click ui/UI_main/btn_produce\nwait 0.5\nclick " + Wait + "btn_auto\nwait 0.5");
			// One below the maximum, so the next tick fills the storage.
			kFish.iAccumulatedGoods = kFish.iAccumulated_Max - 1;
			Assert.Contains("bar_storage/thumb: 100%", game.Do("wait 2.1\nshow " + Grove + "storage"));
			Assert.Equal(kFish.iAccumulated_Max, kFish.iAccumulatedGoods);
			// A full storage sets the cat's status to 1; after collecting and one more tick it is
			// 2.
			Assert.Equal(1, game.kDef.FindCatSlot(kFish.iUserCatID[0]).iCatStatus);

			game.Do("click " + Grove + "storage/bar_storage\nwait 2.1");
			Assert.Equal(2, game.kDef.FindCatSlot(kFish.iUserCatID[0]).iCatStatus);
		}
	}

	[Fact]
	public void StorageAndFloorsAreBoughtWithCoinAndTheRoomsMaterial()
	{
		using (var game = Lobby())
		{
			CGameDef kDef = game.kDef;
			RoomData kFish = kDef.kRoomArray[1], kTemple = kDef.kRoomArray[2];
			game.Do("click ui/UI_main/btn_produce\nwait 0.5\nclick " + Grove + "storage/btn_upgrade");
			// The grove storage upgrade costs 1000 coin: 5000 becomes 4000, the max shows 6.000K
			// and the room ID becomes 2021.
			Assert.Contains("popup_02/cost/text_cost: 1.000K", game.Do("show " + Popup));
			Assert.Contains("bar_storage/text_max: 6.000K", game.Do("click " + Popup + "popup_02/btn_yes\nwait 0.5\nshow " + Grove));
			Assert.Equal(2021, kFish.iRoomID);
			Assert.Equal(4000UL, kDef.iUserCoin);

			// The lock on floor_03 opens for 500 coin and 50 material_01 (4000 to 3500, 500 to
			// 450); the 5 s wait lets the build finish.
			game.Do("click " + Grove + "floor_03/expansion/img_lock_01\nwait 0.2\nclick " + Popup + "popup_03/btn_yes\nwait 5");
			Assert.Equal(2022, kFish.iRoomID);
			Assert.Equal(3500UL, kDef.iUserCoin);
			Assert.Equal(450UL, kDef.iMaterial_01);
			Assert.Contains("floor_03/sign/text_floor: 3", game.Do("show " + Grove));

			game.Do("click ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_explorer\nwait 0.5");
			// The under room's floor spends material_02 instead: 500 to 450.
			game.Do("click " + Under + "floor_03/expansion/img_lock_01\nwait 0.2\nclick " + Popup + "popup_03/btn_yes\nwait 5");
			Assert.Equal(3012, kTemple.iRoomID);
			Assert.Equal(450UL, kDef.iMaterial_02);
			Assert.Contains("floor_03/sign/text_floor: 3", game.Do("show " + Under));

			// 999 coin falls short of the under storage upgrade, so text 100001 is shown, the room
			// ID stays 3012 and the popup stays open.
			kDef.iUserCoin = 999;
			game.Do("click " + Under + "storage/btn_upgrade\nwait 0.2");
			Assert.Contains("[system] " + game.CGame.GetText(100001), game.Do("click " + Popup + "popup_02/btn_yes\nshow"));
			Assert.Equal(3012, kTemple.iRoomID);
			Assert.True(Active(Popup + "popup_02"));
		}
	}

	[Fact]
	public void StorageIsFilledForGemsOrRefused()
	{
		using (var game = Lobby())
		{
			RoomData kTemple = game.kDef.kRoomArray[2];
			// Filling storage for gems costs 10: 300 to 290.
			game.Do("click ui/UI_main/btn_explorer\nwait 0.5\nclick " + Under + "storage/btn_full\nwait 0.2\nclick " + Popup + "popup_08/btn_yes\nwait 0.5");
			Assert.Equal(kTemple.iAccumulated_Max, kTemple.iAccumulatedGoods);
			Assert.Equal(290, game.kDef.iUserGem);

			// 9 gems is below that 10, so the refusal shows text 100004 and the storage stays
			// empty.
			game.kDef.iUserGem = 9;
			kTemple.iAccumulatedGoods = 0;
			game.Do("click " + Under + "storage/btn_full\nwait 0.2");
			Assert.Contains("[system] " + game.CGame.GetText(100004), game.Do("click " + Popup + "popup_08/btn_yes\nshow"));
			Assert.Equal(0UL, kTemple.iAccumulatedGoods);
		}
	}

	[Fact]
	public void AStoppedCatRecoversInTheCafeOrPaysFoodToEndIt()
	{
		using (var game = Lobby())
		{
			CGameDef kDef = game.kDef;
			game.Do("click ui/UI_main/btn_produce\nwait 0.5\nclick " + Wait + "btn_auto\nwait 0.5");
			CatSlot kCat = kDef.FindCatSlot(kDef.kRoomArray[1].iUserCatID[0]);
			// A certain accident chance with 1 HP makes the next tick stop the cat with status 3
			// and a stop count of 300.
			kCat.fAccidentPer = 1f;
			kCat.iHp_Cur = 1;
			game.Do("wait 2");
			Assert.Equal(3, kCat.iCatStatus);
			Assert.Equal(300, kCat.iStopCount);
			UILabel kLabel = Host.Find("ui/panel_1/resource_get/count_cat_01/ani/text_count").GetComponent<UILabel>();
			// One tick later the cat's resource label reads "+1" in red.
			game.Do("wait 2");
			Assert.Equal("+1", kLabel.text);
			Assert.Equal(Color.red, kLabel.color);

			// Yes on popup_04 moves the stopped cat to the café, location 4.
			game.Do("touch cat_grp/cat_01\nwait 0.2\nclick " + Popup + "popup_04/btn_yes\nwait 0.5");
			Assert.Equal(4, kCat.iLocation);
			game.Do("click ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_enhance\nwait 10");
			// Ten seconds in the café lowers the stop count by about ten; the range allows a
			// second of timing.
			Assert.InRange(kCat.iStopCount, 289, 291);
			// About 290 s remain, which shows as 00:04:50 or near it.
			Assert.Contains("time_01/text_time: 00:04:", game.Do("show " + Cafe));

			ulong iFood = kDef.iUserFood;
			game.Do("touch cat_grp/cat_01\nwait 0.2");
			string sCost = Host.Find(Popup + "popup_08/cost/text_cost").GetComponent<UILabel>().text;
			// A double tap pays once.
			game.Do("click " + Popup + "popup_08/btn_yes\nclick " + Popup + "popup_08/btn_yes\nwait 0.5");
			Assert.Equal(1, kCat.iLocation);
			Assert.Equal(0, kCat.iStopCount);
			// Food falls by exactly the shown cost, so the double tap paid once; the cat is back
			// waiting with a stop count of 0.
			Assert.Equal(iFood - ulong.Parse(sCost), kDef.iUserFood);
			Assert.True(iFood > kDef.iUserFood);
		}
	}

	[Fact]
	public void TheWaitingRoomBuysSlotsKicksCatsAndTellsWhenFull()
	{
		using (var game = Lobby())
		{
			CGameDef kDef = game.kDef;
			game.Do("click " + Wait + "btn_slot\nwait 0.2");
			// A slot costs 50 gems, 300 to 250, and the count reads 3 cats of 25.
			Assert.Contains("btn_slot/text_count: 3 / 25", game.Do("click " + Popup + "popup_05/btn_yes\nwait 0.5\nshow " + Wait));
			Assert.Equal(250, kDef.iUserGem);

			// Dropping a waiting cat on the lobby background asks to release it; yes leaves 2 of
			// 25.
			game.Do("drag " + Wait + "scroll/grid/0 ui/UI_main/bg/bg_01\nwait 0.2");
			Assert.True(Active(Popup + "popup_01"));
			Assert.Contains("btn_slot/text_count: 2 / 25", game.Do("click " + Popup + "popup_01/btn_yes\nwait 1\nshow " + Wait));

			// Makes iSlotExpansionCnt + iCurrentSlotCnt equal 2, the two cats still held, so
			// adopting another is refused with text 110006.
			kDef.iSlotExpansionCnt = 2 - kDef.iCurrentSlotCnt;
			game.Do("click ui/UI_main/btn_new_01/img_box\nwait 0.2");
			Assert.Contains("[system] " + game.CGame.GetText(110006), game.Do("click " + Popup + "popup_new/btn_no\nshow"));
			Assert.Equal(2, kDef.GetCatCount());
		}
	}

	[Fact]
	public void AFloorHoldsTwoCatsAndALockedFloorNone()
	{
		using (var game = Lobby())
		{
			RoomData kFish = game.kDef.kRoomArray[1];
			game.Do("click ui/UI_main/btn_produce\nwait 0.5\ndrag " + Wait + "scroll/grid/0 " + Grove + "floor_01\nwait 0.5");
			game.Do("drag " + Wait + "scroll/grid/0 " + Grove + "floor_01\nwait 0.5");
			// floor_01 takes two cats, and the drag to the locked floor_03 places none.
			game.Do("drag " + Wait + "scroll/grid/0 " + Grove + "floor_03\nwait 0.5");
			Assert.Equal(2, kFish.iCurrentCatCnt);
			// A third cat dropped on the full floor_01 is refused with text 100000.
			Assert.Contains("[system] " + game.CGame.GetText(100000), game.Do("drag " + Wait + "scroll/grid/0 " + Grove + "floor_01\nshow"));
			Assert.Equal(2, kFish.iCurrentCatCnt);
			Assert.Equal(1, game.kDef.GetCatCount() - kFish.iCurrentCatCnt);
		}
	}

	[Fact]
	public void AStoppedCatWorksAtHalfRate()
	{
		using (var game = Lobby())
		{
			RoomData kTemple = game.kDef.kRoomArray[2];
			// The drops to floor_01 and floor_02 fill seats 0 and 2, which are read next.
			game.Do("click ui/UI_main/btn_explorer\nwait 0.5\ndrag " + Wait + "scroll/grid/0 " + Under + "floor_01\nwait 0.5\ndrag " + Wait + "scroll/grid/0 " + Under + "floor_02\nwait 0.5");
			CatSlot kWorking = game.kDef.FindCatSlot(kTemple.iUserCatID[0]), kStopped = game.kDef.FindCatSlot(kTemple.iUserCatID[2]);
			// Status 3 with a large stop count keeps the cat stopped through the wait; exp and
			// storage start from zero so the ten ticks can be counted.
			kStopped.iCatStatus = 3;
			kStopped.iStopCount = 1000;
			kWorking.iExp_Cur = kStopped.iExp_Cur = 0;
			kTemple.iAccumulatedGoods = 0;
			game.Do("wait 20");
			Assert.True(kWorking.iExp_Cur > 0);
			Assert.Equal(kWorking.iExp_Cur / 2, kStopped.iExp_Cur);
			// The working cat earns ten ticks and the stopped one five; at 6 coin a tick each,
			// that is 60 + 30 = 90.
			Assert.Equal(kWorking.iProduceCoinHour_Cur * 10 + kStopped.iProduceCoinHour_Cur * 5, kTemple.iAccumulatedGoods);
		}
	}

	[Fact]
	public void AGroveKeeperCollectsTheGroveFilledForGems()
	{
		using (var game = Lobby())
		{
			RoomData kFish = game.kDef.kRoomArray[1], kTemple = game.kDef.kRoomArray[2];
			game.Do("click ui/UI_main/btn_produce\nwait 0.5\ndrag " + Wait + "scroll/grid/0 " + Grove + "floor_01\nwait 0.5");
			// The grove cat's iSkill_02 is set to 4; after the gem fill and one tick the grove
			// storage is emptied into food.
			game.kDef.FindCatSlot(kFish.iUserCatID[0]).iSkill_02 = 4;
			kTemple.iAccumulatedGoods = 100;
			game.Do("click " + Grove + "storage/btn_full\nwait 0.2\nclick " + Popup + "popup_08/btn_yes\nwait 2.1");
			Assert.Equal(0UL, kFish.iAccumulatedGoods);
			Assert.Equal(5000 + kFish.iAccumulated_Max, game.kDef.iUserFood);
			// The under room's 100 is untouched, so only the grove was collected.
			Assert.Equal(100UL, kTemple.iAccumulatedGoods);
		}
	}
}
