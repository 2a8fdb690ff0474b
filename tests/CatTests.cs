/*
 * Drives the game through GameRun scripts, which are newline-separated touch, click, wait, key,
 * pause and show commands, and checks both the text that show returns for a UI path and the game's
 * data in kDef, kMain and the cat slots. Every test starts from RoomTests.Lobby, and most go on
 * through Grove. UI paths are built from the four path constants, and the waits give timed screens
 * and results time to finish before anything is asserted.
 */
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>A cat up close: its card, the zoom, play, customizing, sharing and the tap rewards.</summary>
public class CatTests
{
	const string Wait = "ui/panel_1/wait/pos_list/list/";
	const string Popup = "ui/panel_2/popup/popup_grp/";
	const string Zoom = "ui/panel_1/zoom/";
	const string Items = Zoom + "custom/item/pos_list/list/";

	/// <summary>The lobby, then the grove with the waiting cats placed; the first on cat_01.</summary>
	static GameRun Grove(out CatSlot kCat)
	{
		GameRun game = RoomTests.Lobby();
		// Produce opens the waiting list and btn_auto places the cats; kCat is read only after
		// this, once room 1 holds its user cat IDs.
		game.Do("click ui/UI_main/btn_produce\nwait 0.5\nclick " + Wait + "btn_auto\nwait 0.5");
		kCat = game.kDef.FindCatSlot(game.kDef.kRoomArray[1].iUserCatID[0]);
		return game;
	}

	/// <summary>
	/// Builds count click-and-wait pairs on the play button. The invariant culture keeps "0.3" from
	/// becoming "0,3" under a comma-decimal locale. For example, Taps(5, 0.3f) gives five taps
	/// spread over 1.5 seconds.
	/// </summary>
	static string Taps(int count, float every)
	{
		string taps = string.Empty;
		for (int i = 0; i < count; i++)
			taps += "click " + Zoom + "play/btn_play\nwait " + every.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
		return taps;
	}

	[Fact]
	public void TouchingAWaitingCatShowsItsCardUntilClosed()
	{
		using (var game = RoomTests.Lobby())
		{
			string shown = game.Do("touch " + Wait + "scroll/grid/0\nwait 0.5\nshow " + Popup + "popup_cat");
			// The expected texts come from the same slot the grid shows at index 0, read through
			// its CCatObject.
			CatSlot kCat = Host.Find(Wait + "scroll/grid/0").GetComponent<CCatObject>().GetCatSlot();
			Assert.Contains("popup_cat/bg_name/text_name: " + game.CGame.GetText_CatName(kCat.iCatNameID), shown);
			Assert.Contains("popup_cat/exp/text_lv: 1", shown);
			Assert.Contains("popup_cat/bg_lv/text_lv: " + kCat.iGrade, shown);
			Assert.Contains("bg_skill_01/text_skill: " + game.CGame.GetText_SkillName(kCat.iSkill_01), shown);
			Assert.Contains("state/img_icon_grove/text_grade: E", shown);

			game.Do("click " + Popup + "popup_cat/btn_x\nwait 0.5");
			Assert.False(Active(Popup + "popup_cat"));
			// Escape must close the card as well; this time it is opened from the second grid cat.
			game.Do("touch " + Wait + "scroll/grid/1\nwait 0.5\nkey escape\nwait 0.5");
			Assert.False(Active(Popup + "popup_cat"));
		}
	}

	[Fact]
	public void ACatIsZoomedByATapAndLeftByXOrEscape()
	{
		CatSlot kCat;
		using (var game = Grove(out kCat))
		{
			string shown = game.Do("touch cat_grp/cat_01\nwait 0.5\nshow " + Zoom);
			Assert.True(game.kMain.bZoom);
			Assert.Contains("custom/name/text_name: " + game.CGame.GetText_CatName(kCat.iCatNameID), shown);
			game.Do("click " + Zoom + "custom/pos_top/top/btn_x\nwait 0.5");
			Assert.False(Active(Zoom));
			Assert.Equal(2, kCat.iCatStatus);

			CatSlot kSecond = game.kDef.FindCatSlot(game.kDef.kRoomArray[1].iUserCatID[1]);
			shown = game.Do("touch cat_grp/cat_02\nwait 0.5\nshow " + Zoom);
			Assert.Contains("custom/name/text_name: " + game.CGame.GetText_CatName(kSecond.iCatNameID), shown);
			game.Do("click " + Zoom + "custom/pos_top/top/btn_x\nwait 0.5");

			game.Do("touch cat_grp/cat_01\nwait 0.5\nkey escape\nwait 0.5");
			Assert.False(Active(Zoom));
		}
	}

