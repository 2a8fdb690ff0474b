using UnityEngine;

/// <summary>
/// The Android back key. The open popup registers its close handler in kVoidCallbackFunction
/// (null = nothing to close) and the back key (Escape) calls it.
/// </summary>
public class BackButtonManager : MonoBehaviour {
	public delegate void VoidCallbackFunction();
	public VoidCallbackFunction kVoidCallbackFunction = null;

	private static BackButtonManager s_Instance = null;
	public static BackButtonManager Instance
	{
		get
		{
			// Made on first use and kept across scenes, so a handler set in one scene is still
			// called after a load until someone clears it.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BackButtonManager)) as BackButtonManager;
				if(s_Instance == null)
				{
					GameObject kGo = new GameObject("BackButtonManager");
					s_Instance = kGo.AddComponent<BackButtonManager>();
				}
			}
			return s_Instance;
		}
	}

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	// LateUpdate, so the scenes' own Update (which skips Escape while a popup is open) has run
	// before the popup is closed in the same frame.
	void LateUpdate() {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			VoidCallbackFunction kFunc = kVoidCallbackFunction;
			if(kFunc != null)
				kFunc();
		}
	}
}
