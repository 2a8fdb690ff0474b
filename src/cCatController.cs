using UnityEngine;
using System.Collections;

/// <summary>
/// The cat on screen. It shows its CatSlot: the model parts (tb_model names set on the part
/// renderers under "model"), the clips played by name on the body and tail Animations, the prop
/// dummies a tb_animation row asks for, the level-max fx and the attribute badge over the cat.
/// </summary>
public class cCatController : MonoBehaviour
{
	public Animation kAnimator;			// 몸통 애니메이션 (model)
	public Animation kTail_Animator;	// 꼬리 애니메이션 (model/tail)

	// iModelID_01..06 parts, children of "model"
	static readonly string[] sPartName = { "body", "face", "pattern", "tail", "ear", "head" };
	const string sModelPath = "cat/";	// 모델 텍스쳐 경로

	CatSlot kCat;

	// 커스텀 미리보기 : 01 color, 02 hair, 03 back, 04 tail, 05 hair color (model id)
	int iCustomID_01;
	int iCustomID_02;
	int iCustomID_03;
	int iCustomID_04;
	int iCustomID_05;

	Transform kModel;
	Renderer[] kPart = new Renderer[6];
	Renderer kBack;						// 등 아이템 (worn only)
	Renderer kHeadColor;
	Transform kDummyRoot;
	ArrayList kDummyOn = new ArrayList();	// dummies shown by the current animation
	GameObject kFxLvMax;
	Texture kFaceTexture;

	GameObject kAttrObj;
	GameObject kAttrCam;

	string sWorkAni = string.Empty;		// AutoPlayWork 가 고른 클립
	int iPlayAni = -1;					// PLAY_ANIMATION being shown, -1 = other
	bool bInit = false;

	void Awake()
	{
		Init();
	}

	// The callers set up cats that may never have been active, so every entry point binds first.
	void Init()
	{
		if (bInit)
			return;
		bInit = true;

		kModel = transform.FindChild("model");
		if (kAnimator == null)
			kAnimator = kModel.GetComponent<Animation>();

		for (int i = 0; i < sPartName.Length; i++)
			kPart[i] = kModel.FindChild(sPartName[i]).GetComponent<Renderer>();

		if (kTail_Animator == null)
			kTail_Animator = kPart[3].GetComponent<Animation>();

		kBack = kModel.FindChild("back").GetComponent<Renderer>();
		kHeadColor = kModel.FindChild("head_color").GetComponent<Renderer>();
		kDummyRoot = kModel.FindChild("dummy");
		kFxLvMax = transform.FindChild("fx_lvmax").gameObject;
	}

	void Update()
	{
		// The badge follows the cat like FollowNgui: same x/y a little above, z = 0.
		if (kAttrObj != null && kAttrCam != null && kAttrObj.activeSelf)
		{
			Vector3 targetpoint = transform.position;
			targetpoint.y = targetpoint.y + 0.3f * transform.localScale.y;
			targetpoint.z = 0;
			kAttrObj.transform.position = targetpoint;
		}
	}

	#region CatSlot
	public void SetCatSlot(CatSlot _kCat)
	{
		kCat = _kCat;
	}

	public CatSlot GetCatSlot()
	{
		return kCat;
	}
	#endregion

	#region Display
	// 고양이 모습 : the cat's own parts and worn items
	public void SetDisPlayCat()
	{
		Init();
		if (kCat == null)
			return;

		iCustomID_01 = kCat.iCustom_01;
		iCustomID_02 = kCat.iCustom_02;
		iCustomID_03 = kCat.iCustom_03;
		iCustomID_04 = kCat.iCustom_04;
		iCustomID_05 = kCat.iModelID_07;

		DisplayModel(iCustomID_01, iCustomID_02, iCustomID_03, iCustomID_04, iCustomID_05);
		LvMaxFx_Control();
		SetAttrSprite();
	}

	// 드래그 중인 고양이
	public void SetDisPlayCat_Touch()
	{
		SetDisPlayCat();
		kFxLvMax.SetActive(false);
		AnimationPlayNoDummy("drag");
	}

	// 팝업의 큰 고양이
	public void SetDisPlayCat_Big()
	{
		SetDisPlayCat();
		kFxLvMax.SetActive(false);
		AnimationPlayNoDummy("idle");
	}

	// 커스텀 미리보기 : the preview ids instead of the worn ones (0 = the model's own part)
	public void SetDisPlayCatCustomPreview()
	{
		Init();
		if (kCat == null)
			return;

		DisplayModel(iCustomID_01, iCustomID_02, iCustomID_03, iCustomID_04, iCustomID_05);
	}

