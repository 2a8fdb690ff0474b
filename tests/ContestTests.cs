/*
 * Drives the contest round of scene 3 through GameRun's host commands and then reads shown labels
 * and save fields. Each test reaches the quest from LoveRoomTests' finished fusion on floor 1,
 * opens it, and plays throws by clicking btn_left or btn_right according to which guide icon the
 * pot shows. Throw and ThrowOn poll the turn timer in 0.05 s waits before each click, so that no
 * throw lands at the end of a turn. The tests share the static Host and Application state, so they
 * rely on GameRun's assembly attribute to run one at a time.
 */
using UnityEngine;
using Xunit;

/// <summary>The contest (scene 3): a love floor's quest, the timed round, its reward and the way back.</summary>
public class ContestTests
{
	/// <summary>
	/// Both prefixes end in a slash so that child names can be appended directly.
	/// </summary>
	const string Quest = "ui/panel_1/popup/popup_grp/popup_quest/";
	const string Finish = "ui/panel_1/popup/popup_grp/popup_finish/";

	/// <summary>A finished fusion on floor 1, its quest asked and accepted (the tutorials seen): scene 3 shows the quest.</summary>
	static void ToQuest(GameRun game)
	{
		// ToFusionDone leaves the complete panel showing, and its quest button is what starts the
		// contest.
		LoveRoomTests.ToFusionDone(game);
		// Marking these tutorials as seen skips the npc dialogue that the first test clicks
		// through by hand.
		game.kDef.iTuto_Play = 1;
		game.kDef.iTuto_Event = 1;
		game.Do("click " + LoveRoomTests.Floor + "complete/quest/btn_quest\nwait 1\nclick " + LoveRoomTests.Popup + "popup_09/btn_yes\nwait 1");
	}

	[Fact]
	public void ARoundPaysItsTierAndTheLoveRoomOpensOnTheSlot()
	{
		using (var game = new GameRun())
		{
			LoveRoomTests.ToFusionDone(game);
			// The first press of the quest button runs the panel_2 npc tutorial, so the quest is
			// asked a second time before popup_09 is answered.
			game.Do("click " + LoveRoomTests.Floor + "complete/quest/btn_quest\nwait 1\n" + LoveRoomTests.Next);
			game.Do("click " + LoveRoomTests.Floor + "complete/quest/btn_quest\nwait 1\nclick " + LoveRoomTests.Popup + "popup_09/btn_yes\nwait 1");
			Assert.Equal(3, Application.loadedLevel);
			// Scene 3 opens with its own npc, whose next button is clicked twice before the quest
			// panel is read.
			game.Do("click ui/panel_1/npc/ani/btn_next\nwait 1\nclick ui/panel_1/npc/ani/btn_next\nwait 2");
			Assert.Contains(Quest + "quest/list_03/text_info: ", game.Do("show " + Quest));

			// The 8 s wait lets the round's opening pass before any throw is attempted.
			game.Do("click " + Quest + "btn_start\nwait 8");
			for (int i = 0; i < 10; i++)
				Throw(game, true);
			string shown = game.Do("wait 25\nshow " + Finish);
			// Ten throws of the asked kind reach the tier that pays x2.
			Assert.Contains(Finish + "list_02/text_count: x2", shown);

			game.Do("click " + Finish + "btn_x\nwait 2");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal(5, game.kMain.GetCurrentView());
			// After the round, iSucess_Quest_01 holds 3 and the quest index is back to 0, so the
			// quest is spent; the product 4201 count matches the x2 reward.
			Assert.Equal(3, game.kDef.iSucess_Quest_01);
			Assert.Equal(0, game.kDef.iLoveQuestIndex_01);
			Assert.Equal(2, game.kDef.GetCountProduct(4201));
			Assert.True(Host.Find(LoveRoomTests.Floor + "complete/finish/img_text_success").activeInHierarchy);
			Assert.Equal(4, game.kDef.MaxContestScore);

			// Claiming the complete panel clears iSucess_Quest_01 and yields a grade 2 cat as uid
			// 4.
			game.Do("click " + LoveRoomTests.Floor + "complete\nwait 8");
			Assert.Equal(0, game.kDef.iSucess_Quest_01);
			Assert.Equal(2, game.kDef.FindCatSlot(4).iGrade);
		}
	}

