/*
 * Runs a paged help popup whose page IDs put the section in the thousands, so 2001 is section 2,
 * first step. Tab buttons jump to a section's first page, and previous and next step through
 * pages. SetHelpBook is the common entry point: it stores the ID, loads the guide table row into
 * kGuideT and registers CancelHelp with the back-button manager. The image shown depends on the
 * language setting. The sixth tab and CancelHelp both close the popup and clear that callback.
 * Awake must run before any navigation, since it wires the buttons and reads the last section
 * number.
 */
using UnityEngine;

public class HelpBook : MonoBehaviour {

	private GameObject kGo;
	private Transform kTr;
	private Transform popup_grp;

	private UITexture img_guide;

	private GameObject btn_tap_01;
	private GameObject btn_tap_02;
	private GameObject btn_tap_03;
	private GameObject btn_tap_04;
	private GameObject btn_tap_05;
	private GameObject btn_tap_06;

	private GameObject btn_prev;
	private GameObject btn_next;

	private TableInfo_guide kGuideT;

	private int iGuide_index;
	private int iGuide_max;


	void Awake()
	{
		kGo = gameObject;
		kTr = transform;

		popup_grp = kTr.FindChild("popup_grp");
		btn_tap_01 = popup_grp.FindChild("btn_tap_01").gameObject;
		btn_tap_02 = popup_grp.FindChild("btn_tap_02").gameObject;
		btn_tap_03 = popup_grp.FindChild("btn_tap_03").gameObject;
		btn_tap_04 = popup_grp.FindChild("btn_tap_04").gameObject;
		btn_tap_05 = popup_grp.FindChild("btn_tap_05").gameObject;
		btn_tap_06 = popup_grp.FindChild("btn_tap_06").gameObject;

		btn_prev = popup_grp.FindChild("btn_previous").gameObject;
		btn_next = popup_grp.FindChild("btn_next").gameObject;

		img_guide = popup_grp.FindChild("img_guide").GetComponent<UITexture>();

		// Removing each handler before adding it keeps a listener that already carries the handler
		// from firing it twice per click.
		UIEventListener.Get(btn_tap_01).onClick -= Invoke_btn_tap_01;
		UIEventListener.Get(btn_tap_01).onClick += Invoke_btn_tap_01;
		UIEventListener.Get(btn_tap_02).onClick -= Invoke_btn_tap_02;
		UIEventListener.Get(btn_tap_02).onClick += Invoke_btn_tap_02;
		UIEventListener.Get(btn_tap_03).onClick -= Invoke_btn_tap_03;
		UIEventListener.Get(btn_tap_03).onClick += Invoke_btn_tap_03;
		UIEventListener.Get(btn_tap_04).onClick -= Invoke_btn_tap_04;
		UIEventListener.Get(btn_tap_04).onClick += Invoke_btn_tap_04;
		UIEventListener.Get(btn_tap_05).onClick -= Invoke_btn_tap_05;
		UIEventListener.Get(btn_tap_05).onClick += Invoke_btn_tap_05;
		UIEventListener.Get(btn_tap_06).onClick -= Invoke_btn_tap_06;
		UIEventListener.Get(btn_tap_06).onClick += Invoke_btn_tap_06;
		
		UIEventListener.Get(btn_prev).onClick -= Invoke_btn_prev;
		UIEventListener.Get(btn_prev).onClick += Invoke_btn_prev;
		UIEventListener.Get(btn_next).onClick -= Invoke_btn_next;
		UIEventListener.Get(btn_next).onClick += Invoke_btn_next;

		// iGuide_max comes from the iType of the second-to-last guide row, so the table needs at
		// least two rows. Next stops at the end of a section whose iType has reached this value.
		iGuide_max = CGameManager.Instance.kTable.kInfo_guide[(CGameManager.Instance.kTable.kInfo_guide.Length-2)].iType;
	}

	void Invoke_btn_tap_01(GameObject kGo)
	{
		iGuide_index = 1001;
		SetHelpBook(iGuide_index);
	}


	void Invoke_btn_tap_02(GameObject kGo)
	{
		iGuide_index = 2001;
		SetHelpBook(iGuide_index);
	}

	void Invoke_btn_tap_03(GameObject kGo)
	{
		iGuide_index = 3001;
		SetHelpBook(iGuide_index);
	}

	void Invoke_btn_tap_04(GameObject kGo)
	{
		iGuide_index = 4001;
		SetHelpBook(iGuide_index);
	}

	void Invoke_btn_tap_05(GameObject kGo)
	{
		iGuide_index = 5001;
		SetHelpBook(iGuide_index);
	}

	void Invoke_btn_tap_06(GameObject kGo)
	{
		CGameManager.Instance.GetMainCS().SetbPopup(false);
		gameObject.SetActive(false);
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	void CancelHelp()
	{
		CGameManager.Instance.GetMainCS().SetbPopup(false);
		gameObject.SetActive(false);
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	void Invoke_btn_prev(GameObject kGo)
	{

		// On a section's first step, previous subtracts 1000 to move to the prior section, so 3001
		// becomes 2001. In section 1 the button does nothing. Later steps go back by one.
		if (kGuideT.iStep == 1)
		{
			if(kGuideT.iID / 1000 == 1)
			{
				return;
			}
			
			iGuide_index -= 1000;
		}
		else
		{
			iGuide_index -= 1;
		}
		
		SetHelpBook(iGuide_index);
	}
	
	void Invoke_btn_next(GameObject kGo)
	{
		if (kGuideT.iNextStep == 0)
		{
			if (kGuideT.iType >= iGuide_max)
			{
				return;	
			}

			// With no next step, next jumps to the following section's first page. For example, ID
			// 2004 gives 2000 + 1001 = 3001.
			iGuide_index = ((kGuideT.iID/1000 * 1000) + 1001);
		}
		else
		{
			iGuide_index = kGuideT.iNextStep;
		}
		
		SetHelpBook(iGuide_index);
	}

	public void SetHelpBook(int _index)
	{
		// Every page change re-registers CancelHelp, so the back button closes the popup while it
		// is open.
		BackButtonManager.Instance.kVoidCallbackFunction = CancelHelp;
		gameObject.SetActive(true);

		
		if (iGuide_index == 0)
		{
			iGuide_index = 1001;
		}

		iGuide_index = _index;
		kGuideT = CGameManager.Instance.kTable.GetTableInfo_guide(_index);

		SetHelpImg();
	}

	void SetHelpImg()
	{
		int _langValue = CGameManager.Instance.kDef.iLanguage;
		
		// Language values 1, 2 and 3 pick the Korean, English or Japanese image; any other value
		// keeps the previous texture.
		if (_langValue == 1)
		{
			img_guide.mainTexture = ImgLoader(kGuideT.sTutoKor);
		}
		else if (_langValue == 2)
		{
			img_guide.mainTexture = ImgLoader(kGuideT.sTutoEng);
		}
		else if (_langValue == 3)
		{
			img_guide.mainTexture = ImgLoader(kGuideT.sTutoJpn);
		}
	}
	Texture ImgLoader(string _resource)
	{
		// Textures are loaded from Resources under "tuto/". A missing or non-texture asset yields
		// null.
		return Resources.Load("tuto/" + _resource) as Texture;
	}

	void Start () {
	
	}
	

	void Update () {
	
	}
}