	/// <summary>
	/// Parts 01..06 (body, face, pattern, tail, ear, head) from the cat's model ids. A worn item
	/// replaces its part: color -> body, tail -> tail, hair -> head; a back item has its own part.
	/// A head whose model has iColor 1 gets the colour layer tinted with the hex of _color;
	/// iShowEar 0 hides the ears.
	/// </summary>
	void DisplayModel(int _color_item, int _hair, int _back, int _tail, int _color)
	{
		int[] iModel = { kCat.iModelID_01, kCat.iModelID_02, kCat.iModelID_03, kCat.iModelID_04, kCat.iModelID_05, kCat.iModelID_06 };

		if (_color_item != 0) iModel[0] = _color_item;
		if (_tail != 0) iModel[3] = _tail;
		if (_hair != 0) iModel[5] = _hair;

		TableInfo_model kHeadT = GetModel(iModel[5]);
		TableInfo_model kColorT = GetModel(_color);

		if (kHeadT != null && kHeadT.iShowEar == 0)
			iModel[4] = 0;

		for (int i = 0; i < kPart.Length; i++)
			SetPart(kPart[i], iModel[i]);
		SetPart(kBack, _back);

		kFaceTexture = kPart[1].material.mainTexture;

		if (kHeadT != null && kHeadT.iColor == 1 && kColorT != null)
		{
			kHeadColor.gameObject.SetActive(true);
			kHeadColor.material.mainTexture = LoadTexture(kHeadT.sResourceName + "_color");
			kHeadColor.material.color = CGameManager.Instance.HexToColor(kColorT.sResourceName, 1.0f);
		}
		else
		{
			kHeadColor.gameObject.SetActive(false);
		}
	}

	void SetPart(Renderer _part, int _modelID)
	{
		TableInfo_model kModelT = GetModel(_modelID);
		if (kModelT == null)
		{
			_part.gameObject.SetActive(false);
			return;
		}
		_part.gameObject.SetActive(true);
		_part.material.mainTexture = LoadTexture(kModelT.sResourceName);
	}

	TableInfo_model GetModel(int _modelID)
	{
		if (_modelID == 0)
			return null;
		return CGameManager.Instance.kTable.GetTableInfo_model(_modelID);
	}

	Texture LoadTexture(string _name)
	{
		return (Texture)Resources.Load(sModelPath + _name, typeof(Texture2D));
	}

	public void TurnFoward()
	{
		Init();
		kModel.localRotation = Quaternion.identity;
	}

	// 등, 꼬리 아이템을 보여준다
	public void TurnBack()
	{
		Init();
		kModel.localRotation = Quaternion.Euler(0, 180, 0);
	}

	// 만렙 이펙트
	public void LvMaxFx_Control()
	{
		Init();
		kFxLvMax.SetActive(kCat != null && kCat.iLevel >= 5);
	}

	/// <summary>
	/// The renderers of the cat (parts, back item, colour layer and prop dummies), for the zoom
	/// layer switch.
	/// </summary>
	public ArrayList GetAllRenderObject()
	{
		Init();
		ArrayList kList = new ArrayList();
		for (int i = 0; i < kPart.Length; i++)
			kList.Add(kPart[i].gameObject);
		kList.Add(kBack.gameObject);
		kList.Add(kHeadColor.gameObject);
		foreach (Transform kDummy in kDummyRoot)
			kList.Add(kDummy.gameObject);
		return kList;
	}
	#endregion

	#region Custom
	public int GetiCustomID_01() { return iCustomID_01; }
	public int GetiCustomID_02() { return iCustomID_02; }
	public int GetiCustomID_03() { return iCustomID_03; }
	public int GetiCustomID_04() { return iCustomID_04; }

	public void SetiCustomID_01(int _id) { iCustomID_01 = _id; }
	public void SetiCustomID_02(int _id) { iCustomID_02 = _id; }
	public void SetiCustomID_03(int _id) { iCustomID_03 = _id; }
	public void SetiCustomID_04(int _id) { iCustomID_04 = _id; }
	public void SetiCustomID_05(int _id) { iCustomID_05 = _id; }
	#endregion

	#region Attribute
	// attr : the badge widget, cam : the world camera it follows the cat with
	public void SetAttrObj(GameObject _attr, GameObject _cam)
	{
		kAttrObj = _attr;
		kAttrCam = _cam;
		SetAttrSprite();
	}

	public void AttrViewOn()
	{
		if (kAttrObj == null)
			return;
		SetAttrSprite();
		kAttrObj.SetActive(true);
	}

	public void AttrViewOff()
	{
		if (kAttrObj == null)
			return;
		kAttrObj.SetActive(false);
	}

	void SetAttrSprite()
	{
		if (kAttrObj == null || kCat == null)
			return;
		UISprite img_attr = kAttrObj.GetComponent<UISprite>();
		if (img_attr == null)
			return;

		if (kCat.iAttribute == 1)
			img_attr.spriteName = "img_icon_light";
		else if (kCat.iAttribute == 2)
			img_attr.spriteName = "img_icon_earth";
		else if (kCat.iAttribute == 3)
			img_attr.spriteName = "img_icon_life";
	}
	#endregion

	#region Animation
	void Play(string _clip, bool _queued)
	{
		if (_queued)
		{
			kAnimator.PlayQueued(_clip);
			kTail_Animator.PlayQueued(_clip);
		}
		else
		{
			kAnimator.Play(_clip);
			kTail_Animator.Play(_clip);
		}
	}

