// Stand-in for the Prime31 AdMob plug-in for Android (ads): banner and interstitial calls kept
// as plain state. No network and no ads are shown.
namespace Prime31
{
	public enum AdMobAndroidAd { phone, tablet, smartBanner }
	public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

	public static class AdMobAndroid
	{
		public static bool bannerCreated, bannerHidden = true;
		public static string bannerUnitId;
		public static int interstitialsRequested, interstitialsDisplayed;

		public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			bannerCreated = true;
			bannerUnitId = unitId;
		}
		public static void hideBanner(bool hide) { bannerHidden = hide; }
		public static void requestInterstitial(string unitId) { interstitialsRequested++; }
		public static void displayInterstitial() { interstitialsDisplayed++; }
	}
}
