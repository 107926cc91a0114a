/*
 * Runs the scene's ads. Start initialises the ad plugin, shows a bottom-centred banner and
 * schedules the first interstitial load. Two event listeners record whether that load succeeded or
 * failed. Other code reaches this component through GetInstance, which looks up the object named
 * ADManager, and then calls ShowCount or Show.
 */
using UnityEngine;

public class CADManager : MonoBehaviour {

	bool isADLoaded;
	bool isADFailed;

	int adCount;
	GoogleMobileAdBanner		banner;

	public static CADManager GetInstance() {
		GameObject go = GameObject.Find("ADManager");
		return go.GetComponent<CADManager>();
	}

	// Use this for initialization
	void Start () {
		GoogleMobileAd.Init();
		GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded", LoadedFullAD);	
		GoogleMobileAd.controller.addEventListener("on_interstitial_ad_failed_loading", LoadingFailAD);
		banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		banner.Show();
		
		isADLoaded = false;
  		isADFailed = false;

		Invoke("Load", 0.1f);
	}

	// Update is called once per frame
	void Update () {
		if (CCommon.isPaused) {
			return;
		}
	}

	void Load() {
		GoogleMobileAd.LoadInterstitialAd();
	}

	void LoadedFullAD() {
		isADLoaded = true;
	}

	void LoadingFailAD() {
		isADFailed = true;
	}

	public void ShowCount(int cnt) {
		adCount++;

		// Shows the interstitial on every cnt-th call; with cnt 3, the third call shows it and
		// resets the counter to 0.
		if (adCount >= cnt) {
			Show();
			adCount = 0;
		}
	}

	public bool Show() {
		// Returns false only while a load is still pending. Once either listener has fired, it
		// shows the ad, clears both flags and requests a new load one second later.
		if(isADFailed == false && isADLoaded == false) {
			return false;
		}

		GoogleMobileAd.ShowInterstitialAd();

		isADLoaded = false;
		isADFailed = false;
		Invoke("Load", 1f);

		return true;
    }

	public void ShowBanner(bool bShow) {
		if(bShow == true) {
			banner.Show();
		}
		else {
			banner.Hide();
		}
	}
}
