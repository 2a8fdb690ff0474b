/*
 * Fills a UILabel with the text for iTextIndex when the object wakes and again whenever SetText is
 * called. On waking it also registers itself through the main scene's LocalText_add when a main
 * scene exists. An index of 0 leaves the label untouched.
 */
using UnityEngine;

public class Localizing_Text : MonoBehaviour {

	private enum LangValue
	{
		NON = 0,
		KOR = 1,
		ENG,
		JPN
	}
	
	public int iTextIndex;
	private UILabel klabel; 

	
	void Awake()
	{
		if (iTextIndex == 0)
		{
			return;
		}

		klabel = transform.GetComponent<UILabel>();

		if (CGameManager.Instance.GetMainCS() != null)
		{
			CGameManager.Instance.GetMainCS().LocalText_add(this);
		}


		// All three supported language values make the same GetText call; any other value leaves
		// the label text unchanged.
		if (CGameManager.Instance.kDef.iLanguage == (int)LangValue.KOR)
		{
			klabel.text = CGameManager.Instance.GetText(iTextIndex);
		}
		else if (CGameManager.Instance.kDef.iLanguage == (int)LangValue.ENG)
		{
			klabel.text = CGameManager.Instance.GetText(iTextIndex);
		}
		else if (CGameManager.Instance.kDef.iLanguage == (int)LangValue.JPN)
		{
			klabel.text = CGameManager.Instance.GetText(iTextIndex);
		}
	}

	public void SetText()
	{
		// A zero index returns before klabel is used, which matches Awake never assigning klabel
		// in that case.
		if (iTextIndex == 0)
		{
			return;
		}

		if (CGameManager.Instance.kDef.iLanguage == (int)LangValue.KOR)
		{
			klabel.text = CGameManager.Instance.GetText(iTextIndex);
		}
		else if (CGameManager.Instance.kDef.iLanguage == (int)LangValue.ENG)
		{
			klabel.text = CGameManager.Instance.GetText(iTextIndex);
		}
		else if (CGameManager.Instance.kDef.iLanguage == (int)LangValue.JPN)
		{
			klabel.text = CGameManager.Instance.GetText(iTextIndex);
		}
	}
}