	/// <summary>Waits for a turn with over 1.5 s left, throws the kind the pot asks for (or the other) and lets it land.</summary>
	static string Throw(GameRun game, bool bAsked)
	{
		// The label text is compared as a string, so "0" or "1" sorts below "2" and the loop keeps
		// waiting.
		while (Host.Find("ui/UI_main/pot/text_time_turn").GetComponent<UILabel>().text.CompareTo("2") < 0)
			game.Do("wait 0.05");
		bool bFruit = Host.Find("ui/UI_main/guide/fruit").activeSelf;
		// bFruit == bAsked picks the fruit button; for example, on a coin turn with bAsked true
		// the comparison is false, so btn_right throws coins.
		return game.Do("click ui/UI_main/" + (bFruit == bAsked ? "btn_left" : "btn_right") + "\nwait 1.1\nshow ui/UI_main");
	}

	[Fact]
	public void OnlyTheKindThePotAsksForScoresAndTheLevelRisesAtItsScore()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			game.Do("click " + Quest + "btn_start\nwait 8");
			// The wrong kind leaves the score at 0; each right throw here adds 4, giving 4, 8, 12,
			// and the level shows 2 only at 12.
			Assert.Contains("score/text_score: 0", Throw(game, false));
			Assert.Contains("score/text_score: 4", Throw(game, true));
			Assert.Contains("pot/text_lv: 1", Throw(game, true));
			string shown = Throw(game, true);
			Assert.Contains("score/text_score: 12", shown);
			Assert.Contains("pot/text_lv: 2", shown);
		}
	}

	/// <summary>Waits for a fruit (or coin) turn with over 1.5 s left, throws fruit (or coins) and lets it land.</summary>
	static string ThrowOn(GameRun game, bool bFruitTurn, bool bFruit)
	{
		// Loops until the wanted icon is on, the other icon is off and the timer reads at least
		// "2".
		while (Host.Find("ui/UI_main/guide/fruit").activeSelf != bFruitTurn || Host.Find("ui/UI_main/guide/coin").activeSelf == bFruitTurn
			|| Host.Find("ui/UI_main/pot/text_time_turn").GetComponent<UILabel>().text.CompareTo("2") < 0)
			game.Do("wait 0.05");
		return game.Do("click ui/UI_main/" + (bFruit ? "btn_left" : "btn_right") + "\nwait 1.1\nshow ui/UI_main");
	}

	[Fact]
	public void AThrowOfTheOtherKindTakesItsValueOffAndDropsTheLevelBelowItsFloor()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			game.Do("click " + Quest + "btn_start\nwait 8");
			for (int i = 0; i < 3; i++)
				Throw(game, true);
			// After three right throws (12, level 2), throwing fruit on a coin turn takes 4 off,
			// giving 8, and drops the level back to 1.
			string shown = ThrowOn(game, false, true);
			Assert.Contains("score/text_score: 8", shown);
			Assert.Contains("pot/text_lv: 1", shown);
			Assert.Contains("pot/text_lv: 2", Throw(game, true));
			// One right throw restores level 2; throwing coins on a fruit turn then cuts the score
			// to 8 and the level to 1 again.
			shown = ThrowOn(game, true, false);
			Assert.Contains("score/text_score: 8", shown);
			Assert.Contains("pot/text_lv: 1", shown);
		}
	}

	[Fact]
	public void ARoundBelowTheFirstTierPaysNothingAndAnAdAddsABonusRound()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			// No throws are made, so the round ends with nothing scored.
			game.Do("click " + Quest + "btn_start\nwait 30");
			GameObject kContinue = Host.Find("ui/panel_1/popup/popup_grp/popup_continue");
			// Polls for up to 20 × 0.5 s until the continue offer appears.
			for (int i = 0; i < 20 && !kContinue.activeInHierarchy; i++)
				game.Do("wait 0.5");
			Assert.True(kContinue.activeInHierarchy);
			Assert.Contains("m_text_time_game: ", game.Do("click ui/panel_1/popup/popup_grp/popup_continue/btn_yes\nwait 5\nshow ui/UI_main"));
			// The bonus round runs out unplayed; iSucess_Quest_01 reads 1 and no 4201 product is
			// paid.
			game.Do("wait 15\nclick " + Finish + "btn_x\nwait 2");
			Assert.Equal(1, game.kDef.iSucess_Quest_01);
			Assert.Equal(0, game.kDef.GetCountProduct(4201));
		}
	}

	[Fact]
	public void TheTopTierSkipsTheContinueOfferAndPaysThree()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			game.Do("click " + Quest + "btn_start\nwait 8");
			// Up to 700 right-kind clicks at 0.05 s (about 35 s of game time), stopping once the
			// finish popup shows.
			for (int i = 0; i < 700 && !Host.Find(Finish).activeInHierarchy; i++)
				game.Do("click ui/UI_main/" + (Host.Find("ui/UI_main/guide/fruit").activeSelf ? "btn_left" : "btn_right") + "\nwait 0.05");
			Assert.False(Host.Find("ui/panel_1/popup/popup_grp/popup_continue").activeInHierarchy);
			game.Do("click " + Finish + "btn_x\nwait 2");
			Assert.Equal(4, game.kDef.iSucess_Quest_01);
			Assert.Equal(3, game.kDef.GetCountProduct(4201));
		}
	}

	[Fact]
	public void AnAdRerollsTheQuestOncePerVisit()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			int iFirst = game.kDef.iLoveQuestIndex_01;
			// The first reset picks another non-zero quest index; a second press in the same visit
			// is refused.
			game.Do("click " + Quest + "btn_reset\nwait 1");
			Assert.NotEqual(iFirst, game.kDef.iLoveQuestIndex_01);
			Assert.NotEqual(0, game.kDef.iLoveQuestIndex_01);
			Assert.Contains("not clickable now", game.Do("click " + Quest + "btn_reset"));
		}
	}

	[Fact]
	public void TheQuestNeedsThreeCats()
	{
		using (var game = new GameRun())
		{
			LoveRoomTests.ToFusionDone(game);
			game.kDef.iTuto_Play = 1;
			// Kicking cat 3 leaves two cats, so accepting the quest keeps the game in scene 2 and
			// shows text 400051.
			game.kDef.KickCat(game.kDef.FindCatSlot(3));
			string shown = game.Do("click " + LoveRoomTests.Floor + "complete/quest/btn_quest\nwait 1\nclick " + LoveRoomTests.Popup + "popup_09/btn_yes\nwait 0.5\nshow");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Contains("[system] " + game.CGame.GetText(400051), shown);
		}
	}

	[Fact]
	public void WithTooFewCatsTheSeatsAutoFillLeavesOneEmpty()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			// The cat is kicked after the quest shows, so the seat screen opens with the right
			// slot empty and no start button.
			game.kDef.KickCat(game.kDef.FindCatSlot(3));
			game.Do("click " + Quest + "btn_start\nwait 1");
			Assert.Equal(3, Application.loadedLevel);
			Assert.True(GameRun.Active("ui/UI_select/slot_right"));
			Assert.False(GameRun.Active("ui/UI_select/btn_start"));
		}
	}

	[Fact]
	public void LeavingTheSeatScreenKeepsTheQuestAndPaysNothing()
	{
		using (var game = new GameRun())
		{
			ToQuest(game);
			int iQuest = game.kDef.iLoveQuestIndex_01;
			// Closing the seat screen returns to scene 2 with the same quest index and no success
			// recorded.
			game.Do("click ui/UI_select/btn_x\nwait 2");
			Assert.Equal(2, Application.loadedLevel);
			Assert.NotEqual(0, iQuest);
			Assert.Equal(iQuest, game.kDef.iLoveQuestIndex_01);
			Assert.Equal(0, game.kDef.iSucess_Quest_01);
		}
	}
}
