/*
 * Destroys its own game object on a timer started in Awake. It checks every 0.3 seconds and
 * destroys early when the main scene's current view equals 1. Otherwise it stops after 20 checks,
 * about 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class FxTimer : MonoBehaviour {

	private _SceneMain kMain;
	void Awake()
	{

		kMain = CGameManager.Instance.GetMainCS();
		StartCoroutine(Coroutine_Fx_Destory());
	}

	IEnumerator Coroutine_Fx_Destory()
	{
		WaitForSeconds kWait = new WaitForSeconds(0.3f);
		int _count = 0;
		while (true) 
		{
			yield return kWait;
			_count ++;
			
			if (kMain.GetCurrentView() == 1)
			{
				Destroy(gameObject);
			}
			if (_count >= 20)
			{
				break;
			}
		}
		Destroy(gameObject);
	}
}
