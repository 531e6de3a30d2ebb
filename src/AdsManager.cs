using UnityEngine;
using Ads;

/// <summary>
/// Shows an interstitial ad in the free version; the full version turns ads off.
/// </summary>
public class AdsManager : MonoBehaviour
{
	static private AdsManager adsManagerInstance;

	public bool adsEnabled = true;
	private Interstitial interstitial;

	//the singleton AdsManager is instantiate on first use
	static public AdsManager instance {
		get {
			if(adsManagerInstance == null)
				adsManagerInstance = FindObjectOfType<AdsManager> ();
			return adsManagerInstance;
		}
	}

	private AdsManager() {}

	void Awake() {
		interstitial = new Interstitial();
		// Time is held while the ad shows and given back when it closes.
		interstitial.Closed += () => { TimeManager.instance.adPlaying = false; };
	}

	void Start() {
		loadInterstitialAds();
	}

	public void loadInterstitialAds() {
		if(adsEnabled && !interstitial.IsLoaded)
			interstitial.Load();
	}

	public void displayInterstitialAds() {
		if(adsEnabled && interstitial.IsLoaded) {
			TimeManager.instance.adPlaying = true;
			interstitial.Show();
		}
	}

	public void disableAds() {
		adsEnabled = false;
	}
}
