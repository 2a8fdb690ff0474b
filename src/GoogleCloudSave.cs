using UnityEngine;

/// <summary>
/// Google Play Games sign-in and cloud save. The save slot holds the state CGameDef packs in
/// ConvertSaveCloudData; loading it brings that state back. A second slot records that the
/// one-time event was claimed (100).
/// </summary>
public class GoogleCloudSave : MonoBehaviour {
	const string sSaveSlot = "neko_save";		// 세이브 슬롯
	const string sEventSlot = "neko_event";		// 이벤트 수령 기록
	public const int iEventClaimed = 100;

	void Start() {
		Login();
	}

	// 구글 로그인
	bool Login() {
		if(Social.localUser.authenticated == false)
		{
			Social.localUser.Authenticate((bool success) =>
			{
				CGameManager.Instance.SetLoginGoogle(success);
			});
		}
		return Social.localUser.authenticated;
	}

	// Run after kDef.ConvertSaveCloudData, which packs the state to upload.
	bool Upload() {
		if(Login() == false)
			return false;
		return SavedGames.Save(sSaveSlot, CGameManager.Instance.kDef.sCloudData);
	}

	public void SaveToCloud() {
		if(Upload())
			CGameManager.Instance.DisplaySystemPop("Save Complete");
		else
			CGameManager.Instance.DisplaySystemPop("Save Failed");
	}

	// 자동 저장 (no popup)
	public void AutoSaveToCloud() {
		Upload();
	}

	public void LoadToCloud() {
		CGameManager CGame = CGameManager.Instance;
		if(Login() == false)
		{
			CGame.DisplaySystemPop("Load Failed");
			return;
		}

		string sData = SavedGames.LoadString(sSaveSlot);
		if(string.IsNullOrEmpty(sData))
		{
			CGame.DisplaySystemPop("No Cloud Data");
			return;
		}

		// RestoreCloudData also saves the restored state here.
		CGame.kDef.RestoreCloudData(sData);
		CGame.DisplaySystemPop("Load Complete");

		// The scene is built from the save, so it is opened again on the loaded state.
		Application.LoadLevel(Application.loadedLevel);
	}

	// 100 = the event was already claimed
	public int GetEventCheck() {
		if(Login() == false)
			return 0;
		int iCheck = 0;
		int.TryParse(SavedGames.LoadString(sEventSlot), out iCheck);
		return iCheck;
	}

	public void SaveToCloud_Event() {
		if(Login() == false)
			return;
		SavedGames.Save(sEventSlot, iEventClaimed.ToString());
	}
}
