/*
 * Covers adopting scouted cats from the lobby boxes and buying legend cats from the heroes popup.
 * Each test taps a box or list entry, answers the popup, and reads gems, material, the cat count
 * or kCatScoutArray afterwards, with refusals read back as "[system]" messages. Scout grades are
 * tallied over repeated refreshes to compare the draws at two café ranks.
 */
using UnityEngine;
using Xunit;

public class ScoutTests
{
	const string Grp = "ui/panel_2/popup/popup_grp/";
	const string Heroes = "ui/panel_2/popup/popup_grp/popup_heroes/";

	[Fact]
	public void AScoutedCatIsAdoptedForGemsOrAnAdAndTheBoxesReRollForAnAd()
	{
		using (var game = new GameRun().ToLobby())
		{
			CatSlot[] kScout = game.kDef.kCatScoutArray;
			Assert.Equal(2, kScout[0].iGrade);
			Assert.Equal("img_new_cat_02", Host.Find("ui/UI_main/btn_new_01/img_box").GetComponent<UISprite>().spriteName);

			// A grade-2 cat costs 10 gems at the café's first rank.
			Assert.Contains("popup_new/cost/cash/text_count: 10", game.Do("click ui/UI_main/btn_new_01/img_box\nwait 1\nshow " + Grp + "popup_new"));
			// Here btn_no is the gem-paid adoption: 300 - 10 = 290 gems, a fourth cat, the scout
			// slot cleared to ID 0, its box hidden and a save written.
			game.Do("click " + Grp + "popup_new/btn_no\nwait 1");
			Assert.Equal(290, game.kDef.iUserGem);
			Assert.Equal(4, game.kDef.GetCatCount());
			Assert.Equal(0, kScout[0].iCatID);
			Assert.False(Host.Find("ui/UI_main/btn_new_01/img_box").activeSelf);
			Assert.NotNull(SavedGames.LoadString("neko_save"));

			// The second box's yes is the ad-paid choice, so gems stay at 290 while the count
			// reaches 5.
			game.Do("click ui/UI_main/btn_new_02/img_box\nwait 1\nclick " + Grp + "popup_new/btn_yes\nwait 1");
			Assert.Equal(290, game.kDef.iUserGem);
			Assert.Equal(5, game.kDef.GetCatCount());

			// A refresh draws a cat for every box, the emptied one included.
			game.Do("click ui/UI_main/btn_refresh\nwait 1");
			Assert.All(game.kDef.kCatScoutArray, c => Assert.NotEqual(0, c.iCatID));
			Assert.True(Host.Find("ui/UI_main/btn_new_01/img_box").activeSelf);
		}
	}

	[Fact]
	public void AScoutIsRefusedWhenTheWaitingRoomIsFullOrTheGemsShort()
	{
		using (var game = new GameRun().ToLobby())
		{
			// A slot count of 3 leaves no room beside the three starting cats.
			game.kDef.iCurrentSlotCnt = 3;
			Assert.Contains("[system] 待合室がいっぱいです。", game.Do("click ui/UI_main/btn_new_01/img_box\nwait 1\nclick " + Grp + "popup_new/btn_yes\nshow"));
			Assert.Equal(3, game.kDef.GetCatCount());

			game.kDef.iCurrentSlotCnt = 20;
			// 9 gems is below the 10-gem price, so nothing changes and the scout keeps its grade.
			game.kDef.iUserGem = 9;
			Assert.Contains("[system] ジェムが足りません。", game.Do("wait 2\nclick " + Grp + "popup_new/btn_no\nshow"));
			Assert.Equal(3, game.kDef.GetCatCount());
			Assert.Equal(9, game.kDef.iUserGem);
			Assert.Equal(2, game.kDef.kCatScoutArray[0].iGrade);
		}
	}