	[Fact]
	public void PlayWithoutTapsFailsWithoutReward()
	{
		CatSlot kCat;
		using (var game = Grove(out kCat))
		{
			// The three materials are summed as a baseline, so the check does not depend on which
			// material a play would pay.
			ulong iMaterial = game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03;
			game.Do("touch cat_grp/cat_01\nwait 0.5\nclick " + Zoom + "main/btn_play\nwait 1");
			Assert.Contains("play/text_time: 2", game.Do("show " + Zoom + "play"));
			Assert.Equal((int)CAT_STATUS.PLAY, kCat.iCatStatus);
			// With no taps, the result reads Fail 12.5 seconds later.
			Assert.Contains("play/text_time: Fail", game.Do("wait 12.5\nshow " + Zoom + "play"));
			// Once the result is over, no material and no happy cooldown may have been given, and
			// the zoom is back on its main view.
			game.Do("wait 2.3");
			Assert.Equal(iMaterial, game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03);
			Assert.Equal(string.Empty, kCat.sHappyCoolTime);
			Assert.True(Active(Zoom + "main"));
			Assert.False(Active(Zoom + "play"));
		}
	}

	[Fact]
	public void SomeTapsAreGoodManyExcellentAndThenTheCatIsHappy()
	{
		CatSlot kCat;
		using (var game = Grove(out kCat))
		{
			int iGet = game.CGame.kTable.GetTableInfo_cat(kCat.iCatID).iGetMaterialCnt;
			ulong iMaterial = game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03;
			// The 3.1-second wait comes before tapping starts.
			game.Do("touch cat_grp/cat_01\nwait 0.5\nclick " + Zoom + "main/btn_play\nwait 3.1");
			Assert.Contains("play/text_time: Good", game.Do(Taps(5, 0.3f) + "wait 8.5\nshow " + Zoom + "play"));
			game.Do("wait 2.5");
			// A Good result pays the cat table's iGetMaterialCnt once.
			Assert.Equal(iMaterial + (ulong)iGet, game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03);
			Assert.NotEqual(string.Empty, kCat.sHappyCoolTime);
			// During the cooldown, another play is refused with the Happy! message.
			Assert.Contains("[system] Happy!", game.Do("click " + Zoom + "main/btn_play\nshow"));

			// Clearing the cooldown lets a second play start on the same cat.
			kCat.sHappyCoolTime = string.Empty;
			game.Do("wait 1.6\nclick " + Zoom + "main/btn_play\nwait 3.1");
			Assert.Contains("play/text_time: Excellent", game.Do(Taps(64, 0.1f) + "wait 0.6\nshow " + Zoom + "play"));
			game.Do("wait 2.5");
			// The total is the baseline plus three times iGet, so Excellent paid twice iGet. For
			// example, with iGet 5: +5 for Good, then +10 for Excellent, 15 in all.
			Assert.Equal(iMaterial + (ulong)iGet * 3, game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03);
		}
	}

	[Fact]
	public void FreeItemsApplyAtOncePaidOnesAfterYesAndStayUnlocked()
	{
		CatSlot kCat;
		using (var game = Grove(out kCat))
		{
			CGameDef kDef = game.kDef;
			// The body tab lists three face items, whose cost labels are text 400063, 10 and 20.
			string shown = game.Do("touch cat_grp/cat_01\nwait 0.5\nclick " + Items + "btn_tap_body\nwait 0.2\nshow " + Items);
			Assert.Contains("grid/face_item(Clone)/cost/text_count: " + game.CGame.GetText(400063), shown);
			Assert.Contains("grid/face_item(Clone)/cost/text_count: 10", shown);
			Assert.Contains("grid/face_item(Clone)/cost/text_count: 20", shown);
			Assert.Contains("list/text_count: 0/3", shown);

			// Item 0 applies on Apply alone and leaves 13001 unlocked.
			game.Do("click " + Items + "scroll/grid/face_item(Clone)[0]\nclick " + Zoom + "custom/btn_apply\nwait 2");
			Assert.Equal(13001, kCat.iCustom_01);
			Assert.False(kDef.bNeedUnlockCustomItem(13001));

			// Item 1 shows a cost of -10; Apply alone changes nothing until the yes button of the
			// popup is pressed.
			Assert.Contains("custom/cost/cash/text_count: -10", game.Do("click " + Items + "scroll/grid/face_item(Clone)[1]\nshow " + Zoom + "custom/cost"));
			game.Do("click " + Zoom + "custom/btn_apply\nwait 0.2");
			Assert.Equal(13001, kCat.iCustom_01);
			game.Do("click " + Popup + "popup_yesno/btn_yes\nwait 2");
			Assert.Equal(13002, kCat.iCustom_01);
			// The 10 spent leaves 290 gems.
			Assert.Equal(290, kDef.iUserGem);

			// On the head tab, item 0 with the hair colour button sets both iCustom_02 and
			// iModelID_07.
			game.Do("click " + Items + "btn_tap_head\nwait 0.2\nclick " + Items + "scroll/grid/face_item(Clone)[0]\nclick " + Zoom + "custom/btn_hair/btn_color");
			game.Do("click " + Zoom + "custom/btn_apply\nwait 2");
			Assert.Equal(16001, kCat.iCustom_02);
			Assert.Equal(12002, kCat.iModelID_07);

			// After pause and Restart, the bought 13002 is still unlocked and the never-bought
			// 13003 still needs unlocking.
			game.Do("pause");
			game.Restart();
			game.Do("wait 0.1");
			Assert.False(game.kDef.bNeedUnlockCustomItem(13002));
			Assert.True(game.kDef.bNeedUnlockCustomItem(13003));
		}
	}

