/*
 * Drives the quest popup through scripted game runs. Each test reaches the lobby, opens the popup
 * from the top bar, then clicks, waits and reads widget texts or game definition fields. Together
 * they follow a quest's life: its goals and countdown on screen, and completion paying coin,
 * material, fame and levels. They also cover the time-limited bonus, bonus cats and items, the
 * gem-priced finish, ad-paid changes, the level-up and review popups, and the fame board after a
 * restart. Values set directly on kDef or kQuestListT before a command are what that command sees.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class QuestTests
{
	/// <summary>
	/// Path prefix of the quest popup's widgets; most lookups append a child name to it.
	/// </summary>
	const string Quest = "ui/panel_2/popup/popup_grp/popup_quest/";
	const string Grp = "ui/panel_2/popup/popup_grp/";
	/// <summary>
	/// Opens the quest popup from the lobby top bar and waits a second before the next command
	/// runs.
	/// </summary>
	const string Open = "click ui/panel_1/pos_top/top/btn_quest\nwait 1";

	[Fact]
	public void TheQuestPopupShowsGoalsTimeLeftItemsAndPages()
	{
		using (var game = new GameRun().ToLobby())
		{
			// A new player's first quest is 101.
			Assert.Equal(101, game.CGame.kQuestListT.iID);
			string shown = game.Do(Open + "\nshow " + Quest);
			Assert.Contains("img_npc/text_name: 腹ペコ野良ネコ", shown);
			// "5.000K/50" is the 5000 food held against the 50 the goal asks for; completion takes
			// those 50, which leaves the 4950 seen in the next test.
			Assert.Contains("list/list_01/text_count: 5.000K/50", shown);
			// Only the first digit of the seconds is matched, so the few seconds spent reaching
			// the lobby do not change the result.
			Assert.Contains("reword/bonus/text_time: 00:29:5", shown);
			Assert.Contains("inven/count/text_count_03: x 0", shown);
			Assert.Contains("story/text_story: お腹をすかせた野良ネコがエサをねだっています。", shown);
			// The first page has no previous arrow.
			Assert.False(Host.Find(Quest + "img_arrow_previous").activeSelf);

			// The work ticks count the time down, and the open popup follows.
			Assert.Contains("reword/bonus/text_time: 00:28:5", game.Do("wait 60\nshow " + Quest));
			// Three next clicks reach the last page, where the next arrow hides and the previous
			// arrow shows.
			game.Do("click " + Quest + "img_arrow_next\nclick " + Quest + "img_arrow_next\nclick " + Quest + "img_arrow_next");
			Assert.False(Host.Find(Quest + "img_arrow_next").activeSelf);
			Assert.True(Host.Find(Quest + "img_arrow_previous").activeSelf);
		}
	}

	[Fact]
	public void CompletingAQuestPaysItsRewardsAndFameThenPicksTheNext()
	{
		using (var game = new GameRun().ToLobby())
		{
			game.Do(Open + "\nclick " + Quest + "btn_complete\nwait 5");
			// 5000 food minus the 50 the goal consumed.
			Assert.Equal(4950UL, game.kDef.iUserFood);
			Assert.Equal(5200UL, game.kDef.iUserCoin);
			// 500 material plus the 20 of the time bonus; with no time left the next test finds it
			// still at 500.
			Assert.Equal(520UL, game.kDef.iMaterial_01);
			Assert.Equal(1UL, game.kDef.iFameExp);
			// One fame point lifts level 1 to 2, and the next quest is then drawn from level 2.
			Assert.Equal(2, game.kDef.iUserLevel);
			Assert.Equal(2, game.CGame.kQuestListT.iLevel);
		}
	}

	[Fact]
	public void TheBonusIsPaidOnlyWithinTheTimeLeft()
	{
		using (var game = new GameRun().ToLobby())
		{
			// With iQuestQuality at zero the bonus is withheld, while coin and fame are still
			// paid.
			game.kDef.iQuestQuality = 0;
			game.Do(Open + "\nclick " + Quest + "btn_complete\nwait 5");
			Assert.Equal(5200UL, game.kDef.iUserCoin);
			Assert.Equal(500UL, game.kDef.iMaterial_01);
			Assert.Equal(1UL, game.kDef.iFameExp);
		}
	}

	[Fact]
	public void ABonusCatGoesToTheWaitingRoomUnlessItIsFull()
	{
		using (var game = new GameRun().ToLobby())
		{
			// Quest 102 pays 5 gems and a cat.
			game.Do(Open + "\nclick " + Quest + "btn_change\nwait 1");
			Assert.Equal(102, game.CGame.kQuestListT.iID);
			// A slot count of 3 leaves no room beside the three starting cats, so completion is
			// refused and gems and coin keep their starting values.
			game.kDef.iCurrentSlotCnt = 3;
			Assert.Contains("[system] 待合室がいっぱいです。", game.Do("click " + Quest + "btn_complete\nwait 1\nshow"));
			Assert.Equal(300, game.kDef.iUserGem);
			Assert.Equal(5000UL, game.kDef.iUserCoin);

			game.kDef.iCurrentSlotCnt = 20;
			// With 20 slots the second completion pays 300 + 5 = 305 gems and adds the fourth cat.
			game.Do("wait 1\nclick " + Quest + "btn_complete\nwait 5");
			Assert.Equal(305, game.kDef.iUserGem);
			Assert.Equal(4, game.kDef.GetCatCount());
			Assert.Equal(101001, game.kDef.FindCatSlot(game.kDef.iLastCatID).iCatID);
		}
	}

	[Fact]
	public void ABonusItemIsPaidAsItsOwnItem()
	{
		using (var game = new GameRun().ToLobby())
		{
			// Quest 101 with two of item 4203 for its bonus.
			game.CGame.kQuestListT.iReward_02 = 4203;
			// An item ID in the second reward slot is paid into the product counts, and the coin
			// reward is unchanged.
			game.CGame.kQuestListT.iReward_Count_02 = 2;
			game.Do(Open + "\nclick " + Quest + "btn_complete\nwait 5");
			Assert.Equal(2, game.kDef.GetCountProduct(4203));
			Assert.Equal(5200UL, game.kDef.iUserCoin);
		}
	}

	[Fact]
	public void TheOnlyQuestOfItsLevelComesAgainOnceDone()
	{
		using (var game = new GameRun().ToLobby())
		{
			// Level 20, the last, keeps quest 2001 alone: 1000 food and one item 4204.
			TableInfo_questlist kT = game.CGame.kTable.GetTableInfo_questlist(2001);
			// One group and a certain draw chance make 2001 the single candidate at level 20.
			kT.iGroupCnt = 1;
			kT.fRandomPer = 1.0f;
			// Moving 2002 to level 99 takes it out of the level-20 pool.
			game.CGame.kTable.GetTableInfo_questlist(2002).iLevel = 99;
			game.kDef.iUserLevel = 20;
			// The held item meets quest 2001's item goal.
			game.kDef.AddProduct(4204, 1);
			game.Do(Open + "\nclick " + Quest + "btn_change\nwait 1");
			Assert.Equal(2001, game.CGame.kQuestListT.iID);

			// Quality 100 lets the test see it reset when the quest comes back; the range 1790 to
			// 1800 allows for the seconds that pass meanwhile.
			game.kDef.iQuestQuality = 100;
			game.Do("click " + Quest + "btn_complete\nwait 5");
			Assert.Equal(20, game.kDef.iUserLevel);
			Assert.Equal(2001, game.CGame.kQuestListT.iID);
			Assert.InRange(game.kDef.iQuestQuality, 1790, 1800);
		}
	}

	[Fact]
	public void EachGoalIsCheckedAndConsumedOnItsOwn()
	{
		using (var game = new GameRun().ToLobby())
		{
			// At level 3 a change draws quest 301: 150 food and one item 4203.
			game.kDef.iUserLevel = 3;
			game.Do(Open + "\nclick " + Quest + "btn_change\nwait 1");
			Assert.Equal(301, game.CGame.kQuestListT.iID);
			// The food goal and the third goal are met; the second, item 4203, is not.
			Assert.True(game.CGame.ISQuestSuccess_01());
			Assert.False(game.CGame.ISQuestSuccess_02());
			Assert.True(game.CGame.ISQuestSuccess_03());
			Assert.False(Host.Find(Quest + "btn_complete").activeSelf);
			// One goal missing costs 6 gems to finish now; quest 101 with its food missing costs
			// 11.
			Assert.Contains("btn_complete_now/text_cost: 6", game.Do("show " + Quest));

			game.kDef.AddProduct(4203, 1);
			game.kDef.iUserFood = 149;
			// 149 food is one short of the 150 asked.
			Assert.False(game.CGame.ISQuestSuccess_01());
			game.kDef.iUserFood = 150;
			game.Do("click " + Quest + "btn_change\nwait 1\nclick " + Quest + "btn_change\nwait 1");
			Assert.Equal(301, game.CGame.kQuestListT.iID);
			game.Do("click " + Quest + "btn_complete\nwait 5");
			// Each goal is consumed exactly: 150 - 150 = 0 food, 1 - 1 = 0 items.
			Assert.Equal(0UL, game.kDef.iUserFood);
			Assert.Equal(0, game.kDef.GetCountProduct(4203));
		}
	}

	[Fact]
	public void FinishNowCostsGemsByTheGoalsStillMissing()
	{
		using (var game = new GameRun().ToLobby())
		{
			// Empty food leaves the food goal unmet, so finish-now costs 11 gems.
			game.kDef.iUserFood = 0;
			Assert.Contains("btn_complete_now/text_cost: 11", game.Do(Open + "\nshow " + Quest));
			game.Do("click " + Quest + "btn_complete_now\nwait 1\nclick " + Grp + "popup_yesno/btn_yes\nwait 3");
			// 300 - 11 = 289, and the rewards match a normal completion.
			Assert.Equal(289, game.kDef.iUserGem);
			Assert.Equal(5200UL, game.kDef.iUserCoin);
			Assert.Equal(1UL, game.kDef.iFameExp);

			// Without the gems nothing is asked: the quest popup stays.
			game.kDef.iUserCoin = 0;
			game.kDef.iUserGem = 10;
			game.Do("wait 2\nclick " + Quest + "btn_complete_now\nwait 1");
			Assert.True(Host.Find(Grp + "popup_quest").activeSelf);
			Assert.Equal(10, game.kDef.iUserGem);
		}
	}

	[Fact]
	public void AQuestCanBeChangedForAnAdThreeTimes()
	{
		using (var game = new GameRun().ToLobby())
		{
			game.Do(Open);
			// Each of the three ad-paid changes draws a different quest.
			for (int i = 0; i < 3; i++)
			{
				int iBefore = game.CGame.kQuestListT.iID;
				game.Do("click " + Quest + "btn_change\nwait 1");
				Assert.NotEqual(iBefore, game.CGame.kQuestListT.iID);
			}
			// "0/3" means no changes remain, so the fourth click leaves the quest as it is.
			Assert.Contains("btn_change/text_cost: 0/3", game.Do("show " + Quest));
			int iLast = game.CGame.kQuestListT.iID;
			game.Do("click " + Quest + "btn_change\nwait 1");
			Assert.Equal(iLast, game.CGame.kQuestListT.iID);
		}
	}

	[Fact]
	public void TheLevelUpPopupPaysTenGemsForAnAdAndLevel16AsksForAReview()
	{
		// Console output is captured because the review button's effect shows only as a printed
		// "[open url]" line; the finally block puts Console back for other tests.
		var printed = new StringWriter();
		TextWriter was = Console.Out;
		Console.SetOut(printed);
		try
		{
			using (var game = new GameRun().ToLobby())
			{
				// Level 15 with 14 fame: quest 101 brings fame 15 and level 16.
				game.kDef.iUserLevel = 15;
				game.kDef.iFameExp = 14;
				Assert.False(Host.Find(Grp + "m_popup_levelup").activeSelf);
				game.Do(Open + "\nclick " + Quest + "btn_complete\nwait 5");
				Assert.Equal(16, game.kDef.iUserLevel);
				Assert.True(Host.Find(Grp + "m_popup_levelup").activeSelf);
				game.Do("click " + Grp + "m_popup_levelup/btn_yes\nwait 2");
				// The ad-paid yes on the level-up popup adds 10 gems: 300 + 10.
				Assert.Equal(310, game.kDef.iUserGem);
				Assert.False(Host.Find(Grp + "m_popup_levelup").activeSelf);
				// Reaching level 16 opens the review popup once the level-up popup closes.
				Assert.True(Host.Find(Grp + "m_popup_review").activeSelf);
				game.Do("click " + Grp + "m_popup_review/btn_yes\nwait 1");
				Assert.Contains("[open url] https://play.google.com/store/apps/details?id=", printed.ToString());
			}
		}
		finally
		{
			Console.SetOut(was);
		}
	}

	[Fact]
	public void TheFameScoreIsReportedAndRanked()
	{
		using (var game = new GameRun().ToLobby())
		{
			game.kDef.iUserFood = 0;
			// Finishing now with food empty, paid in gems, gives one fame point and one quest
			// done.
			game.Do(Open + "\nclick " + Quest + "btn_complete_now\nwait 1\nclick " + Grp + "popup_yesno/btn_yes\nwait 3");
			// Pausing before the restart keeps the fame and quest counts, which the board then
			// shows as 1 and 1.
			game.Do("pause");
			game.Restart();
			game.ToLobby();
			string shown = game.Do("wait 1\n" + Open + "\nshow " + Quest);
			Assert.Contains("board/rank/text_count: 1", shown);
			Assert.Contains("board/quest/text_count: 1", shown);

			var printed = new StringWriter();
			TextWriter was = Console.Out;
			Console.SetOut(printed);
			// Closing the popup and opening the board prints the local ranking line, captured
			// between the two SetOut calls.
			game.Do("click " + Quest + "btn_x\nwait 1\nclick ui/panel_1/pos_top/top/lobby/btn_board");
			Console.SetOut(was);
			Assert.Contains("[social]   1. local 1", printed.ToString());
		}
	}
}