	[Fact]
	public void ScoutGradesAreDrawnByTheCafeRank()
	{
		using (var game = new GameRun().ToLobby())
		{
			// Indexed by grade, 0 to 5.
			int[] iCount = new int[6];
			for (int i = 0; i < 20; i++)
			{
				game.Do("click ui/UI_main/btn_refresh\nwait 0.2");
				foreach (CatSlot kCat in game.kDef.kCatScoutArray)
					iCount[kCat.iGrade]++;
			}
			// tb_scout 1000: 70% / 25% / 5%, no grade 4 or 5.
			Assert.Equal(0, iCount[4] + iCount[5]);
			// The order 1 > 2 > 3 follows the stated shares, tallied over 20 refreshes.
			Assert.True(iCount[1] > iCount[2] && iCount[2] > iCount[3]);

			// A third-rank café (tb_scout 3000) brings grades 4 and 5.
			game.CGame.Find_RoomArray(4).iRoomID = 4013;
			for (int i = 0; i < 20; i++)
			{
				game.Do("click ui/UI_main/btn_refresh\nwait 0.2");
				foreach (CatSlot kCat in game.kDef.kCatScoutArray)
					iCount[kCat.iGrade]++;
			}
			// The counts carry over from the first loop, which found no grade 4 or 5, so these
			// came from the third-rank draws.
			Assert.True(iCount[4] > 0 && iCount[5] > 0);
		}
	}

	[Fact]
	public void TheHeroesPopupListsLegendCatsAndShowsTheirStatsWhileHeld()
	{
		using (var game = new GameRun().ToLobby())
		{
			string shown = game.Do("click ui/panel_1/pos_top/top/lobby/btn_goal\nwait 1\nshow " + Heroes);
			Assert.Contains("page/text_page: 1 / 1", shown);
			Assert.Contains("list/list_01/bg_name/text_name: 光の英雄", shown);
			Assert.Contains("list/list_01/btn_buy/text_cost: 100", shown);
			Assert.Contains("list/list_06/bg_star/text_star: 5", shown);
			Assert.True(Host.Find(Heroes + "list/list_01/lock").activeSelf);

			// Pressing shows the info popup with the cat's stats; release hides it.
			shown = game.Do("press " + Heroes + "list/list_01\nshow ui");
			Assert.Contains("popup_info/text_rank_fruit: ", shown);
			Assert.Contains("popup_info/text_skill: ", shown);
			game.Do("release " + Heroes + "list/list_01");
			Assert.False(Host.Find("ui/panel_3/popup_info").activeSelf);
		}
	}

	[Fact]
	public void AHeroIsBoughtOnlyOnceUnlockedAndPaidFor()
	{
		using (var game = new GameRun().ToLobby())
		{
			// {0} picks the list entry; the script opens the popup, taps buy and confirms.
			const string Buy = "click ui/panel_1/pos_top/top/lobby/btn_goal\nwait 1\nclick " + Heroes + "list/{0}/btn_buy\nwait 1\nclick " + Grp + "popup_yesno/btn_yes\nwait 1";
			// Locked until a grade-2 cat has been raised.
			Assert.Contains("[system] 最高ランクが足りないのでまだ開けません。", game.Do(string.Format(Buy, "list_01") + "\nshow"));
			Assert.Equal(3, game.kDef.GetCatCount());

			// A largest grade of 5 unlocks list_01, bought for 100 material_01 (500 to 400), which
			// adds cat 102101.
			game.kDef.iLargestGrade = 5;
			game.Do("wait 2\n" + string.Format(Buy, "list_01"));
			Assert.Equal(400UL, game.kDef.iMaterial_01);
			Assert.Equal(4, game.kDef.GetCatCount());
			Assert.Equal(102101, game.kDef.FindCatSlot(game.kDef.iLastCatID).iCatID);

			// Short of honor: a message; short of material: nothing.
			Assert.Contains("[system] 名誉が足りません。", game.Do("wait 2\n" + string.Format(Buy, "list_05") + "\nshow"));
			game.kDef.iMaterial_03 = 99;
			// With only 99 material_03 nothing is bought, nothing is taken and no message is
			// shown.
			game.Do("wait 2\n" + string.Format(Buy, "list_03"));
			Assert.Equal(4, game.kDef.GetCatCount());
			Assert.Equal(99UL, game.kDef.iMaterial_03);
		}
	}
}