	[Fact]
	public void ItemsPaidInGemsOrHonorAreRefusedWhenShort()
	{
		CatSlot kCat;
		using (var game = Grove(out kCat))
		{
			game.Do("touch cat_grp/cat_01\nwait 0.5\nclick " + Items + "btn_tap_body\nwait 0.2");
			game.Do("click " + Items + "scroll/grid/face_item(Clone)[2]");
			// Item 2 is refused with text 100014 on the starting funds, and no custom item is set.
			Assert.Contains("[system] " + game.CGame.GetText(100014), game.Do("click " + Zoom + "custom/btn_apply\nshow"));
			Assert.Equal(0, kCat.iCustom_01);

			// Nine gems is one short of item 1's 10, and 20 fame exactly covers item 2's 20.
			game.kDef.iFamePoint = 20;
			game.kDef.iUserGem = 9;
			// The 1.6-second wait comes between one system message and the next click.
			game.Do("wait 1.6\nclick " + Items + "scroll/grid/face_item(Clone)[1]");
			Assert.Contains("[system] " + game.CGame.GetText(100004), game.Do("click " + Zoom + "custom/btn_apply\nshow"));
			Assert.Equal(0, kCat.iCustom_01);
			game.Do("wait 1.6\nclick " + Items + "scroll/grid/face_item(Clone)[2]\nclick " + Zoom + "custom/btn_apply\nwait 0.2\nclick " + Popup + "popup_yesno/btn_yes\nwait 0.5");
			Assert.Equal(13003, kCat.iCustom_01);
			// Item 2 took all 20 fame, leaving 0.
			Assert.Equal(0UL, game.kDef.iFamePoint);
		}
	}

	[Fact]
	public void TheCardIsSharedWithItsScreenshot()
	{
		using (var game = RoomTests.Lobby())
		{
			// SocialConnector.shares is static and may already hold entries, so the count is taken
			// as a baseline and the new share is read at that index.
			int iShares = SocialConnector.shares.Count;
			game.Do("touch " + Wait + "scroll/grid/0\nwait 0.5\nclick " + Popup + "popup_cat/m_btn_share\nwait 0.2");
			Assert.Equal(iShares + 1, SocialConnector.shares.Count);
			Assert.Equal(Application.persistentDataPath + "/image.png", SocialConnector.shares[iShares].imagePath);
			Assert.Contains("play.google.com", SocialConnector.shares[iShares].url);
		}
	}

	[Fact]
	public void AHappyCatsIconGivesMaterialAndHealth()
	{
		CatSlot kCat;
		using (var game = Grove(out kCat))
		{
			// One second in, the resource counter shows +iProduceFoodHour_Cur for cat_01.
			Assert.Contains("resource_get/count_cat_01/ani/text_count: +" + kCat.iProduceFoodHour_Cur, game.Do("wait 1\nshow ui/panel_1/resource_get"));
			kCat.fAccidentPer = 0;
			// HP is set to 1 so that the touch's refill to iMax_Hp can be seen.
			kCat.iHp_Cur = 1;
			game.Do("wait 2");
			Assert.True(kCat.iHappyCount > 0);
			Assert.True(Active("feels/feel_01/img_happy"));

			ulong iMaterial = game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03;
			// Touching the happy icon resets iHappyCount and refills HP at once.
			game.Do("touch feels/feel_01/img_happy");
			Assert.Equal(0, kCat.iHappyCount);
			Assert.Equal(kCat.iMax_Hp, kCat.iHp_Cur);
			// 3.1 seconds later the feel icon is gone and the total material has risen.
			game.Do("wait 3.1");
			Assert.False(Active("feels/feel_01"));
			Assert.True(game.kDef.iMaterial_01 + game.kDef.iMaterial_02 + game.kDef.iMaterial_03 > iMaterial);
		}
	}
}
