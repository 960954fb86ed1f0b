/*
 * Offers a simpler bike picker, which spawns prefabs from listAllCarGOs at the origin with no
 * parent and keeps the instance on show at listInstantiatedCars[0]. Awake restores the saved bike,
 * and the Android-only touch buttons step through bikes or save the choice and change scenes. The
 * shown position appears as text, not as digit sprites. A separate check, showCookieDialog, uses
 * Android Java calls on the SIM, the network and the time zone to decide whether a consent dialog
 * is needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable()]
public class MenuSelectBike2 : MonoBehaviour
{
	public List<GUITexture> listAllGts;
	
	public GUITexture gtBtnBack;
	public GUITexture gtBtnNextBike;
	public GUITexture gtBtnPrevBike;
	public GUITexture gtBtnNext;
	public GUITexture gtBtnQuit;
	
	public Text txtBikeInd;
	
	/// <summary>
	/// The prefabs to choose from; currentBike indexes into this list.
	/// </summary>
	public List<GameObject> listAllCarGOs;
	public int currentBike;
	/// <summary>
	/// Only entry 0 is used as the bike on show; LoadCar and LoadRndCar append, while NextBike and
	/// PrevBike overwrite entry 0.
	/// </summary>
	public List<GameObject> listInstantiatedCars;
	
	public virtual void Awake ()
	{
		InterstitialAndRating.ShowBanner();	
		
		Application.targetFrameRate = 28;
		
		if(PlayerPrefs.GetInt("MusicOn", 1) != 0) Jukebox.PlayMenuBackgroundMusic();
		else Jukebox.PauseMenuBackgroundMusic();
		
		ScaleGUITextures();
		
		currentBike = PlayerPrefs.GetInt("ChosenCar", 0);
		// Because the list starts empty, the bike loaded here becomes entry 0 for the NextBike and
		// PrevBike calls that follow.
		LoadCar(currentBike);
		
		UpdateTxtBikeInd();
	}
	
	/// <summary>
	/// Shown 1-based: currentBike 4 with 12 prefabs gives "5/12".
	/// </summary>
	public virtual void UpdateTxtBikeInd () { txtBikeInd.text = (currentBike+1)+"/"+listAllCarGOs.Count; }
	
	public virtual void Update()
	{
		// No keyboard input is handled here; on other platforms the menu does nothing each frame.
		if(Application.platform != RuntimePlatform.Android) return;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			for (var i = 0; i < Input.touches.Length; i++) 
			{
				if(gtBtnNextBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) NextBike();
				if(gtBtnPrevBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) PrevBike();		
				if(gtBtnBack.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) Back();
				if(gtBtnNext.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) Next();
			}
		}
	}
	
	public virtual void Back () 
	{ 				
		LoadingScreen.Show();
		
		PlayerPrefs.SetInt("ChosenCar", currentBike);
		
		Application.LoadLevel("MenuSelectTrack");		
	}	
	
	public virtual void NextBike () 
	{ 
		listInstantiatedCars[0].SetActive(false);
		Destroy(listInstantiatedCars[0]);
		
		// Wraps past the last prefab back to 0, and PrevBike wraps 0 to the last prefab.
		if(currentBike < listAllCarGOs.Count-1) currentBike++;
		else currentBike = 0;
		
		GameObject tmpCarGO = (GameObject) Instantiate(listAllCarGOs[currentBike], Vector3.zero, Quaternion.identity);
		tmpCarGO.SetActive(true);
		
		listInstantiatedCars[0] = tmpCarGO;
		
		UpdateTxtBikeInd();
	}
	
	public virtual void PrevBike () 
	{ 
		listInstantiatedCars[0].SetActive(false);
		Destroy(listInstantiatedCars[0]);
		
		if(currentBike == 0) currentBike = listAllCarGOs.Count-1;
		else currentBike--;
		
		GameObject tmpCarGO = (GameObject) Instantiate(listAllCarGOs[currentBike], Vector3.zero, Quaternion.identity);
		tmpCarGO.SetActive(true);
		
		listInstantiatedCars[0] = tmpCarGO;
		
		UpdateTxtBikeInd();
	}
	
	public virtual void Next () 
	{ 		
		LoadingScreen.Show();
		
		PlayerPrefs.SetInt("ChosenCar", currentBike);
		
		// Turns the saved track number into a scene name; 3 loads the scene named "3".
		string chosenTrack = String.Empty + PlayerPrefs.GetInt("ChosenTrack", 0);
	  	Application.LoadLevel(chosenTrack);
	}
	
	public virtual void LoadRndCar () 
	{
		// The integer overload of Random.Range leaves out its upper bound, so the pick is between
		// 0 and Count-1.
		currentBike = UnityEngine.Random.Range(0, listAllCarGOs.Count);
		GameObject tmpCarGO = (GameObject) Instantiate(listAllCarGOs[currentBike], Vector3.zero, Quaternion.identity);
		tmpCarGO.SetActive(true);
		
		listInstantiatedCars.Add(tmpCarGO);
	}
	
	public virtual void LoadCar (int index) 
	{
		GameObject tmpCarGO = (GameObject) Instantiate(listAllCarGOs[index], Vector3.zero, Quaternion.identity);
		tmpCarGO.SetActive(true);
		
		listInstantiatedCars.Add(tmpCarGO);
	}
	
	public virtual void ScaleGUITextures ()
	{
		float scaleConstantW = 800;
		// Both width and height are multiplied by this single width ratio: on a 1200-pixel-wide
		// screen, the ratio is 1.5 and a 100x40 inset becomes 150x60.
		float widthRatio = Screen.width/ scaleConstantW;
		
		foreach (GUITexture gt in listAllGts) 
		{
			var w = gt.pixelInset.width * widthRatio;
			Rect inset = gt.pixelInset;
			inset.width = w;
			gt.pixelInset = inset;
			var h = gt.pixelInset.height * widthRatio;  
			inset = gt.pixelInset;
			inset.height = h;
			gt.pixelInset = inset;
		}
	}
	
	public virtual bool showCookieDialog () 
	{
		// Once CookiesAccepted holds any non-zero value, no dialog is needed.
		if(PlayerPrefs.GetInt("CookiesAccepted", 0) != 0) return false;
	
		List<string> euCountryCodes = new List<string>();
		euCountryCodes.Add("AT");
		euCountryCodes.Add("BE");
		euCountryCodes.Add("BG");
		euCountryCodes.Add("HR");
		euCountryCodes.Add("CY");
		euCountryCodes.Add("CZ");
		euCountryCodes.Add("DK");
		euCountryCodes.Add("EE");
		euCountryCodes.Add("FI");
		euCountryCodes.Add("FR");
		euCountryCodes.Add("GF");
		euCountryCodes.Add("PF");
		euCountryCodes.Add("TF");
		euCountryCodes.Add("DE");
		euCountryCodes.Add("GR");
		euCountryCodes.Add("HU");
		euCountryCodes.Add("IE");
		euCountryCodes.Add("IT");
		euCountryCodes.Add("LV");
		euCountryCodes.Add("LT");
		euCountryCodes.Add("LU");
		euCountryCodes.Add("MT");
		euCountryCodes.Add("NL");
		euCountryCodes.Add("PL");
		euCountryCodes.Add("PT");
		euCountryCodes.Add("RO");
		euCountryCodes.Add("SK");
		euCountryCodes.Add("SI");
		euCountryCodes.Add("ES");
		euCountryCodes.Add("SE");
		euCountryCodes.Add("ES");
	    euCountryCodes.Add("GB");	
		
		// Set when a lookup throws or the time zone ID is too short to judge; the method then
		// returns true.
		var lookupFailed = false;
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass classTelephony = new AndroidJavaClass("android.content.Context"); 
        string TELEPHONY_SERVICE = classTelephony.GetStatic<string>("TELEPHONY_SERVICE");
        AndroidJavaObject telephonyManager = currentActivity.Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE);

	    // get sim card info
	    try
	    {
		    String sim = telephonyManager.Call<String>("getSimCountryIso");
		
		    // Only an exact two-letter code is compared, after upper-casing, against
		    // euCountryCodes.
		    if (sim != null && sim.Length == 2) 
		    {
			    sim = sim.ToUpper();
			    for (var i = 0; i < euCountryCodes.Count; i++) if (euCountryCodes[i].Equals(sim)) return true;
		    }
	    }
	    catch(Exception)
	    {
		    lookupFailed = true;
	    }

	    // try by network operator
	    try
	    {
		    var phoneType = telephonyManager.Call<int>("getPhoneType");
		    var phoneTypeCDMA = telephonyManager.GetStatic<int>("PHONE_TYPE_CDMA");
		    // The network country is checked only when the phone type differs from the CDMA
		    // constant.
		    if (phoneType != phoneTypeCDMA)
		    {
			    String networkCountry = telephonyManager.Call<String>("getNetworkCountryIso");
			    if (networkCountry != null && networkCountry.Length == 2)
			    {
				    networkCountry = networkCountry.ToUpper();
				    for (var i = 0; i < euCountryCodes.Count; i++) if (euCountryCodes[i].Equals(networkCountry)) return true;
			    }
		    }
	    }
	    catch(Exception)
	    {
		    lookupFailed = true;
	    }

	    AndroidJavaClass timeZoneClass = new AndroidJavaClass("java.util.TimeZone");
	    
	    AndroidJavaObject tz = timeZoneClass.CallStatic<AndroidJavaObject>("getDefault");
	    var tzId = tz.Call<String>("getID");
	    tzId = tzId.ToLower();

	    // last chance to find a match
	    try
	    {
		    // A lower-cased ID such as "europe/berlin" is long enough and contains "euro", so the
		    // method returns true; a short ID such as "utc" sets lookupFailed instead.
		    if (tzId.Length < 10) lookupFailed = true;
		    else if (tzId.Contains("euro")) return true;
	    }
	    catch(Exception)
	    {
		    lookupFailed = true;
	    }
	
	    try
	    {
		    if (tzId.Length < 10) lookupFailed = true;
		    else if (tzId.Contains("europe")) return true;
	    }
	    catch(Exception)
	    {
		    lookupFailed = true;
	    }
	
	    // Returns false only when every lookup succeeded and none matched.
	    if (lookupFailed) return true;
		
		return false;
	}
	
	public virtual void Main () {}
}
