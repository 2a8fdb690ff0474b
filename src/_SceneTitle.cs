/*
 * Title-screen controller: Awake seeds a default profile when the user index is zero and picks the
 * logo, Start attaches cloud saving, plays music and makes sure a quest entry is loaded. Update
 * waits for any key, shows the banner, and loads scene 2 after three seconds; the close button
 * skips the wait.
 */
using UnityEngine;

public class _SceneTitle : MonoBehaviour
{
	CGameDef kDef = null;
	UITexture img_title;
	GameObject img_age;
	public GameObject BannerPanel;
	public GameObject ClosePanelBtn;
	public GameObject BannerLink;

	public bool onBanner = false;
	float timer = 0;

	void Awake()
	{
		kDef				= CGameManager.Instance.kDef;
		img_title			= GameObject.Find("img_title").GetComponent<UITexture>();
		img_age				= GameObject.Find("img_age").gameObject;

		// A zero index means no profile yet; SetProtoType sets it to 1 and saves, so this runs
		// once.
		if (kDef.iUserIndex == 0)
		{
			SetProtoType();
		}
		TitleImgChange();
		
		// Removing before adding keeps each handler registered only once.
		UIEventListener.Get(ClosePanelBtn).onClick -= OnClosePanel;
		UIEventListener.Get(ClosePanelBtn).onClick += OnClosePanel;

		UIEventListener.Get(BannerLink).onClick -= OnBannerLink;
		UIEventListener.Get(BannerLink).onClick += OnBannerLink;
	}

	void TitleImgChange()
	{
		// Language values other than 1, 2 and 3 leave the texture and age image unchanged.
		if(kDef.iLanguage == 1) 
		{
			img_title.mainTexture = (Texture2D)Resources.Load("title/img_title_logo_kor");
			img_age.SetActive(true);
		}
		else if(kDef.iLanguage == 2) 
		{
			img_title.mainTexture = (Texture2D)Resources.Load("title/img_title_logo_eng");
			img_age.SetActive(false);
		}
		else if(kDef.iLanguage == 3) 
		{
			img_title.mainTexture = (Texture2D)Resources.Load("title/img_title_logo_jpn");
			img_age.SetActive(false);
		}
	}

	// Use this for initialization
	void Start()
	{
		CGameManager.Instance.kCloudSave = CGameManager.Instance.gameObject.AddComponent<GoogleCloudSave>();
		CGameManager.Instance.kSndManager.PlayBGM(10611);

		CGameManager.Instance.kQuestListT = CGameManager.Instance.kTable.GetTableInfo_questlist(kDef.iQuestIndex);
		// A null lookup means the stored quest index has no table row, so the quest table is
		// rebuilt.
		if (CGameManager.Instance.kQuestListT == null)
		{
			CGameManager.Instance.QuestTableReFresh();
		}
	}
	
	void SetProtoType()
	{
		kDef.iUserIndex = 1;
		kDef.iUserCoin = (ulong)CGameManager.Instance.kSysT.iInitCoin;
		kDef.iUserFood = (ulong)CGameManager.Instance.kSysT.iInitFood;
		kDef.iUserGem = CGameManager.Instance.kSysT.iInitGem;
		kDef.iMaterial_01 = (ulong)CGameManager.Instance.kSysT.iInitMaterial_01;
		kDef.iMaterial_02 = (ulong)CGameManager.Instance.kSysT.iInitMaterial_02;
		kDef.iMaterial_03 = (ulong)CGameManager.Instance.kSysT.iInitMaterial_03;
		kDef.iCurrentSlotCnt = CGameManager.Instance.kSysT.iInitMaxCatCount;

		CatSlot kSlot	= null;
		int iRand2 = 0;
		for (int i = 0; i < CGameManager.Instance.kSysT.iInitCatCount; i++)
		{
			// The integer overload excludes the upper bound, giving 1 to 3, so table keys 1001 to
			// 1003.
			iRand2 = Random.Range(1, 4);
			kSlot = kDef.CreateCat(CGameManager.Instance.SelectCatID_ParamTable(CGameManager.Instance.kTable.GetTableInfo_cast_param_array(1000 + iRand2)));
			// Pre-increment gives each new cat the next unused ID; for example, a last ID of 5
			// yields 6.
			kSlot.iUID = ++kDef.iLastCatID;
			kDef.InsertCatArray(kSlot);
			CGameManager.Instance.InsertWaitRoom(kSlot, null);
		}

		CGameManager.Instance.QuestTableReFresh();

		// Awake then calls TitleImgChange, which shows the language 3 logo.
		kDef.iLanguage = 3;

		kDef.SaveDatabase();
	}

	// Update is called once per frame
	void Update()
	{

		// The !onBanner check stops key presses from restarting the three-second timer.
		if(Input.anyKey && !onBanner)
		{
			CGameManager.Instance.kSndManager.PlaySound(20601);
			BannerPanel.SetActive(true);
			onBanner = true;
			timer = 0;
		}
		if(onBanner)
		{
			timer += Time.deltaTime;
			if(timer >= 3)
			{
				timer = 0;
				onBanner = false;
				BannerPanel.SetActive(false);
				Application.LoadLevel(2);
			}
		}
	}
	
	public void OnClosePanel(GameObject kGo)
	{
		onBanner = false;
		timer = 0;
		
		BannerPanel.SetActive(false);
		Application.LoadLevel(2);
	}

	public void OnBannerLink(GameObject kGo)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.solviria.ikinari");
	}
}
