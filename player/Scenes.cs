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

	// Scene 0: the manager (with its fader) and the Android manager.
	static void Boot()
	{
		GameObject manager = Make("CGameManager");
		manager.AddComponent<CGameManager>();
		manager.AddComponent<Fading>();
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

		GameObject comic = Make("m_comic", panel_2.transform);
		m_ComicBook kComic = comic.AddComponent<m_ComicBook>();
		kComic.iComic_max = 20;
		kComic.unlock_num = new ulong[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 };
		kComic.isUdate = true;
		comic.SetActive(true);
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
		kMain.CatGrp = Make("cat_grp").transform;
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
		root.SetActive(true);
		cam.SetActive(true);
		main.SetActive(true);
	}
}
