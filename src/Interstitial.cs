/*
 * Keeps a single persistent instance and counts interstitial opportunities in static fields,
 * without calling any ad API. Show(id) sets the shown-this-loop flag for counter 1 or 2 when the
 * counter is a multiple of its frequency, then advances it; other ids do nothing, and no call has
 * effect until an instance has awoken.
 */
using System;
using UnityEngine;
public class Interstitial : MonoBehaviour
{
	[NonSerialized]
	public static Interstitial Instance;
	[NonSerialized]
	public static string IdInterstitial = string.Empty;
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
	public static int InterstitialPoppingFrequency2 = 4;
	public virtual void Awake()
	{
		if (Instance)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			Instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}
	public static void Show(int id)
	{
		if (!InstanceExists())
			return;
		switch (id)
		{
			case 1:
				if (InterstitialCounter1 % InterstitialPoppingFrequency1 == 0)
					InterstitialShownInThisLoop1 = true;
				else
					InterstitialShownInThisLoop1 = false;
				InterstitialCounter1++;
				break;
			case 2:
				// Counter 2 starts at 1, so calls 4, 8 and 12 set the flag; after that the
				// frequency becomes 6, next at 18.
				if (InterstitialCounter2 % InterstitialPoppingFrequency2 == 0)
					InterstitialShownInThisLoop2 = true;
				else
					InterstitialShownInThisLoop2 = false;
				InterstitialCounter2++;
				if (InterstitialCounter2 > 12)
					InterstitialPoppingFrequency2 = 6;
				break;
		}
	}
	public static bool InstanceExists()
	{
		return Instance;
	}
}
