// Plain stand-ins for the ad, billing, analytics and sharing plug-ins (not the services
// themselves): they record and log what is asked. The billing store answers unpaid: every item
// count is 0 until a test's own SetItemCount call.
using System.Collections.Generic;
using UnityEngine;

public class AppCCloud
{
	public enum API { PURCHASE, AD }
	public enum ReleaseStatus { NONE, CANCEL, RESTRICTION }
	public enum Horizon { CENTER }
	public enum Vertical { BOTTOM }

	public PurchaseService Purchase = new PurchaseService();
	public AdService Ad = new AdService();

	public AppCCloud SetMK_iOS(string mediaKey) { return this; }
	public AppCCloud On(API api) { Debug.Log("[AppCCloud] On " + api); return this; }
	public AppCCloud Start() { return this; }
	public ReleaseStatus getReleaseStatus() { return ReleaseStatus.RESTRICTION; }

	public class PurchaseService
	{
		readonly Dictionary<string, int> counts = new Dictionary<string, int>();
		public int GetItemCount(string item) { return counts.TryGetValue(item, out int n) ? n : 0; }
		public void SetItemCount(string item, int count) { counts[item] = count; }
		public void OpenPurchaseView() { Debug.Log("[AppCCloud] OpenPurchaseView"); }
	}

	public class AdService
	{
		public void OpenAdView() { Debug.Log("[AppCCloud] OpenAdView"); }
		public void ShowCutinView() { Debug.Log("[AppCCloud] ShowCutinView"); }
		public void ShowMatchAppView(Horizon h, Vertical v) { Debug.Log("[AppCCloud] ShowMatchAppView"); }
		public void HideMatchAppView() { Debug.Log("[AppCCloud] HideMatchAppView"); }
	}
}

public class AdfurikunBannerAd
{
	public enum AndroidTransition { COLLAPSE }
}

public class AdfurikunUtility : MonoBehaviour
{
	public enum AdSize { MIDDLE }
	public float androidDensity = 2f;

	public void addCustomSizeAd(string appId, float x, float y, AdSize size, AdfurikunBannerAd.AndroidTransition transition, bool show) { Debug.Log("[Adfurikun] addCustomSizeAd " + x); }
	public void showBannerAd(int index) { Debug.Log("[Adfurikun] showBannerAd " + index); }
	public void hideBannerAd(int index) { Debug.Log("[Adfurikun] hideBannerAd " + index); }
	public void showCustomSizeAd(int index) { Debug.Log("[Adfurikun] showCustomSizeAd " + index); }
	public void hideCustomSizeAd(int index) { Debug.Log("[Adfurikun] hideCustomSizeAd " + index); }
	public void showIntersAd(GameObject receiver, int index) { Debug.Log("[Adfurikun] showIntersAd " + index); }
	public void showWallAd(GameObject receiver) { Debug.Log("[Adfurikun] showWallAd"); }
}

public class CGoogleAnalytics : MonoBehaviour
{
	public Tracker analytics = new Tracker();

	public class Tracker
	{
		public void TrackSession(bool start) { Debug.Log("[GA] session " + (start ? "start" : "end")); }
		public void TrackAppview(string screen) { Debug.Log("[GA] appview " + screen); }
		public void TrackEvent(string category, string label, string action, int value) { Debug.Log("[GA] event " + category + "/" + label + "/" + action + "/" + value); }
	}
}

public static class SocialConnector
{
	/// <summary>
	/// In this stub the call is only logged, while the plug-in opens the device's share sheet with
	/// the text, URL and image.
	/// </summary>
	public static void Share(string text, string url, string imagePath) { Debug.Log("[Share] " + text + " " + url + " " + imagePath); }
}
