using UnityEngine;

/// <summary>
/// In-app purchases of the gem packs (neko_01 24 gems, neko_02 300, neko_03 1300) through the
/// store. A paid pack is given by _SceneMain.BuyShopItem; one paid while the main scene is not up
/// waits in CGameManager.neko_0N, which the main scene gives when it opens.
/// </summary>
public class IAPManager : MonoBehaviour {
	public const string kProduct_24GEM = "neko_01";
	public const string kProduct_300GEM = "neko_02";
	public const string kProduct_1300GEM = "neko_03";

	private static IAPManager s_Instance = null;
	public static IAPManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;
				if(s_Instance == null)
				{
					GameObject kGo = new GameObject("IAPManager");
					s_Instance = kGo.AddComponent<IAPManager>();
				}
			}
			return s_Instance;
		}
	}

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Update() {
		// The main scene gives the waiting packs in its Awake. Once it is up the flags are cleared,
		// so the next load of the scene does not give them again.
		CGameManager CGame = CGameManager.Instance;
		if(CGame == null || CGame.GetMainCS() == null)
			return;
		CGame.neko_01 = false;
		CGame.neko_02 = false;
		CGame.neko_03 = false;
	}

	public void Buy24GEM() {
		BuyProductID(kProduct_24GEM);
	}

	public void Buy300GEM() {
		BuyProductID(kProduct_300GEM);
	}

	public void Buy1300GEM() {
		BuyProductID(kProduct_1300GEM);
	}

	void BuyProductID(string _productID) {
		Debug.Log("IAP : purchase " + _productID);
		Store.Purchase(_productID, OnPurchaseResult);
	}

	void OnPurchaseResult(string _productID, bool _bPaid) {
		CGameManager CGame = CGameManager.Instance;

		if(_bPaid == false)
		{
			// 결제 실패 : nothing is given
			Debug.Log("IAP : purchase failed " + _productID);
			if(CGame.GetMainCS() != null)
				CGame.DisplaySystemPop("Purchase Failed");
			return;
		}

		_SceneMain kMain = CGame.GetMainCS();
		if(kMain != null)
		{
			kMain.BuyShopItem(_productID);
			CGame.kDef.SaveDatabase();
			return;
		}

		if(_productID == kProduct_24GEM) CGame.neko_01 = true;
		else if(_productID == kProduct_300GEM) CGame.neko_02 = true;
		else if(_productID == kProduct_1300GEM) CGame.neko_03 = true;
	}
}
