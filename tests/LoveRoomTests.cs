/*
 * Exercises floor 1 of the love room through host drags, clicks and touches, checking LoveRoom
 * steps, CatSlot fields and shown labels. As the asserts read them, iStep is 0 when empty, 1 with
 * one cat, 2 with both cats, 3 while running and 4 when complete. ToLoveRoom, ToFusion and
 * ToFusionDone build on each other, and ContestTests reuses them, so any change to the paths or
 * waits they send also moves every contest test. EndTimer sets the finish time of each cat at
 * location 5 into the past instead of waiting real time.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The love room (view 5): cats dragged into its slots, power-up, fusion, speed-up, claim, expansion.</summary>
public class LoveRoomTests
{
	/// <summary>
	/// Clicks the panel_2 npc's next button twice, closing the tutorial dialogue that a room shows
	/// on entry.
	/// </summary>
	internal const string Next = "click ui/panel_2/npc/ani/btn_next\nwait 1\nclick ui/panel_2/npc/ani/btn_next\nwait 2";
	/// <summary>
	/// Grid children are addressed by position; the lobby lists uids 3, 2, 1 in that order, so Grid
	/// 0 is cat 3 and Grid 2 is cat 1.
	/// </summary>
	internal const string Grid = "ui/panel_1/wait/pos_list/list/scroll/grid/";
	internal const string Floor = "ui/UI_love/UI_grp/floor_01/";
	internal const string Popup = "ui/panel_2/popup/popup_grp/";

	/// <summary>From the start into the love room, the tutorials clicked through; every cat is at level 5, cat 1 a fusion form.</summary>
	internal static void ToLoveRoom(GameRun game)
	{
		game.ToLobby();
		game.Do(Next);
		// Only slots with a non-zero uid are real cats; UpdateCat is called after each change so
		// that the edited level takes effect.
		foreach (CatSlot c in game.kDef.kCatArray)
			if (c != null && c.iUID != 0) { c.iLevel = 5; c.UpdateCat(); }
		// Changing the first cat's id makes it a fusion form, and UpdateCat is called again to
		// apply it.
		game.kDef.kCatArray[0].iCatID = 101002;
		game.kDef.kCatArray[0].UpdateCat();
		// Set before entering the room, so the cat-input tutorial is not triggered on the way in.
		game.kDef.iTuto_CatInput = 1;
		game.Do("click ui/UI_main/btn_promote\nwait 1\n" + Next);
	}

	/// <summary>Cat 1 (promoted) and cat 2 (material) dragged into floor 1, the love button and then the popup's button pressed.</summary>
	internal static string ToFusion(GameRun game, string button)
	{
		// Cat 1 (Grid 2) goes into slot_01 as the promoted cat and cat 2 (Grid 1) into slot_02 as
		// the material cat.
		game.Do("drag " + Grid + "2 " + Floor + "love/slot_01/bg\nwait 1\ndrag " + Grid + "1 " + Floor + "love/slot_02/bg\nwait 1");
		// The popup button chooses the mode: "btn_fusion", or "btn_power up" with its space.
		return game.Do("click " + Floor + "love/ready/btn_love\nwait 1\nclick " + Popup + "popup_love/" + button + "\nwait 2");
	}

	/// <summary>A fusion on floor 1 sped up with gems: the complete panel shows.</summary>
	internal static void ToFusionDone(GameRun game)
	{
		ToLoveRoom(game);
		ToFusion(game, "btn_fusion");
		// Tapping the running floor opens popup_07, whose yes button pays gems to finish the
		// fusion at once.
		game.Do("click " + Floor + "ing\nwait 1\nclick " + Popup + "popup_07/btn_yes\nwait 2");
	}

	static void EndTimer(GameRun game)
	{
		foreach (CatSlot c in game.kDef.kCatArray)
			if (c != null && c.iLocation == 5)
				c.sEstimatedTimeLeft = DateTime.Now.AddSeconds(-1).ToString();
		// The stand-in plays no clips: "love_complete" would show the complete panel, so the room is entered again.
		game.Do("wait 2\nclick ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_promote\nwait 1");
	}

	[Fact]
	public void ACatDraggedIntoASlotComesOutOnALongPress()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			// Dragging cat 3 alone sets step 1 and shows a cost of 500.
			string shown = game.Do("drag " + Grid + "0 " + Floor + "love/slot_01/bg\nwait 1\nshow " + Floor);
			LoveRoom kRoom = game.kMain.kLoveRoomArray[0];
			Assert.Equal(1, kRoom.iStep);
			Assert.Equal(3, kRoom.kPromoteCat.iUID);
			Assert.Contains("love/ready/bg_item/text_count: 500", shown);

			// A 1.5 s touch on the seated cat takes it back out and clears the step.
			game.Do("touch cat_grp/cat_01 1.5\nwait 1");
			Assert.Equal(0, game.kMain.kLoveRoomArray[0].iStep);
			Assert.Null(game.kMain.kLoveRoomArray[0].kPromoteCat);
		}
	}

	[Fact]
	public void APowerUpPaysFoodAndRaisesTheCat()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			game.Do("drag " + Grid + "0 " + Floor + "love/slot_01/bg\nwait 1\nclick " + Floor + "love/ready/btn_love\nwait 6");
			CatSlot kCat = game.kDef.FindCatSlot(3);
			// The single-cat power-up pays food, leaving 4500, and resets the cat to level 1 under
			// id 301002.
			Assert.Equal(4500UL, game.kDef.iUserFood);
			Assert.Equal(301002, kCat.iCatID);
			Assert.Equal(1, kCat.iLevel);
			Assert.Equal(0, game.kMain.kLoveRoomArray[0].iStep);
		}
	}

	[Fact]
	public void AFusionShowsItsResultsPaysItsMaterialAndRunsTheTimer()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			game.Do("drag " + Grid + "2 " + Floor + "love/slot_01/bg\nwait 1\ndrag " + Grid + "1 " + Floor + "love/slot_02/bg\nwait 1");
			game.Do("click " + Floor + "love/ready/btn_love\nwait 1");
			// The fusion popup lists three possible results.
			Assert.Equal(3, Host.Find(Popup + "popup_love/list/scroll/grid").transform.childCount);

			string shown = game.Do("click " + Popup + "popup_love/btn_fusion\nwait 2\nshow " + Floor);
			LoveRoom kRoom = game.kMain.kLoveRoomArray[0];
			Assert.Equal(3, kRoom.iStep);
			Assert.Equal(2, kRoom.iPromoteMode);
			// The material count reads 490 afterwards; a later test sets it to 5, and the start is
			// then refused.
			Assert.Equal(490UL, game.kDef.iMaterial_01);
			// Location 5 marks a cat held in the love room, which is what EndTimer searches for.
			Assert.Equal(5, game.kDef.FindCatSlot(2).iLocation);
			// The pattern accepts 00:00 or 00:01 to allow for time passing before the show.
			Assert.Matches("ing/text_time: 00:0[01]:", shown);
			Assert.Contains("ing/cost/text_cost: 5", shown);
		}
	}

	[Fact]
	public void AFusionWithoutTheMaterialCannotStart()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			// With only 5 material, btn_love cannot be clicked, so the step stays 2 and nothing is
			// taken.
			game.kDef.iMaterial_01 = 5;
			string shown = ToFusion(game, "btn_fusion");
			Assert.Contains("not clickable now: " + Floor + "love/ready/btn_love", shown);
			Assert.Equal(2, game.kMain.kLoveRoomArray[0].iStep);
			Assert.Equal(5UL, game.kDef.iMaterial_01);
		}
	}

	[Fact]
	public void AHeroCatAsksYesBeforeTheFusion()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			// With id 102101, the fusion asks popup_yesno first and stays at step 2 until yes is
			// pressed.
			game.kDef.kCatArray[0].iCatID = 102101;
			game.kDef.kCatArray[0].UpdateCat();
			ToFusion(game, "btn_fusion");
			Assert.True(Host.Find(Popup + "popup_yesno").activeInHierarchy);
			Assert.Equal(2, game.kMain.kLoveRoomArray[0].iStep);

			game.Do("click " + Popup + "popup_yesno/btn_yes\nwait 2");
			Assert.Equal(3, game.kMain.kLoveRoomArray[0].iStep);
		}
	}

	[Fact]
	public void SpeedingUpAFusionCostsGemsForTheTimeLeft()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			ToFusion(game, "btn_fusion");
			// Four gems are below the cost of 5, so the speed-up shows text 100004 and the step
			// stays at 3.
			game.kDef.iUserGem = 4;
			string shown = game.Do("click " + Floor + "ing\nwait 1\nshow " + Popup + "popup_07\nclick " + Popup + "popup_07/btn_yes\nwait 1\nshow");
			Assert.Contains("popup_07/cost/text_cost: 5", shown);
			Assert.Equal(3, game.kMain.kLoveRoomArray[0].iStep);
			Assert.Contains("[system] " + game.CGame.GetText(100004), shown);

			game.kDef.iUserGem = 300;
			game.Do("wait 2\nclick " + Popup + "popup_07/btn_yes\nwait 2");
			Assert.Equal(4, game.kMain.kLoveRoomArray[0].iStep);
			// 300 − 5 = 295 gems after the paid speed-up.
			Assert.Equal(295, (int)game.kDef.iUserGem);
		}
	}

	[Fact]
	public void AFinishedFusionGivesANewCatOfTheNextGrade()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			ToFusion(game, "btn_fusion");
			EndTimer(game);
			Assert.Equal(4, game.kMain.kLoveRoomArray[0].iStep);
			Assert.True(Host.Find(Floor + "complete/quest").activeInHierarchy);

			game.Do("click " + Floor + "complete\nwait 8");
			// Both source cats are gone; the new cat takes uid 4 with grade 2 and location 1.
			Assert.Null(game.kDef.FindCatSlot(1));
			Assert.Null(game.kDef.FindCatSlot(2));
			CatSlot kNew = game.kDef.FindCatSlot(4);
			Assert.Equal(2, kNew.iGrade);
			Assert.Equal(1, kNew.iLocation);
			Assert.True(Host.Find(Popup + "popup_cat").activeInHierarchy);
		}
	}

	[Fact]
	public void AFinishedPowerUpKeepsTheCatAndTakesTheMaterial()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			ToFusion(game, "btn_power up");
			EndTimer(game);
			game.Do("click " + Floor + "complete\nwait 8");
			CatSlot kCat = game.kDef.FindCatSlot(1);
			// A power-up keeps cat 1, raising its id from 101002 to 101003 and its level back to
			// 1, and consumes cat 2.
			Assert.Equal(101003, kCat.iCatID);
			Assert.Equal(1, kCat.iLevel);
			Assert.Null(game.kDef.FindCatSlot(2));
		}
	}

	[Fact]
	public void LoveRoomsComeBackAfterARestart()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			ToFusion(game, "btn_fusion");
			// Quit followed by Restart boots from the save alone, and the running fusion is
			// rebuilt from it.
			game.Do("quit");
			game.Restart();
			game.ToLobby();
			LoveRoom kRoom = game.kMain.kLoveRoomArray[0];
			Assert.Equal(3, kRoom.iStep);
			Assert.Equal(2, kRoom.iPromoteMode);
			Assert.Equal(1, kRoom.kPromoteCat.iUID);
			Assert.Equal(2, kRoom.kMaterialCat.iUID);
		}
	}

	[Fact]
	public void ExpandingOpensTheFourthFloor()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			// The arrow raises the floor stance; unlocking shows floor 4 and leaves 4500 coins.
			string shown = game.Do("click ui/panel_1/pos_top/top/img_arrow_up\nwait 1\nclick " + Floor + "expansion/img_lock_01\nwait 1\nclick " + Popup + "popup_03/btn_yes\nwait 6\nshow " + Floor);
			Assert.Contains("sign/text_floor: 4", shown);
			Assert.Equal(4500UL, game.kDef.iUserCoin);
		}
	}

	[Fact]
	public void AFusionEndingOnFloorFourPlaysItsCompletion()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			// Skips the room-open tutorial, so the fusion drags that follow aren't intercepted.
			game.kDef.iTuto_Roomopen = 1;
			game.Do("click ui/panel_1/pos_top/top/img_arrow_up\nwait 1\nclick " + Floor + "expansion/img_lock_01\nwait 1\nclick " + Popup + "popup_03/btn_yes\nwait 6");
			ToFusion(game, "btn_fusion");
			// With the stance raised, the same floor_01 paths drive kLoveRoomArray[3].
			Assert.Equal(3, game.kMain.kLoveRoomArray[3].iStep);
			foreach (CatSlot c in game.kDef.kCatArray)
				if (c != null && c.iLocation == 5)
					c.sEstimatedTimeLeft = DateTime.Now.AddSeconds(-1).ToString();
			// Unlike EndTimer, this only waits, and the room notices the expired timer on its own.
			game.Do("wait 2");
			Assert.True(game.kMain.kLoveRoomArray[3].bComplete);
			Assert.True(Host.Find(Floor + "complete/quest").activeSelf);
		}
	}

	// A tap that sends a cat out, or a stopped cat refused by a slot, leaves nothing held for the next floor.
	[Fact]
	public void ACatLeftInTheLoveRoomIsNotPlacedByTheNextFloorTap()
	{
		using (var game = new GameRun())
		{
			ToLoveRoom(game);
			// Both tutorials are marked seen so that the grove accepts a plain floor tap.
			game.kDef.iTuto_Fruit = game.kDef.iTuto_QuestIcon = 1;
			RoomData kFish = game.kDef.kRoomArray[1];
			const string ToGrove = "click ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_produce\nwait 1\ntouch ui/UI_grove/UI_grp/floor_01\nwait 1";
			// Touching the seated cat sends it out, so kPromoteCat ends null.
			game.Do("drag " + Grid + "0 " + Floor + "love/slot_01/bg\nwait 1\ntouch cat_grp/cat_01\nwait 1");
			Assert.Null(game.kMain.kLoveRoomArray[0].kPromoteCat);
			game.Do(ToGrove);
			// The tap on the grove floor must not place any cat in kRoomArray[1].
			Assert.Equal(0, kFish.iCurrentCatCnt);

			game.Do("click ui/panel_1/pos_top/top/btn_x\nwait 1\nclick ui/UI_main/btn_promote\nwait 1");
			CatSlot kStopped = game.kDef.FindCatSlot(3);
			// A stop count of 300 makes the slot refuse the cat, so again nothing is held.
			kStopped.iStopCount = 300;
			game.Do("drag " + Grid + "0 " + Floor + "love/slot_01/bg\nwait 1");
			Assert.Null(game.kMain.kLoveRoomArray[0].kPromoteCat);
			game.Do(ToGrove);
			Assert.Equal(0, kFish.iCurrentCatCnt);
		}
	}
}
