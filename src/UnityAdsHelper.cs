/*
 * Shows a rewarded ad and alternates which network is tried first. When adChecker is 0, Unity Ads
 * is tried first, and otherwise AppLovin is. A finished Unity Ads view sets adChecker to 1, and an
 * AppLovin reward sets it to 0. This way the next request starts with the other network. The
 * stored callback grants the reward, and when no ad is ready a system popup is shown instead.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour
{
	public delegate void VoidCallbackFunction();
	public VoidCallbackFunction kVoidCallbackFunction = null;
	/// <summary>
	/// This class only ever sets the value to 0 or 1, so the % 2 test picks between the two orders.
	/// </summary>
	int adChecker = 0;
	public void Start()
	{
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
	}
    public void ShowRewardedAd (VoidCallbackFunction _Func)
    {
		kVoidCallbackFunction = _Func;
		if(adChecker % 2 == 0){
	        if (Advertisement.IsReady()){
				Advertisement.Show("rewardedVideo", new ShowOptions{resultCallback = HandleShowResult});
			}
			else{
				if(ApplovinLoader.myApplovin != null){
					// If no AppLovin ad is ready, a preload is requested and readiness is checked
					// again at once. After that, Unity Ads with no placement id is the fallback.
					if(AppLovin.IsIncentInterstitialReady() == false){
						ApplovinLoader.myApplovin.preloadInterstitial();
						if (AppLovin.IsIncentInterstitialReady()){
							AppLovin.ShowRewardedInterstitial();
						}
						else if (Advertisement.IsReady()){
							Advertisement.Show(null, new ShowOptions{resultCallback = HandleShowResult});
						}
						else{
							CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400069));
						}
					}
					else{
						if (AppLovin.IsIncentInterstitialReady()){
							AppLovin.ShowRewardedInterstitial();
						}
						else if (Advertisement.IsReady()){
							Advertisement.Show("rewardedVideo", new ShowOptions{resultCallback = HandleShowResult});
						}
						else{
							CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400069));
						}
					}
				}
				else{
					if (Advertisement.IsReady()){
						Advertisement.Show("rewardedVideo", new ShowOptions{resultCallback = HandleShowResult});
					}
					else{
						CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400069));
					}
				}
			}
		}
		else{
			if(ApplovinLoader.myApplovin != null){
				if(AppLovin.IsIncentInterstitialReady() == false){
					ApplovinLoader.myApplovin.preloadInterstitial();
					if (AppLovin.IsIncentInterstitialReady()){
						AppLovin.ShowRewardedInterstitial();
					}
					else if (Advertisement.IsReady()){
						Advertisement.Show(null, new ShowOptions{resultCallback = HandleShowResult});
					}
					else{
						CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400069));
					}
				}
				else{
					if (AppLovin.IsIncentInterstitialReady()){
						AppLovin.ShowRewardedInterstitial();
					}
					else if (Advertisement.IsReady()){
						Advertisement.Show("rewardedVideo", new ShowOptions{resultCallback = HandleShowResult});
					}
					else{
						CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400069));
					}
				}
			}
			else{
				if (Advertisement.IsReady()){
					Advertisement.Show("rewardedVideo", new ShowOptions{resultCallback = HandleShowResult});
				}
				else{
					CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400069));
				}
			}
		}
	}

	void onAppLovinEventReceived(string ev) { 
		// The event text is split on '|', and fields 1 and 2 are read. double.Parse throws if
		// there are fewer than three parts or the revenue is not a number.
		if(ev.Contains("REWARDAPPROVEDINFO")) { 
			char[] splitter = { '|' };
			string[] split = ev.Split(splitter);
			double revenue = double.Parse(split[1]);
			string epnm = split[2];
			
			Debug.Log ("리워드 획득합니다.");
			
			if(kVoidCallbackFunction != null){
				kVoidCallbackFunction();
				adChecker = 0;
			}
			else{
				print ("kVoidCallbackFunction == null");
			}
		}
		else if(ev.Contains("LOADEDREWARDED")) { 
		} 
		else if(ev.Contains("LOADREWARDEDFAILED")) { 
		} 
		else if(ev.Contains("HIDDENREWARDED")) { 
			// Loads the next rewarded interstitial once the current one is hidden.
			AppLovin.LoadRewardedInterstitial(); 
		} 
    } 
	
	
    private void HandleShowResult (ShowResult result)
    {
        switch (result)
        {
            // Only a finished view grants the reward. A skipped or failed view just logs and
            // leaves adChecker unchanged.
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
				if(kVoidCallbackFunction != null){
					kVoidCallbackFunction();
					adChecker = 1;
				}
				else{
					print ("kVoidCallbackFunction == null");
				}
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }
}
