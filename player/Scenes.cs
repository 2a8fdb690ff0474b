using UnityEngine;

/// <summary>
/// What the game's four scenes hold, as the host builds them: each scene's objects are made
/// inactive, given the components and inspector values the scene sets, then activated.
/// Everything else the scripts look up by name is a blank placeholder made on demand.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, Boot);
		Engine.RegisterScene(1, Title);
		Engine.RegisterScene(2, MainGame);
		Engine.RegisterScene(3, Event);
	}

	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = GameObject.Placeholder(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	// Scene 0: the manager (with its fader and the AppLovin loader) and the Android manager.
	static void Boot()
	{
		GameObject manager = Make("CGameManager");
		manager.AddComponent<CGameManager>();
		manager.AddComponent<Fading>();
		manager.AddComponent<ApplovinLoader>();
		GameObject android = Make("AndroidManager");
		android.AddComponent<AndroidManager>();
		android.SetActive(true);
		manager.SetActive(true);
	}

	// Scene 1: the title with its banner.
	static void Title()
	{
		GameObject title = Make("title");
		_SceneTitle kTitle = title.AddComponent<_SceneTitle>();
		kTitle.BannerPanel = Make("banner");
		kTitle.ClosePanelBtn = Make("btn_close", kTitle.BannerPanel.transform);
		kTitle.BannerLink = Make("btn_link", kTitle.BannerPanel.transform);
		kTitle.ClosePanelBtn.SetActive(true);
		kTitle.BannerLink.SetActive(true);
		title.SetActive(true);
	}

	// Scene 2: the main game, its NGUI root, the cats' group and the touch manager.
	static void MainGame()
	{
		GameObject root = Make("ui");
		GameObject panel_1 = Make("panel_1", root.transform);
		GameObject panel_2 = Make("panel_2", root.transform);
		panel_1.SetActive(true);
		panel_2.SetActive(true);
		// The tutorial NPC, the help and comic books and the options popup wait hidden until opened.
		Make("npc", panel_2.transform).AddComponent<Tutorial>();
		Make("help", panel_2.transform).AddComponent<HelpBook>();
		GameObject popup = Make("popup", panel_2.transform);
		GameObject option = Make("popup_option", Make("popup_grp", popup.transform).transform);
		option.transform.parent.gameObject.SetActive(true);
		popup.SetActive(true);
		// The cloud save button's caption follows the language (Localizing_Text).
		GameObject caption = Make("text", option.transform.Find("cloud/btn_save"));
		caption.AddComponent<Localizing_Text>().iTextIndex = 400061;
		caption.SetActive(true);
		// The shop's list holds its six rows (SetShopPopupPage walks the list's children).
		Transform shopList = popup.transform.Find("popup_grp/popup_shop/list");
		for (int i = 1; i <= 6; i++)
			shopList.Find("list_0" + i);
		// The fairy's gift waits hidden until the ad event brings it (Coroutine_EventAction), and
		// the gift, level-up and review popups until they are opened.
		panel_1.transform.Find("pos_top/gift/ani/btn_gift").gameObject.SetActive(false);
		foreach (string name in new[] { "popup_gift", "m_popup_levelup", "m_popup_review" })
			popup.transform.Find("popup_grp/" + name).gameObject.SetActive(false);

		GameObject comic = Make("m_comic", panel_2.transform);
		m_ComicBook kComic = comic.AddComponent<m_ComicBook>();
		kComic.iComic_max = 20;
		kComic.unlock_num = new ulong[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 };
		kComic.isUdate = true;
		GameObject comicState = Make("comic_state");
		mComicState kState = comicState.AddComponent<mComicState>();
		kState.iComic_max = kComic.iComic_max;
		kState.unlock_num = new int[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 };
		comicState.SetActive(true);

		GameObject feel = Make("feels");
		FeelUI[] kFeel = new FeelUI[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject f = Make("feel_0" + (i + 1), feel.transform);
			kFeel[i] = f.AddComponent<FeelUI>();
			f.SetActive(true);
		}
		feel.SetActive(true);

		GameObject camera = Make("Camera_Parent");
		GameObject cam = Make("Camera_0", camera.transform);
		cam.AddComponent<Camera>();
		cam.SetActive(true);
		GameObject touch = Make("touch");
		TouchManager kTouch = touch.AddComponent<TouchManager>();
		kTouch.cameraTarget = cam.GetComponent<Camera>();

		GameObject main = Make("main");
		_SceneMain kMain = main.AddComponent<_SceneMain>();
		kMain.nGui_Root = root.transform;
		kMain.kTouchManager = kTouch;
		kMain.CatGrp = new GameObject("cat_grp").transform;
		kMain.CatGrp.gameObject.SetActive(true);
		GameObject cover = Make("cover_grp");
		kMain.kCover = Make("cover", cover.transform);
		kMain.kCover.SetActive(true);
		cover.SetActive(true);
		kMain.Feel_01 = kFeel[0];
		kMain.Feel_02 = kFeel[1];
		kMain.Feel_03 = kFeel[2];
		kMain.Feel_04 = kFeel[3];
		kMain.Feel_05 = kFeel[4];
		kMain.Feel_06 = kFeel[5];
		kMain.count_cat_material = Make("count_cat_material");
		kMain.levelup_obj = Make("levelup", panel_1.transform);
		// The tags the scene gives what TouchManager hits: room cats, room floors, the waiting cats'
		// face (the grid's template) and the lobby's background, which lies away from the list. Their
		// parents are plain objects: a tap asks the parent for a FeelUI, which only the feels have.
		for (int i = 1; i <= 12; i++)
			kMain.CatGrp.Find("cat_" + i.ToString("00")).gameObject.tag = "Cat";
		foreach (string room in new[] { "UI_grove", "UI_under", "UI_cafe" })
		{
			GameObject grp = new GameObject("UI_grp");
			grp.transform.SetParent(root.transform.Find(room), false);
			for (int i = 1; i <= 3; i++)
				grp.transform.Find("floor_0" + i).gameObject.tag = "Floor";
		}
		Transform list = root.transform.Find("panel_1/wait/pos_list/list");
		list.Find("face_cat").gameObject.tag = "CatWait";
		GameObject grid = new GameObject("grid");
		grid.transform.SetParent(list.Find("scroll"), false);
		grid.AddComponent<UIGrid>();
		// The love rooms' two slots take a dropped cat on their bg; the slots are plain objects too.
		for (int i = 1; i <= 3; i++)
			foreach (string slot in new[] { "slot_01", "slot_02" })
			{
				GameObject kSlot = new GameObject(slot);
				kSlot.transform.SetParent(root.transform.Find("UI_love/UI_grp/floor_0" + i + "/love"), false);
				kSlot.transform.Find("bg").gameObject.tag = "LoveSlot";
			}
		Transform lobby = root.transform.Find("UI_main/bg/bg_01");
		lobby.gameObject.tag = "Lobby";
		lobby.localPosition = Vector3.up;

		root.SetActive(true);
		camera.SetActive(true);
		touch.SetActive(true);
		main.SetActive(true);
	}

	// Scene 3: the contest, with its cameras, NGUI root and cats.
	static void Event()
	{
		GameObject root = Make("ui");
		GameObject cam = Make("Camera_00");
		cam.AddComponent<Camera>();
		GameObject main = Make("event");
		_SceneEvent kEvent = main.AddComponent<_SceneEvent>();
		kEvent.Camera_00 = cam;
		kEvent.nGui_Root = root.transform;
		kEvent.CatBig_Parent = Make("cat_big_parent");
		kEvent.CatGrp = Make("cat_grp").transform;
		kEvent.CatBig_Parent.SetActive(true);
		kEvent.CatGrp.gameObject.SetActive(true);
		// The throw pools: as many fruit and coin shots as can fly at once.
		foreach (string pool in new[] { "fruit_grp", "coin_grp" })
			for (int i = 1; i <= 8; i++)
				Make("shot_0" + i, root.transform.Find("UI_main/shoot/" + pool));
		// The continue and finish popups wait hidden until the round ends.
		foreach (string popup in new[] { "popup_continue", "popup_finish" })
			root.transform.Find("panel_1/popup/popup_grp/" + popup).gameObject.SetActive(false);
		root.SetActive(true);
		cam.SetActive(true);
		main.SetActive(true);
	}
}
