/*
 * Sets up the AdMob Android plugin with publisherID and exposes one shared instance for showing a
 * bottom smart banner and, by chance, a full-screen interstitial. An interstitial is not shown on
 * request: it is requested, and the received callback displays it at once.
 * isInterstitialsRequesting keeps one request in flight at a time, and it is cleared by either the
 * received or the failed callback.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

	private bool isInterstitialsRequesting = false;
	
	public string publisherID = string.Empty;
	public static AdManager instance = null;
	
	void Awake(){
		instance = this;
		
		// Handlers are attached before init so that callbacks from the first request reach this
		// instance.
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialDidReceiveAdEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		
		AdMobAndroid.init (publisherID);
	}
	
	internal void ShowBannerAd(){
		AdMobAndroid.createBanner( AdMobAndroidAd.SmartBanner, AdMobAdPlacement.BottomCenter );
	}
	
	internal void HideBannerAd(){
		AdMobAndroid.destroyBanner();
	}
	
	/// <summary>
	/// p is a chance in the 0 to 1 range checked against Random.value. For example, p = 0.3
	/// requests on about 30% of calls, and p &gt;= 1 requests every time the device is online.
	/// </summary>
	public void ShowFullScreenAd(float p){
		if(Random.value <= p)
			BeginRequestInterstitals();
	}
	
	public void BeginRequestInterstitals(){
		// no need to waste time requesting interstitals if we have no connection
		if (Application.internetReachability == NetworkReachability.NotReachable)
			return;
		
		// A second call while a request is pending does nothing, so one load never gives two
		// displays.
		if (!isInterstitialsRequesting){
			isInterstitialsRequesting = true;
			
			AdMobAndroid.requestInterstital(publisherID);
		}
	}
	
	private void interstitialDidReceiveAdEvent(){
		isInterstitialsRequesting = false;
		AdMobAndroid.displayInterstital();
	}
	
	private void interstitialFailedToReceiveAdEvent( string error ){
		isInterstitialsRequesting = false;
	}	
}