	// 더미 없이 재생 : props off, the model's own face
	public void AnimationPlayNoDummy(string _clip)
	{
		Init();
		iPlayAni = -1;
		DummyOff();
		kPart[1].material.mainTexture = kFaceTexture;
		Play(_clip, false);
	}

	void DummyOff()
	{
		foreach (GameObject kDummy in kDummyOn)
		{
			if (kDummy != null)
				kDummy.SetActive(false);
		}
		kDummyOn.Clear();
	}

	/// <summary>
	/// Plays a tb_animation row: its clip, its face (sEmotionName, "0" = the model's face) and its
	/// prop dummies (children of model/dummy).
	/// </summary>
	void PlayAniRow(TableInfo_animation _aniT, bool _queued)
	{
		DummyOff();

		string[] sDummy = { _aniT.sDummy_Name_01, _aniT.sDummy_Name_02, _aniT.sDummy_Name_03, _aniT.sDummy_Name_04, _aniT.sDummy_Name_05,
			_aniT.sDummy_Name_06, _aniT.sDummy_Name_07, _aniT.sDummy_Name_08, _aniT.sDummy_Name_09, _aniT.sDummy_Name_10 };
		for (int i = 0; i < sDummy.Length; i++)
		{
			if (IsName(sDummy[i]) == false)
				continue;
			GameObject kDummy = kDummyRoot.FindChild(sDummy[i]).gameObject;
			kDummy.SetActive(true);
			kDummyOn.Add(kDummy);
		}

		if (IsName(_aniT.sEmotionName))
			kPart[1].material.mainTexture = LoadTexture(_aniT.sEmotionName);
		else
			kPart[1].material.mainTexture = kFaceTexture;

		Play(_aniT.sAniName, _queued);
	}

	bool IsName(string _name)
	{
		if (_name == null)
			return false;
		_name = _name.Trim();
		return _name != string.Empty && _name != "0";
	}

	/// <summary>
	/// The clip for the cat's room and state. tb_animation rows iLocation*1000 + iCatStatus*100 + n
	/// (n = 1..99) are its variants; one is picked at random.
	/// </summary>
	public void AutoPlayWork()
	{
		Init();
		gameObject.SetActive(true);	// a cat hidden for a zoom comes back to work
		if (kCat == null)
			return;

		iPlayAni = -1;
		int iBase = kCat.iLocation * 1000 + kCat.iCatStatus * 100;

		ArrayList kRows = new ArrayList();
		foreach (TableInfo_animation info in CGameManager.Instance.kTable.kInfo_animation)
		{
			if (info != null && info.iID > iBase && info.iID < iBase + 100)
				kRows.Add(info);
		}

		if (kRows.Count == 0)
		{
			print("ERROR cCatController animation : ID " + iBase);
			return;
		}

		TableInfo_animation kAniT = (TableInfo_animation)kRows[Random.Range(0, kRows.Count)];
		sWorkAni = kAniT.sAniName;
		PlayAniRow(kAniT, false);
	}

	// 줌 : zoomed in it stands facing the camera, zoomed out it goes back to work
	public void CatZoomAni()
	{
		Init();
		if (kCat == null)
			return;

		TurnFoward();
		if (kCat.iCatStatus == (int)mCatStatus.STATUS_ZOOM)
			AnimationPlayNoDummy("zoom_idle");
		else
			AutoPlayWork();
	}

	/// <summary>
	/// The play-mode clips are the rows 2401..2406 (grove, PLAY state): idle, normal, good, fail,
	/// touch, touch fail. The play loop asks for IDLE every step, so an idle already asked for is
	/// not restarted, and it waits for the clip before it.
	/// </summary>
	public void CatWithPlayAni(int _ani)
	{
		Init();

		bool bIdle = (_ani == (int)PLAY_ANIMATION.IDLE);
		if (bIdle && iPlayAni == _ani)
			return;

		TableInfo_animation kAniT = GetPlayAniRow(_ani);
		if (kAniT == null)
		{
			print("ERROR cCatController play animation : " + _ani);
			return;
		}

		iPlayAni = _ani;
		PlayAniRow(kAniT, bIdle);
	}

	// PLAY_ANIMATION n is the row 2401 + n
	TableInfo_animation GetPlayAniRow(int _ani)
	{
		return CGameManager.Instance.kTable.GetTableInfo_animation(2000 + (int)CAT_STATUS.PLAY * 100 + _ani + 1);
	}

	// 쓰다듬기 : a touch reaction, back to its work clip after, and the material pop of the scene
	public void CatTouchEvent()
	{
		Init();

		TableInfo_animation kAniT = GetPlayAniRow((int)PLAY_ANIMATION.TOUCH);
		if (kAniT != null)
			PlayAniRow(kAniT, false);
		if (sWorkAni != string.Empty)
			Play(sWorkAni, true);

		_SceneMain kMain = CGameManager.Instance.GetMainCS();
		if (kMain != null)
			kMain.CatTouchEvent(this);
	}
	#endregion
}
