/*
 * Steps through chained tutorial table rows and shows each row's image in the current language.
 * Each row's iNextStep names the next row, and 0 ends the chain. The Next button is locked for a
 * short time after each page. At the end, the NPC leaves, an optional finger animation plays, and
 * the callback then receives 0 before the panel hides.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	TableInfo_tutorial kTutoT;
	int Tutorial_Index = 0;
	UITexture img_help;
	GameObject btn_next;
	Animation kAniTuto;
	bool bTouch;
	bool bFinger = false;

	Transform kFinger;
	Animation kFingerAni;

	//콜백함수관련 선언부분
	public delegate void IntCallbackFunction(int _index);
	public IntCallbackFunction kIntCallbackFunction;

	void Start(){
		btn_next = transform.FindChild("ani").FindChild("btn_next").gameObject;
		// Removing the handler before adding it keeps it from being registered twice.
		UIEventListener.Get(btn_next).onClick -= Invoke_btn_next;
		UIEventListener.Get(btn_next).onClick += Invoke_btn_next;
	}


	void Invoke_btn_next(GameObject kGo){
		// The button is ignored while the page-change lock is set.
		if(bTouch)
			return;
		Tutorial_NextStep();
	}

	public void SetTutorial(int _index, IntCallbackFunction _func){

		kIntCallbackFunction = _func;
		img_help = transform.FindChild("ani").FindChild("img_guide").GetComponent<UITexture>();
		kAniTuto = transform.FindChild("ani").GetComponent<Animation>();

		kFinger = transform.parent.FindChild("finger");
		kFingerAni = kFinger.GetComponent<Animation>();

		//손가락 오브젝트 비활성화 처리
		for ( int i = 0; i < kFinger.childCount; ++i ) {
			kFinger.GetChild(i).gameObject.SetActive (false);
		}

		Tutorial_Index = _index;
		gameObject.SetActive(true);

		kAniTuto.PlayQueued("npc_on");
		kTutoT = CGameManager.Instance.kTable.GetTableInfo_tutorial(Tutorial_Index);
		string resource = string.Empty;

		kAniTuto.PlayQueued("npc_idle");
		if(CGameManager.Instance.kDef.iLanguage == 1){
			resource = kTutoT.sTutorialFileKor;
		}
		else if(CGameManager.Instance.kDef.iLanguage == 2){
			resource = kTutoT.sTutorialFileEng;
		}
		else if(CGameManager.Instance.kDef.iLanguage == 3){
			resource = kTutoT.sTutorialFileJpn;
		}
		img_help.mainTexture = ImgLoader(resource);
		bTouch = true;
		// The first page stays locked for 0.8 seconds, and later pages for 0.5 seconds.
		Invoke("Invoke_Touch_Timer",0.8f);
	}

	/// <summary>
	/// The lock stays on once the index is 0, so the button stays dead after the chain ends.
	/// </summary>
	void Invoke_Touch_Timer(){
		if(Tutorial_Index == 0)
			return;
		else
			bTouch = false;
	}


	void Tutorial_NextStep(){
		Tutorial_Index = kTutoT.iNextStep;

		//튜토리얼 종료
		if(Tutorial_Index == 0){
			bTouch = true;
			// When bFinger is set, the end step only clears it and does not run the closing
			// coroutine.
			if ( bFinger ) {
				bFinger = false;
				return;
			}
			StartCoroutine(Coroutine_npc_off());
		}
		else{
			kTutoT = CGameManager.Instance.kTable.GetTableInfo_tutorial(Tutorial_Index);
			string resource = string.Empty;
			if(CGameManager.Instance.kDef.iLanguage == 1){
				resource = kTutoT.sTutorialFileKor;
			}
			else if(CGameManager.Instance.kDef.iLanguage == 2){
				resource = kTutoT.sTutorialFileEng;
			}
			else if(CGameManager.Instance.kDef.iLanguage == 3){
				resource = kTutoT.sTutorialFileJpn;
			}
			kAniTuto.Play("npc_play");
			bTouch = true;
			Invoke("Invoke_Touch_Timer", 0.5f);
			img_help.mainTexture = ImgLoader(resource);
		}
	}

	IEnumerator Coroutine_npc_off ( ) {
		kAniTuto.Play("npc_off");

		// An sPrefab of "0" means there is no finger animation. Any other value is played as an
		// animation name.
		if ( kTutoT.sPrefab == "0" ) {
			yield return new WaitForSeconds(1.1f);
			kIntCallbackFunction(0);
			gameObject.SetActive(false);
		}
		else {
			// An iID of 20005 gives 20005 / 10000 = 2, which selects a drag animation that depends
			// on the current view.
			if ( CGameManager.Instance.GetMainCS().GetCurrentView() == 2 && ( kTutoT.iID / 10000 ) == 2 ) {
				kFingerAni.Play("finger_drag_grove_on");
			}
			else if ( CGameManager.Instance.GetMainCS().GetCurrentView() == 3 && ( kTutoT.iID / 10000 ) == 2 ) {
				kFingerAni.Play("finger_drag_under_on");
			}
			else {
				kFingerAni.Play(kTutoT.sPrefab);
			}
			yield return new WaitForSeconds(0.6f);
			kIntCallbackFunction(0);
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resources.Load returns null when no asset is found, so the texture would then be cleared.
	/// </summary>
	Texture ImgLoader(string _resource){
		return (Texture)Resources.Load("tuto/" + _resource);
	}
}
