/*
 * Wraps Prime31's AdMob Android calls for a banner and interstitials, and decides when to raise a
 * rating screen. One instance persists across scenes, and the static methods return early until it
 * exists. ShowInterstitial and ShowInterstitialOrRatingScreen share InterstitialCounter2 and
 * InterstitialPoppingFrequency2, so calls to either shift the other's schedule. Each interstitial
 * display is followed by a new request, and pressing rate stores a PlayerPrefs flag that Awake
 * reads back to end the prompts.
 */
using System;
using Prime31;
using UnityEngine;
public class InterstitialAndRating : MonoBehaviour
{
	[NonSerialized]
	public static InterstitialAndRating Instance;
	[NonSerialized]
	public static string IdBanner = "YOUR_ADMOB_BANNER_UNIT_ID";
	[NonSerialized]
	public static string IdInterstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	[NonSerialized]
	public static bool InterstitialRequested;
	[NonSerialized]
	public static int InterstitialCounter1;
	[NonSerialized]
	public static int InterstitialCounter2 = 1;
	[NonSerialized]
	public static bool InterstitialShownInThisLoop1;
	[NonSerialized]
	public static bool InterstitialShownInThisLoop2;
	[NonSerialized]
	public static int InterstitialPoppingFrequency1 = 1;
	[NonSerialized]
	public static int InterstitialPoppingFrequency2 = 3;
	[NonSerialized]
	public static bool ShowInterstitialOnceAtStart;
	public GameObject RatingScreenImage;
	[NonSerialized]
	public static string RateAddress = "market://details?id=com.telnevo.wheeliechallenge";
	[NonSerialized]
	public static bool AskToRate = true;
	[NonSerialized]
	public static int RateCounter1 = 1;
	[NonSerialized]
	public static int RateCounter2 = 1;
	[NonSerialized]
	public static int RatePoppingFrequency1 = 2;
	[NonSerialized]
	public static int RatePoppingFrequency2 = 12;
	[NonSerialized]
	public static int PlayerHasPressedRateButton;
	public virtual void Awake()
	{
		// These ad calls run before the duplicate check, so every instance's Awake makes them,
		// even one that is then destroyed.
		Prime31.AdMobAndroid.createBanner(IdBanner, AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		Prime31.AdMobAndroid.hideBanner(true);
		Prime31.AdMobAndroid.requestInterstitial(IdInterstitial);
		this.RatingScreenImage = GameObject.Find("ImgRatingScreen");
		if (Instance)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			Instance = this;
			if (this.RatingScreenImage != null)
				this.RatingScreenImage.SetActive(false);
			PlayerHasPressedRateButton = PlayerPrefs.GetInt("PlayerHasRated", 0);
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}
	public static void ShowBanner()
	{
		if (!InstanceExists())
			return;
		Prime31.AdMobAndroid.hideBanner(false);
	}
	public static void HideBanner()
	{
		if (!InstanceExists())
			return;
		Prime31.AdMobAndroid.hideBanner(true);
	}
	public static void ShowInterstitial(int id)
	{
		if (!InstanceExists())
			return;
		switch (id)
		{
			case 1:
				// Only the first id-1 call displays, as the static flag stays set.
				if (!ShowInterstitialOnceAtStart)
				{
					ShowInterstitialOnceAtStart = true;
					Prime31.AdMobAndroid.displayInterstitial();
					Prime31.AdMobAndroid.requestInterstitial(IdInterstitial);
				}
				break;
			case 2:
				// Counter starts at 1 with frequency 3: calls 3, 6, 9 and 12 display, then
				// frequency 4 gives 16 and 20.
				if (InterstitialCounter2 % InterstitialPoppingFrequency2 == 0)
				{
					Prime31.AdMobAndroid.displayInterstitial();
					Prime31.AdMobAndroid.requestInterstitial(IdInterstitial);
				}
				InterstitialCounter2++;
				if (InterstitialCounter2 > 12)
					InterstitialPoppingFrequency2 = 4;
				break;
		}
	}
	public static void ShowInterstitialOrRatingScreen(int id)
	{
		if (!InstanceExists())
			return;
		switch (id)
		{
			case 1:
				// Frequency 1 means every id-1 call displays, as any counter is a multiple of 1.
				if (InterstitialCounter1 % InterstitialPoppingFrequency1 == 0)
				{
					Prime31.AdMobAndroid.displayInterstitial();
					Prime31.AdMobAndroid.requestInterstitial(IdInterstitial);
					InterstitialShownInThisLoop1 = true;
				}
				else
				{
					InterstitialShownInThisLoop1 = false;
				}
				InterstitialCounter1++;
				break;
			case 2:
				if (InterstitialCounter2 % InterstitialPoppingFrequency2 == 0)
				{
					Prime31.AdMobAndroid.displayInterstitial();
					Prime31.AdMobAndroid.requestInterstitial(IdInterstitial);
					InterstitialShownInThisLoop2 = true;
				}
				else
				{
					InterstitialShownInThisLoop2 = false;
				}
				InterstitialCounter2++;
				// This path sets every 7th once the counter passes 15, replacing whatever
				// frequency ShowInterstitial set.
				if (InterstitialCounter2 > 15)
					InterstitialPoppingFrequency2 = 7;
				if (PlayerHasPressedRateButton != 0)
					return;
				// A call that showed an interstitial still advances RateCounter2 but never raises
				// the rating screen, so if the 12th falls on such a call the next chance is the
				// 24th.
				if (InterstitialShownInThisLoop2)
				{
					RateCounter2++;
				}
				else
				{
					if (RateCounter2 % RatePoppingFrequency2 == 0 && InterstitialAndRating.Instance.RatingScreenImage != null)
						Instance.RatingScreenImage.SetActive(true);
					RateCounter2++;
				}
				break;
		}
	}
	public static void HideRatingScreen()
	{
		if (!InstanceExists())
			return;
		if (InterstitialAndRating.Instance.RatingScreenImage != null)
			InterstitialAndRating.Instance.RatingScreenImage.SetActive(false);
	}
	public static bool InstanceExists()
	{
		return Instance;
	}
	public virtual void BtnNotnowPressed()
	{
		HideRatingScreen();
	}
	public virtual void BtnRatePressed()
	{
		RateTheGame();
	}
	public static void RateTheGame()
	{
		// Saving the flag keeps the prompts off after restarts, because Awake reloads it.
		PlayerPrefs.SetInt("PlayerHasRated", 1);
		PlayerHasPressedRateButton = 1;
		Application.OpenURL(RateAddress);
		HideRatingScreen();
	}
}
