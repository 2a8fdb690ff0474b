/*
 * Covers the lobby of scene 2 and its popups through host commands, checking labels, view numbers,
 * sprites, textures and save fields. Lobby runs TutorialTests.WalkTutorial once after ToLobby, so
 * each test starts past the first-visit dialogue. Restart keeps the temporary save directory,
 * which is how the option and reset tests see what persists between boots. Coupon enters a code in
 * the options popup and returns what was shown while the system message is still up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
	const string Top = "ui/panel_1/pos_top/top";
	const string List = "ui/panel_1/wait/pos_list/list";
	const string Option = "ui/panel_2/popup/popup_grp/popup_option";
	const string YesNo = "ui/panel_2/popup/popup_grp/popup_yesno";

	// The lobby past its first-visit tutorial.
	static GameRun Lobby(GameRun game)
	{
		// ToLobby returns the same GameRun, so Do chains straight onto it.
		game.ToLobby().Do(TutorialTests.WalkTutorial);
		return game;
	}

	static string[] Levels()
	{
		// Cast<Transform> walks the grid's children in their transform order and reads each
		// entry's text_lv label.
		return Host.Find(List + "/scroll/grid").transform.Cast<Transform>().Select(t => t.Find("text_lv").GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void TheLobbyShowsTheResourcesTheRoomsAndTheWaitingCatsInOrder()
	{
		using (var game = new GameRun())
		{
			string shown = Lobby(game).Do("show ui");
			Assert.Contains("resource/text_fruit: 5.000K", shown);
			Assert.Contains("resource/text_coin: 5.000K", shown);
			Assert.Contains("resource/text_cash: 300", shown);
			// Three waiting cats out of 20 seats, listed by uid as 3, 2, 1.
			Assert.Contains("btn_slot/text_count: 3 / 20", shown);
			Assert.Contains("UI_main/btn_promote/progress/ani/text_count: 0/6", shown);
			Assert.Contains("UI_main/btn_produce/progress/ani/text_count: 0/4", shown);
			Assert.Equal(new[] { 3, 2, 1 }, Host.Find(List + "/scroll/grid").transform.Cast<Transform>().Select(t => t.GetComponent<CCatObject>().GetCatSlot().iUID));

			// The level edits give the list distinct levels (3, 2 and the first cat's), so each
			// sort order can be told apart.
			game.kDef.kCatArray[1].iLevel = 3;
			game.kDef.kCatArray[2].iLevel = 2;
			// The first sort button steps the key uid, grade, level; the second turns the direction.
			game.Do("click " + List + "/btn_sort_01");
			Assert.Equal(new[] { "3", "2", "1" }, Levels());
			Assert.True(Host.Find(List + "/btn_sort_01/text_lv").activeSelf);
			game.Do("click " + List + "/btn_sort_02");
			Assert.Equal(new[] { "1", "2", "3" }, Levels());

			Animation kList = Host.Find(List).GetComponent<Animation>();
			game.Do("click " + List + "/btn_tap_cat");
			// Each press of btn_tap_cat toggles the list between its close and open clips.
			Assert.Equal("list_close", kList.playing);
			game.Do("click " + List + "/btn_tap_cat");
			Assert.Equal("list_open", kList.playing);
		}
	}

	[Fact]
	public void TheRoomButtonsTheArrowsAndTheBackKeyMoveBetweenTheRooms()
	{
		using (var game = new GameRun())
		{
			Lobby(game).Do("click ui/UI_main/btn_produce\n" + TutorialTests.WalkTutorial);
			Assert.Equal(2, game.kMain.GetCurrentView());
			Assert.Contains("building/text_name: 果樹園", game.Do("show " + Top));
			// Next from view 2 goes to 3; previous twice then reaches 5, and next from 5 returns
			// to 2, so the order wraps.
			game.Do("click " + Top + "/building/btn_next\nwait 0.6");
			Assert.Equal(3, game.kMain.GetCurrentView());
			game.Do("click " + Top + "/building/btn_previous\nwait 0.6\nclick " + Top + "/building/btn_previous\nwait 0.6\n" + TutorialTests.WalkTutorial);
			Assert.Equal(5, game.kMain.GetCurrentView());
			// The love room has two floor stances.
			game.Do("click " + Top + "/img_arrow_up\nwait 0.6");
			Assert.Equal(2, game.kMain.FloorStance);
			game.Do("click " + Top + "/img_arrow_down\nwait 0.6");
			Assert.Equal(1, game.kMain.FloorStance);
			game.Do("click " + Top + "/building/btn_next\nwait 0.6");
			Assert.Equal(2, game.kMain.GetCurrentView());
			// Back in the lobby from a room for the first time, the quest icon's tutorial shows.
			game.Do("click " + Top + "/btn_x\n" + TutorialTests.WalkTutorial);
			Assert.Equal(1, game.kMain.GetCurrentView());

			// The escape right after opening the explorer doesn't ask to quit; 0.5 s later, a
			// second escape does.
			game.Do("click ui/UI_main/btn_explorer\nkey escape");
			Assert.Equal(1, game.kMain.GetCurrentView());
			Assert.DoesNotContain("popup_yesno", game.Do("show ui/panel_2"));
			Assert.Contains("popup_yesno/text_question: ゲームを終了しますか?", game.Do("wait 0.5\nkey escape\nshow ui/panel_2"));
			Assert.False(Application.quitRequested);
			game.Do("click " + YesNo + "/btn_yes");
			// Quitting is only requested once yes is clicked.
			Assert.True(Application.quitRequested);
		}
	}

	[Fact]
	public void TheYesNoPopupsNoCancelsAndTheSystemPopupBlocksTapsUntilItCloses()
	{
		using (var game = new GameRun())
		{
			// No closes the quit question without quitting, and the next escape asks it again.
			Lobby(game).Do("key escape\nclick " + YesNo + "/btn_no\nwait 1");
			Assert.False(Application.quitRequested);
			Assert.Contains("popup_yesno/text_question: ゲームを終了しますか?", game.Do("key escape\nshow ui/panel_2"));

			// The lamp's fifth tap gives the event gems, told by the system popup.
			string lamp = string.Concat(Enumerable.Repeat("click ui/UI_main/effect/btn_ramp\n", 5));
			Assert.Contains("[system] イベント報酬でジェムを100個もらいました!", game.Do(lamp + "show"));
			// The lamp's event raises gems from 300 to 400.
			Assert.Equal(400, game.kDef.iUserGem);
			Assert.Contains("not clickable now", game.Do("click " + Top + "/lobby/btn_option"));
			// After 1.5 s the system popup is gone, and btn_no closes the quit question that is
			// still open.
			string shown = game.Do("wait 1.5\nshow\nclick " + YesNo + "/btn_no");
			Assert.DoesNotContain("[system]", shown);
			Assert.DoesNotContain("not clickable", shown);
		}
	}

	[Fact]
	public void TheOptionsSwitchMusicAndSoundKeepThemAndResetTheGame()
	{
		using (var game = new GameRun())
		{
			Lobby(game).Do("click " + Top + "/lobby/btn_option\nclick " + Option + "/sound/btn_bgm\nclick " + Option + "/sound/btn_sound");
			CSndManager kSnd = game.CGame.kSndManager;
			Assert.Equal(0f, kSnd.kBgm.GetComponent<AudioSource>().volume);
			Assert.Equal(0f, kSnd.fVolume_fx);
			// Turning sound off also swaps the button sprite.
			Assert.Equal("img_icon_hungry", Host.Find(Option + "/sound/btn_sound").GetComponent<UISprite>().spriteName);
			game.kDef.iUserGem = 999;
			// The gem change is saved by quitting through the yes/no popup before the restart.
			game.Do("click " + Option + "/btn_x\nwait 0.2\nkey escape\nclick " + YesNo + "/btn_yes");

			game.Restart();
			Lobby(game).Do("click " + Top + "/lobby/btn_option");
			Assert.Equal(999, game.kDef.iUserGem);
			Assert.Equal(0f, game.CGame.kSndManager.fVolume_bgm);
			Assert.Equal(0f, game.CGame.kSndManager.fVolume_fx);
			// No on popup_06 keeps the game; yes requests a quit, and after the restart the save
			// is fresh, with 300 gems and the npc tutorial showing again.
			game.Do("click " + Option + "/btn_reset\nclick ui/panel_2/popup/popup_grp/popup_06/btn_no\nwait 1");
			Assert.False(Application.quitRequested);
			game.Do("click " + Top + "/lobby/btn_option\nclick " + Option + "/btn_reset\nclick ui/panel_2/popup/popup_grp/popup_06/btn_yes");
			Assert.True(Application.quitRequested);

			game.Restart();
			game.ToLobby();
			Assert.Equal(300, game.kDef.iUserGem);
			Assert.True(Host.Find("ui/panel_2/npc").activeSelf);
		}
	}

	static string Coupon(GameRun game, string code)
	{
		// show runs before the 1.6 s wait, so the system message is captured while it is still
		// open.
		return game.Do("click " + Top + "/lobby/btn_option\ntype " + Option + "/coupon/bg_coupon/text_code " + code + "\nclick " + Option + "/coupon/btn_ok\nshow\nwait 1.6");
	}

	[Fact]
	public void AnEventCouponGivesItsRewardOnce()
	{
		using (var game = new GameRun())
		{
			Lobby(game);
			// Typed in lower case: the code is read upper-cased.
			Assert.Contains("[system] クーポンを使いました!", Coupon(game, "12ab01c341a"));
			// The accepted coupon adds 100 gems and closes the options popup.
			Assert.Equal(400, game.kDef.iUserGem);
			Assert.False(Host.Find(Option).activeSelf);
			// A second code is reported as used, and gems stay unchanged.
			Assert.Contains("[system] 使用済みのクーポンです。", Coupon(game, "99XY01Z001G"));
			Assert.Equal(400, game.kDef.iUserGem);

			Assert.Contains("[system] クーポンを使いました!", Coupon(game, "12AB02C341A"));
			// This coupon adds a cat: uid 4 with id 201001, which also appears in the waiting
			// grid.
			Assert.Equal(4, game.kDef.GetCatCount());
			Assert.Equal(201001, game.kDef.kCatArray.First(k => k.iUID == 4).iCatID);
			Assert.Equal(4, Host.Find(List + "/scroll/grid").transform.childCount);
		}
	}

	[Theory]
	[InlineData("12AB01C341")]		// ten characters
	[InlineData("1AAB01C341A")]		// a letter where the first digits go
	[InlineData("12AB01C34AA")]		// a letter in the coupon index
	[InlineData("12AB#1C341A")]		// a symbol in the number
	[InlineData("12AB01C34#A")]		// a symbol in the coupon index
	[InlineData("12AB01C341H")]		// the last letter past G
	[InlineData("12AB00C341A")]		// number 0
	public void AMalformedCouponIsInvalid(string code)
	{
		using (var game = new GameRun())
		{
			// Each malformed code must leave the starting 300 gems untouched.
			Assert.Contains("[system] 無効なクーポンです。", Coupon(Lobby(game), code));
			Assert.Equal(300, game.kDef.iUserGem);
		}
	}

	[Fact]
	public void APopupCutShortByAPauseStillGivesBackTheInput()
	{
		using (var game = new GameRun())
		{
			// The pause and resume fall while the coupon's system popup is up; afterwards, taps
			// must work again.
			Lobby(game).Do("click " + Top + "/lobby/btn_option\ntype " + Option + "/coupon/bg_coupon/text_code 12AB01C341A\nclick " + Option + "/coupon/btn_ok\nwait 0.5\npause\nresume\nwait 2");
			Assert.DoesNotContain("[system]", game.Do("show"));
			Assert.DoesNotContain("not clickable", game.Do("click " + Top + "/btn_quest\nwait 1"));
			Assert.True(GameRun.Active("ui/panel_2/popup/popup_grp/popup_quest"));
		}
	}

	[Fact]
	public void AFullWaitingRoomRefusesEvenAGemCoupon()
	{
		using (var game = new GameRun())
		{
			Lobby(game);
			// The label read "3 / 20" and three cats are waiting, so this sets the capacity to
			// exactly those three.
			game.kDef.iCurrentSlotCnt = 3 - game.kDef.iSlotExpansionCnt;
			Assert.Contains("[system] 待合室がいっぱいです。", Coupon(game, "12AB01C341A"));
			Assert.Equal(300, game.kDef.iUserGem);
		}
	}

	[Fact]
	public void TheHelpBookTurnsItsPagesAndChapters()
	{
		using (var game = new GameRun())
		{
			const string Help = "ui/panel_2/help/popup_grp";
			Lobby(game).Do("click " + Top + "/btn_help");
			UITexture kPage = Host.Find(Help + "/img_guide").GetComponent<UITexture>();
			Assert.Equal("guide_jp_1001", kPage.mainTexture.name);
			// Previous on the first page stays at 1001; two nexts run into chapter 2's first page.
			game.Do("click " + Help + "/btn_previous");
			Assert.Equal("guide_jp_1001", kPage.mainTexture.name);
			game.Do("click " + Help + "/btn_next\nclick " + Help + "/btn_next");
			Assert.Equal("guide_jp_2001", kPage.mainTexture.name);
			// Tab 5 and two nexts end on 5002; two previouses cross back into chapter 4 at 4001.
			game.Do("click " + Help + "/btn_tap_05\nclick " + Help + "/btn_next\nclick " + Help + "/btn_next");
			Assert.Equal("guide_jp_5002", kPage.mainTexture.name);
			game.Do("click " + Help + "/btn_previous\nclick " + Help + "/btn_previous");
			Assert.Equal("guide_jp_4001", kPage.mainTexture.name);
			game.Do("key escape");
			Assert.False(Host.Find("ui/panel_2/help").activeSelf);
			// Closed, the back key goes back to asking to quit.
			Assert.Contains("popup_yesno/text_question", game.Do("key escape\nshow ui/panel_2"));
		}
	}

	[Fact]
	public void TheComicBookOpensTheChaptersTheFameHasUnlocked()
	{
		using (var game = new GameRun())
		{
			const string Comic = "ui/panel_2/m_comic/popup_grp";
			Lobby(game);
			// A fame of 15 opens the first two chapters: button 2 shows comic_03 and button 3 is
			// locked.
			game.kDef.iFameExp = 15;
			game.Do("click " + Top + "/lobby/m_btn_comic");
			Assert.True(Host.Find("ui/panel_2/m_comic").activeSelf);
			UITexture kPage = Host.Find(Comic + "/main_comic_1").GetComponent<UITexture>();
			Assert.Equal("comic_01", kPage.mainTexture.name);
			Assert.Equal("comic_03", Host.Find(Comic + "/btn_tap_02/img_icon").GetComponent<UITexture>().mainTexture.name);
			Assert.Equal("comic_lock", Host.Find(Comic + "/btn_tap_03/img_icon").GetComponent<UITexture>().mainTexture.name);
			game.Do("click " + Comic + "/btn_next");
			Assert.Equal("comic_03", kPage.mainTexture.name);
			// Neither a further next nor the locked third button moves past comic_03.
			game.Do("click " + Comic + "/btn_next\nclick " + Comic + "/btn_tap_03");
			Assert.Equal("comic_03", kPage.mainTexture.name);
			game.Do("click " + Comic + "/btn_tap_01");
			Assert.Equal("comic_01", kPage.mainTexture.name);
			game.Do("key escape");
			Assert.False(Host.Find("ui/panel_2/m_comic").activeSelf);
		}
	}

	[Fact]
	public void AComingSoonChapterLeavesTheBookOnTheChapterShown()
	{
		using (var game = new GameRun())
		{
			const string Comic = "ui/panel_2/m_comic/popup_grp";
			Lobby(game);
			// A book of three chapters: buttons 4 to 10 are coming soon.
			Host.Find("ui/panel_2/m_comic").GetComponent<m_ComicBook>().iComic_max = 6;
			// A fame of 90 is used so that fame does not stop the chapters the book holds; button
			// 5 shows Coming Soon and leaves the page unchanged.
			game.kDef.iFameExp = 90;
			game.Do("click " + Top + "/lobby/m_btn_comic\nclick " + Comic + "/btn_tap_02");
			UITexture kPage = Host.Find(Comic + "/main_comic_1").GetComponent<UITexture>();
			Assert.Equal("comic_03", kPage.mainTexture.name);
			Assert.Equal("Coming\nSoon", Host.Find(Comic + "/btn_tap_05/text").GetComponent<UILabel>().text);
			game.Do("click " + Comic + "/btn_tap_05");
			Assert.Equal("comic_03", kPage.mainTexture.name);
			game.Do("click " + Comic + "/btn_previous");
			Assert.Equal("comic_01", kPage.mainTexture.name);
		}
	}
}
