/*
 * Checks the lobby after boot: the first-visit tutorial and that it shows only once, cut-ins
 * played from a script or a missing one, music switched by the promote room and back, timed
 * effects, and labels following the option language. Each test owns a GameRun in a using block and
 * steps it with text commands. Guide reads which page a tutorial shows, WalkTutorial taps through
 * a tutorial, and AttachCutIn gives a cut-in to play.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	const string Npc = "ui/panel_2/npc";
	// Both pages of a first-visit tutorial, each tapped once its input unlocks, then its closing.
	public const string WalkTutorial = "wait 1\nclick ui/panel_2/npc/ani/btn_next\nwait 1\nclick ui/panel_2/npc/ani/btn_next\nwait 1.5";

	/// <summary>
	/// Names the texture on the page's img_guide child, such as tuto_jp_10001, to tell which page
	/// is up.
	/// </summary>
	static string Guide(string path) { return Host.Find(path + "/ani/img_guide").GetComponent<UITexture>().mainTexture.name; }

	[Fact]
	public void TheFirstLobbyVisitWalksTutorial10001ToItsEndOnce()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			GameObject npc = Host.Find(Npc);
			Assert.True(npc.activeInHierarchy);
			Assert.Equal(1, game.kDef.iTuto_Lobby);
			Assert.Equal("tuto_jp_10001", Guide(Npc));
			// A tap while the page has just appeared is ignored.
			game.Do("click " + Npc + "/ani/btn_next");
			Assert.Equal("tuto_jp_10001", Guide(Npc));
			// After 1 s the tap is taken and moves to page 10002.
			game.Do("wait 1\nclick " + Npc + "/ani/btn_next");
			Assert.Equal("tuto_jp_10002", Guide(Npc));
			// The last tap starts the closing: 1 s on the panel is still active, 0.2 s more and it
			// is gone.
			game.Do("wait 1\nclick " + Npc + "/ani/btn_next\nwait 1");
			Assert.True(npc.activeInHierarchy);
			game.Do("wait 0.2");
			Assert.False(npc.activeInHierarchy);
			Assert.True(Host.Find("Camera_Parent/Camera_3").activeSelf);

			// A new run reaching the lobby again keeps the tutorial hidden.
			game.Restart();
			game.ToLobby();
			Assert.False(Host.Find(Npc).activeInHierarchy);
		}
	}

	// Nothing in the game plays a cut-in yet: it is attached as a scene would hold it.
	static CutInPlay AttachCutIn()
	{
		// Parenting, adding the component and setting ui_camera_root are all done while inactive,
		// so it is active only once ui_camera_root is set.
		GameObject go = GameObject.Placeholder("cutin");
		go.SetActive(false);
		go.transform.SetParent(Host.Find("ui/panel_2").transform, false);
		CutInPlay kCutIn = go.AddComponent<CutInPlay>();
		kCutIn.ui_camera_root = Host.Find("Camera_Parent");
		go.SetActive(true);
		return kCutIn;
	}

	// The shipped script plays to its end.
	[Fact]
	public void TheIntroCutInPlaysToItsEndWithKeyPresses()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			CutInPlay kCutIn = AttachCutIn();
			GameObject go = kCutIn.gameObject;
			int iResult = -1;
			// The callback stores the result code; it stays -1 until the cut-in ends.
			kCutIn.Play(kCutIn.sFilePath, r => iResult = r);

			Assert.Equal("bg_cafe", Host.Find("ui/panel_2/cutin/bg").GetComponent<UITexture>().mainTexture.name);
			Assert.Equal("cat_01", Host.Find("ui/panel_2/cutin/img_character1").GetComponent<UITexture>().mainTexture.name);
			string shown = game.Do("wait 1\nshow ui/panel_2/cutin");
			Assert.Contains("cutin/text_name: ナビ", shown);
			Assert.Contains("cutin/text: ネコカフェへようこそ!", shown);
			shown = game.Do("wait 1\nkey\nwait 1\nshow ui/panel_2/cutin");
			Assert.Contains("cutin/text: ネコたちをよろしくね。", shown);
			Assert.Equal(-1, iResult);
			// The last key starts the ending: at 0.9 s the object is active with no result, at 1.2
			// s it is off and the result is 0.
			game.Do("key\nwait 0.9");
			Assert.True(go.activeSelf);
			Assert.Equal(-1, iResult);
			game.Do("wait 0.3");
			Assert.False(go.activeSelf);
			Assert.Equal(0, iResult);
			// Faded out before the end.
			Assert.Equal(0f, Host.Find("ui/panel_2/cutin/bg").GetComponent<UITexture>().color.a);
		}
	}

	[Fact]
	public void ACutInWhoseScriptIsMissingFinishesAtOnce()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			CutInPlay kCutIn = AttachCutIn();
			GameObject go = kCutIn.gameObject;
			int iResult = -1;
			// With no script, Play has already called back with 0 and turned the object off when
			// it returns.
			kCutIn.Play("cutin/table/cutin_none", r => iResult = r);
			Assert.Equal(0, iResult);
			Assert.False(go.activeSelf);
		}
	}

	[Fact]
	public void TheLoveRoomSwitchesTheMusicAndTheLobbySwitchesItBack()
	{
		using (var game = new GameRun())
		{
			game.ToLobby().Do(WalkTutorial);
			CSndManager kSnd = game.CGame.kSndManager;
			Assert.Equal(10611, kSnd.kBgm.GetComponent<CSndInfo>().iSourceId);
			// The promote room shows its own first-visit tutorial, hence the second walk.
			game.Do("click ui/UI_main/btn_promote\n" + WalkTutorial);
			Assert.Equal(10411, kSnd.kBgm.GetComponent<CSndInfo>().iSourceId);
			Assert.Equal(kSnd.fVolume_bgm, kSnd.kBgm.GetComponent<AudioSource>().volume);
			// One looping sound only, so the new music took the old one's place.
			Assert.Single(kSnd.GetComponentsInChildren<CSndInfo>(), s => s.GetComponent<AudioSource>().loop);
			game.Do("key escape\nwait 1");
			Assert.Equal(10611, kSnd.kBgm.GetComponent<CSndInfo>().iSourceId);
			Assert.Single(kSnd.GetComponentsInChildren<CSndInfo>(), s => s.GetComponent<AudioSource>().loop);
		}
	}

	// As the cut-in's flash step plays it: a timed fx goes after its time, an untimed one stays.
	[Fact]
	public void AnFxIsRemovedAfterItsTime()
	{
		using (var game = new GameRun())
		{
			game.ToLobby();
			// The last argument is the lifetime: 1 s for the flash, 0 for the light, which stays.
			GameObject kFlash = CFxManager.Instance.PlayFx("fx/fx_cutin_flash", Vector3.zero, 1f);
			GameObject kLight = CFxManager.Instance.PlayFx("fx/fx_cutin_light", Vector3.zero, 0f);
			Assert.Equal("panel_1", kFlash.transform.parent.name);
			game.Do("wait 0.9");
			Assert.True(kFlash != null);
			game.Do("wait 0.2");
			// Unity's == counts a destroyed object as null.
			Assert.True(kFlash == null);
			Assert.True(kLight != null);
		}
	}

	[Fact]
	public void ALocalizedLabelFollowsTheLanguageChosenInTheOptions()
	{
		using (var game = new GameRun())
		{
			const string Option = "ui/panel_2/popup/popup_grp/popup_option";
			game.ToLobby().Do(WalkTutorial);
			string shown = game.Do("click ui/panel_1/pos_top/top/lobby/btn_option\nshow " + Option);
			Assert.Contains("btn_save/text: クラウドに保存しますか?", shown);
			// The open popup relabels at once, with no need to reopen it.
			shown = game.Do("click " + Option + "/language/btn_eng\nshow " + Option);
			Assert.Contains("btn_save/text: Save to the cloud?", shown);
			Assert.Equal(2, game.kDef.iLanguage);
			shown = game.Do("click " + Option + "/language/btn_kor\nshow " + Option);
			Assert.Contains("btn_save/text: 클라우드에 저장할까요?", shown);
		}
	}
}
