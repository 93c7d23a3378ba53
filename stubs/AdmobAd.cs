// Stands in for the AdMob ads plugin: there is no ad service here, so each call prints one line naming
// the ad unit and what it would load, show or remove.
using System;

public class AdmobAd {
	public enum BannerAdType { Banner, MediumRectangle }
	public enum AdLayout { Bottom }

	static AdmobAd instance;
	string unitId;

	public static AdmobAd Instance() {
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public void Init(string unitId) { this.unitId = unitId; }

	public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide = false) {
		Say("load " + type + " banner at " + layout + (hide ? ", hidden" : ""));
	}

	public void ShowBannerAd() { Say("show banner"); }
	public void DestroyBannerAd() { Say("remove banner"); }
	public void LoadInterstitialAd() { Say("load interstitial"); }
	public void ShowInterstitialAd() { Say("show interstitial"); }

	void Say(string what) { Console.WriteLine("ad " + unitId + ": " + what); }
}
