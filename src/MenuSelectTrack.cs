using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class MenuSelectTrack : MonoBehaviour
{

	public Text TxtBestTimeTrack1;
	public Text TxtBestTimeTrack2;
	public Text TxtBestTimeTrack3;
	public Text TxtBestTimeTrack4;
	public Text TxtBestTimeTrack5;
	public Text TxtBestTimeTrack6;
	public Text TxtBestTimeTrack7;
	public Text TxtBestTimeTrackTest;
    public Button BtnPrev;
    public Button BtnNext;
    public Image dlgCredits;
    public Image dlgMusic;
    public Image dlgOptions;
    public Toggle toggleMusic1;
    public Toggle toggleMusic2;
    public Toggle toggleMusic3;
    public Toggle toggleSpeedometer;
    public Toggle toggleSfx;
    public Toggle toggleKmh;
    public Toggle toggleMph;
    public int currentBackgroundMusicInd;
    public Button btnMusicOnOff;
    public Sprite imgMusicBtnOn;
    public Sprite imgMusicBtnOff;
    public GameObject DialogCookie;

    // Use this for initialization
	void Awake ()
	{
        // Awake runs before Start, so the labels and Prev state are set before the first frame.
        BtnPrev.interactable = false;//disable prev button in the first block of tracks
		SetBestTimeDigits (TxtBestTimeTrack1, 1);
		SetBestTimeDigits (TxtBestTimeTrack2, 2);
		SetBestTimeDigits (TxtBestTimeTrack3, 3);
		SetBestTimeDigits (TxtBestTimeTrack4, 4);
		SetBestTimeDigits (TxtBestTimeTrack5, 5);
		SetBestTimeDigits (TxtBestTimeTrack6, 6);
		SetBestTimeDigits (TxtBestTimeTrack7, 7);
		SetBestTimeDigits (TxtBestTimeTrackTest, 8);
	}
    void Start()
    {
        // Defaults to 1, the second clip, when no choice is stored. The valid range is 0 to 2,
        // matching toggleMusic1 to toggleMusic3.
        currentBackgroundMusicInd = PlayerPrefs.GetInt("BackgroundMusicInd",1);//gets the index of the background music track

        // "MusicOn" defaults to on. Any nonzero value counts as on.
        if (PlayerPrefs.GetInt("MusicOn", 1) != 0)//check if music is on
        {            
            //play the music
            Jukebox.ChangeClipAndPlay(currentBackgroundMusicInd);
        }
        else {//music is off
            btnMusicOnOff.image.sprite = imgMusicBtnOff;//sets the image of the music button to the crossed out image
            // The stored clip is loaded even while muted, so turning music on later plays the
            // chosen clip.
            Jukebox.ChangeClipAndVolume(currentBackgroundMusicInd);//needed so that the music is paused with no clip
            Jukebox.PauseMenuBackgroundMusic();//initially pause the music
        }
        // All three dialogs start hidden. The open handlers rely on this to allow only one at a
        // time.
        dlgCredits.gameObject.SetActive(false);
        dlgMusic.gameObject.SetActive(false);
        dlgOptions.gameObject.SetActive(false);
        if (showCookieDialog()) DialogCookie.SetActive(true);//show the cookie notice until the player accepts it

        //display banner on track select
        InterstitialAndRating.ShowBanner();
    }

    public void BtnPrivacyPolicy(){//URL to ads privacy and cookies policy for our partners
        //currently defaulting to google's privacy policy, as they are the major partner
        Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
    }

	//The onClick method of the buttons for each track
	//index is going to be the track number
	public void TrackPressed(float index){
        LoadingScreen.Show();//show the loading image 
		//load the model select scene
		
        PlayerPrefs.SetInt("ChosenTrack", (int)index);//save the chosen track to prefs
		// "ChosenTrack" must be saved before the scene load so the next scene can read it.
		Application.LoadLevel("MenuSelectBike");
	}

    public void BtnPrevPressed()
    {
        LoadingScreen.Show();//show the loading image 
        // Reloads this same scene, which rebuilds the first page from stored prefs.
        Application.LoadLevel("MenuSelectTrack");//load first block of tracks menu
    }

    public void BtnNextPressed()
    {
        LoadingScreen.Show();//show the loading image 
        Application.LoadLevel("MenuSelectTrack2");//load next block of tracks menu
    }

    public void BtnCreditsPressed()
    {
        //check if the music or options dlg is already set to display, so they cannot open simultaneously
        if (dlgMusic.gameObject.activeInHierarchy == false && dlgOptions.gameObject.activeInHierarchy == false)
        {
            //set the dlg to display
            dlgCredits.gameObject.SetActive(true);
        }
    }

    public void BtnOKCredits(){//close credits dialog box
        //set the credits image to not display
        dlgCredits.gameObject.SetActive(false);
    }
    
    public void BtnOptionsPressed()
    {
        //check if the credit or music dlg is already set to display, so they cannot open simultaneously
        if (dlgCredits.gameObject.activeInHierarchy == false && dlgMusic.gameObject.activeInHierarchy == false)
        {
            //set the dlg to display
            dlgOptions.gameObject.SetActive(true);
            //check the current toggle state of speedometer and set the toggle circle accordingly

            if (PlayerPrefs.GetInt("SpeedometerOn", 1) != 0)//On
                toggleSpeedometer.isOn = true;//enable the on circle
            else { toggleSpeedometer.isOn = false; }//enable the off circle

            if (PlayerPrefs.GetInt("SfxOn", 1) != 0)//On
                toggleSfx.isOn = true;//enable the on circle
            else { toggleSfx.isOn = false; }//enable the off circle

            // SpeedometerType is 0 for km/h and 1 for mph. km/h is the default, and exactly one of
            // the two toggles ends up on.
            if (PlayerPrefs.GetInt("SpeedometerType", 0) == 0)
            {
                toggleKmh.isOn = true;
                toggleMph.isOn = false;
            }
            else
            {
                toggleKmh.isOn = false;
                toggleMph.isOn = true;
            }
        }
    }
    public void ToggleSpeedometer(){
        // Persists the toggle's current state, so this must be wired to run after isOn changes.
        if (toggleSpeedometer.isOn == true)
            PlayerPrefs.SetInt("SpeedometerOn", 1);//set speedometer to on
        else if (toggleSpeedometer.isOn == false)
            PlayerPrefs.SetInt("SpeedometerOn", 0);//set speedometer to off
    }
    public void ToggleSfx()
    {
        if (toggleSfx.isOn == true)
            PlayerPrefs.SetInt("SfxOn", 1);//set sfx to on
        else if (toggleSfx.isOn == false)
            PlayerPrefs.SetInt("SfxOn", 0);//set sfx to off
    }
    public void ToggleKmh()
    {
        PlayerPrefs.SetInt("SpeedometerType", 0);//speedometer is km/h type
    }

    public void ToggleMph()
    {
        PlayerPrefs.SetInt("SpeedometerType", 1);//speedometer is mp/h type
    }

    public void BtnOKOptions()
    {//close options dialog box
        //set the options image to not display
        dlgOptions.gameObject.SetActive(false);
    }

    public void BtnMusicPressed()
    {
        

        //check if the credits or options dlg is already set to display, so they cannot open simultaneously
        if (dlgCredits.gameObject.activeInHierarchy == false && dlgOptions.gameObject.activeInHierarchy == false)
        {
            //set the dlg to display
            dlgMusic.gameObject.SetActive(true);

            //check the current toggle state and set the toggle circle accordingly

            if (currentBackgroundMusicInd == 0)//first music file
                toggleMusic1.isOn = true;//enable the first circle
            else if (currentBackgroundMusicInd == 1)//second music file
                toggleMusic2.isOn = true;//enable the second circle
            else if (currentBackgroundMusicInd ==2)//third music file
                toggleMusic3.isOn = true;//enable the third circle
        }
    }

    public void BtnOKMusic()
    {//close music dialog box
        //set the music image to not display
        dlgMusic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each music toggle stores its index in both the field and prefs. With music on, it plays the
    /// clip now. With music off, it only loads the clip, so unmuting plays it.
    /// </summary>
    public void ToggleMusic1(){        
        if (PlayerPrefs.GetInt("MusicOn", 1) != 0)//Music On
        {
            //change the music clip on state change, and play it
            PlayerPrefs.SetInt("MusicOn", 1);
            btnMusicOnOff.image.sprite = imgMusicBtnOn;
            currentBackgroundMusicInd = 0;
            // Writing "MusicOn" again keeps it at 1, and the button sprite matches the playing
            // state.
            PlayerPrefs.SetInt("BackgroundMusicInd", 0);//save the music ind variable, and use it when starting tracks etc to Jukebox.PlayMenuBackgroundMusic(index) as these functions don't change music clips
            Jukebox.ChangeClipAndPlay(currentBackgroundMusicInd);            
        }
        else {//Music off
            //just change the music track e.g. to account if user changes track while music is off
            currentBackgroundMusicInd = 0;
            Jukebox.ChangeClipAndVolume(currentBackgroundMusicInd);
            PlayerPrefs.SetInt("BackgroundMusicInd", 0);//save the music ind variable, and use it when starting tracks etc to Jukebox.PlayMenuBackgroundMusic(index) as these functions don't change music clips
        }
    }
    public void ToggleMusic2()
    {
        if (PlayerPrefs.GetInt("MusicOn", 1) != 0)//Music On
        {
            //change the music clip, and play it
            PlayerPrefs.SetInt("MusicOn", 1);
            btnMusicOnOff.image.sprite = imgMusicBtnOn;
            currentBackgroundMusicInd = 1;
            PlayerPrefs.SetInt("BackgroundMusicInd", 1);//save the music ind variable, and use it when starting tracks etc to Jukebox.PlayMenuBackgroundMusic(index) as these functions don't change music clips
            Jukebox.ChangeClipAndPlay(currentBackgroundMusicInd);
        }
        else {//Music off
            //just change the music track e.g. to account if user changes track while music is off
            currentBackgroundMusicInd = 1;
            Jukebox.ChangeClipAndVolume(currentBackgroundMusicInd);
            PlayerPrefs.SetInt("BackgroundMusicInd", 1);//save the music ind variable, and use it when starting tracks etc to Jukebox.PlayMenuBackgroundMusic(index) as these functions don't change music clips
        }
    }
    public void ToggleMusic3()
    {
        if (PlayerPrefs.GetInt("MusicOn", 1) != 0)//Music On
        {
            //change the music clip, and play it
            PlayerPrefs.SetInt("MusicOn", 1);
            btnMusicOnOff.image.sprite = imgMusicBtnOn;
            currentBackgroundMusicInd = 2;
            PlayerPrefs.SetInt("BackgroundMusicInd", 2);//save the music ind variable, and use it when starting tracks etc to Jukebox.PlayMenuBackgroundMusic(index) as these functions don't change music clips
            Jukebox.ChangeClipAndPlay(currentBackgroundMusicInd);
        }
        else
        {//Music off
         //just change the music track e.g. to account if user changes track while music is off
            currentBackgroundMusicInd = 2;
            Jukebox.ChangeClipAndVolume(currentBackgroundMusicInd);
            PlayerPrefs.SetInt("BackgroundMusicInd", 2);//save the music ind variable, and use it when starting tracks etc to Jukebox.PlayMenuBackgroundMusic(index) as these functions don't change music clips
        }
    }

    /// <summary>
    /// Flips "MusicOn" and keeps the button sprite in step with it.
    /// </summary>
    public void MusicOnOff()
    {
        if (PlayerPrefs.GetInt("MusicOn", 1) != 0)//music on
        {
            PlayerPrefs.SetInt("MusicOn", 0);          
            btnMusicOnOff.image.sprite = imgMusicBtnOff;

            Jukebox.PauseMenuBackgroundMusic();            
        }
        else {//music off
            PlayerPrefs.SetInt("MusicOn", 1);
            btnMusicOnOff.image.sprite = imgMusicBtnOn;

            // The clip is reloaded first, so unmuting plays the currently selected index.
            Jukebox.ChangeClipAndPlay(currentBackgroundMusicInd);
            Jukebox.PlayMenuBackgroundMusic();
            
        }
    }

    //displays the Best time of the track to the user
    public void SetBestTimeDigits(Text txt, int track){//displays the best time on the text field passed as parameter; takes the track index
        float minSecMs;
        int min;
        int sec;
        int secDt;
        int secUh;
        int ms;

        if (track == 1) {//first track
            // Track 1 reads key "BestTime" and tracks 2 to 7 read "BestTime1" to "BestTime6", one
            // below the track number.
            minSecMs = PlayerPrefs.GetFloat("BestTime", 0);//get the best time of the track 1
            min = (int)(minSecMs / 60);//get the minutes
            sec = (int)(minSecMs % 60);//get seconds
            secDt = sec / 10;//tens of seconds
            secUh = sec % 10;//unit of seconds
            // Worked example: 83.47 s gives min 1, sec 23, digits 2 and 3, and 834 % 10 = 4, shown
            // as "1 : 23 : 4". A missing key reads 0 and shows "0 : 00 : 0".
            ms = (int)(minSecMs * 10);//get tenths of second : instead of showing hundreths of second
            ms = ms % 10;//leave only the tenth of the second

            txt.text = min.ToString() + " : " + secDt.ToString() + secUh.ToString() + " : " + ms.ToString();
        }
        else if (track <= 7){
            minSecMs = PlayerPrefs.GetFloat("BestTime" + (track - 1).ToString(), 0);
            min = (int)(minSecMs / 60);//get the minutes
            sec = (int)(minSecMs % 60);//get seconds
            secDt = sec / 10;//tens of seconds
            secUh = sec % 10;//unit of seconds
            ms = (int)(minSecMs * 10);//get tenths of second : instead of showing hundreths of second
            ms = ms % 10;//leave only the tenth of the second
            txt.text = min.ToString() + " : " + secDt.ToString() + secUh.ToString() + " : " + ms.ToString();
        }
        else if (track == 8) {
            // The test track is passed as 8 and reads "BestTime8", not "BestTime7".
            minSecMs = PlayerPrefs.GetFloat("BestTime" + track.ToString(), 0);//test track labelled as 8 here
            min = (int)(minSecMs / 60);//get the minutes
            sec = (int)(minSecMs % 60);//get seconds
            secDt = sec / 10;//tens of seconds
            secUh = sec % 10;//unit of seconds
            ms = (int)(minSecMs * 10);//get tenths of second : instead of showing hundreths of second
            ms = ms % 10;//leave only the tenth of the second
            txt.text = min.ToString() + " : " + secDt.ToString() + secUh.ToString() + " : " + ms.ToString();
        }
    }   

	//The onClick method for the quit button
	//Allows the user to quit the game and exit such as on an Android device
	public void Quit(){
		Application.Quit();
	}

    //checks if the cookies details dialog should be displayed; bool returned
    public bool showCookieDialog() {//Return true if one of conditions is true
        bool cookieDialogStatus = false;//value of this variable is returned
        // Any nonzero value counts as accepted. CookieOk stores 1.
        if (PlayerPrefs.GetInt("CookiesAccepted", 0) != 0) {//check if this dialog was shown before
            return false;//if the cookies details were accepted once then don't show the notice ever again
        }

        // Once set, this is never cleared. Any later failure therefore makes the method return
        // true.
        bool errorOccured = false;//set to true in case there was any error when checking GSM, Time Zone, SIM

        //setting up an array of country codes of all countries belonging to EU
        string[] countryCodesArr = new string[] { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "GF", "PF", "TF", "DE", "GR", "HU", "IE",
            "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "ES", "GB" };
        //configure the list to compare to with contents of this array
        List<string> countryCodesListComparedTo = new List<string>();
        countryCodesListComparedTo.AddRange(countryCodesArr);



        //get the android phone country codes

        //getting an instance of the phone service
        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
        string Context_TELEPHONY_SERVICE = contextClass.GetStatic<string>("TELEPHONY_SERVICE");
        AndroidJavaObject telephonyManager = currentActivity.Call<AndroidJavaObject>("getSystemService", Context_TELEPHONY_SERVICE); 

        //variables to store fetchted country ISO codes
        string countryCodeSIM;
        string countryCodeGSM;

        //try to fetch the simCArrierIso returned as a string of some length
        try
        {
            //get the SIM Country ISO
            countryCodeSIM = telephonyManager.Call<string>("getSimCountryIso");
            // Only two-letter codes are compared. Null, empty or longer values fall through to the
            // network check.
            if (countryCodeSIM != null && countryCodeSIM.Length == 2)//check for nulls and string length
            {
                // The list holds upper-case codes, so the device value is upper-cased before the
                // exact Equals match.
                countryCodeSIM = countryCodeSIM.ToUpper();
                for (int i = 0; i < countryCodesListComparedTo.Count; i++)
                {
                    if (countryCodesListComparedTo[i].Equals(countryCodeSIM))
                    {
                        //show cookies image
                        cookieDialogStatus = true;
                        return cookieDialogStatus;
                    }
                }
            }

        }
        catch (System.Exception) {
            errorOccured = true;
        }

        //continue if some error occuted while checking the SIM country Code, or if the value is not on the list
        try
        {
            int phoneType = telephonyManager.Call<int>("getPhoneType");
            int PHONE_TYPE_CDMA = telephonyManager.GetStatic<int>("PHONE_TYPE_CDMA");
            // On CDMA phones the network country is skipped and the time zone check decides.
            if (phoneType != PHONE_TYPE_CDMA)//CDMA has no Network Country ISO available
            {
                //get GSM Country ISO
                countryCodeGSM = telephonyManager.Call<string>("getNetworkCountryIso");
                if (countryCodeGSM != null && countryCodeGSM.Length == 2)
                {
                    countryCodeGSM = countryCodeGSM.ToUpper();
                    for (int i = 0; i < countryCodesListComparedTo.Count; i++)
                    {
                        if (countryCodesListComparedTo[i].Equals(countryCodeGSM))
                        {
                            //show cookies image
                            cookieDialogStatus = true;
                            return cookieDialogStatus;
                        }
                    }
                }
            }
        }
        catch (System.Exception) {
            errorOccured = true;
        }

        //get the device set Time Zone
        AndroidJavaClass timeZoneClass = new AndroidJavaClass("java.util.TimeZone");
        AndroidJavaObject tz = timeZoneClass.CallStatic<AndroidJavaObject>("getDefault");
        string tzId = tz.Call<string>("getID");

        //check if some error occured or length is bad
        tzId = tzId.ToLower();
        try
        {
            // Short IDs such as "UTC" are treated like an error, so the notice shows.
            if (tzId.Length < 10)
            {
                errorOccured = true;
            }
            else if (tzId.Contains("euro"))//Europe
            {
                //show cookies image
                cookieDialogStatus = true;
                return cookieDialogStatus;
            }
        }
        catch (System.Exception) {
            errorOccured = true;
        }

        //do it again for europe substring
        try
        {
            if (tzId.Length < 10)
            {
                errorOccured = true;
            }
            else if (tzId.Contains("europe"))//Europe
            {
                //show cookies image
                cookieDialogStatus = true;
                return cookieDialogStatus;
            }
        }
        catch (System.Exception)
        {
            errorOccured = true;
        }


        // When the country cannot be determined, the notice is shown rather than hidden.
        if (errorOccured == true) //error occured, show notice to be safe
        {
            //show cookies image
            cookieDialogStatus = true;
            return cookieDialogStatus;
        }

        return cookieDialogStatus;
    }

    public void CookieDetails(){//Have Cookie details prefab loaded and set to show
        //if this actio is taken, then show user some cookie details
        DialogCookie.SetActive(true);

        // Opens the same policy page as BtnPrivacyPolicy while the dialog is shown.
        Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
    }

    public void CookieOk(){//sets PlayerPrefs to prefarably accepted cookie settings
        // Hiding the dialog and storing the flag together keeps showCookieDialog from returning
        // true again.
        DialogCookie.SetActive(false);
        PlayerPrefs.SetInt("CookiesAccepted", 1);//so the notice does not get displayed again after the player agreed that cookies are ok
    }
}
