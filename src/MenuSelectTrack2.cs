using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuSelectTrack2 : MonoBehaviour
{
    public Text TxtBestTimeTrack8;
    public Text TxtBestTimeTrack9;
    public Text TxtBestTimeTrack10;
    public Button BtnPrev;
    public Button BtnNext;

    // Use this for initialization
    void Awake()
    {
        //display banner on track select
        InterstitialAndRating.ShowBanner();
        // This is the last page, so Next stays disabled and BtnNextPressed does nothing.
        BtnNext.interactable = false;//disable next button - youre in track 2 of 2 menus with tracks
        SetBestTimeDigits(TxtBestTimeTrack8, 8);
        SetBestTimeDigits(TxtBestTimeTrack9, 9);
        SetBestTimeDigits(TxtBestTimeTrack10, 10);

        //play or pause background music depending on the music setting
        if (PlayerPrefs.GetInt("MusicOn", 1) != 0)//Music On
            Jukebox.PlayMenuBackgroundMusic();
        else
            Jukebox.PauseMenuBackgroundMusic();
    }

    void Start()
    {

    }


    //The onClick method of the buttons for each track
    //index is going to be the track number
    public void TrackPressed(float index)
    {
        LoadingScreen.Show();//show the loading image 
        //load the model select scene


        PlayerPrefs.SetInt("ChosenTrack", (int)index);//save the chosen track to prefs
        Application.LoadLevel("MenuSelectBike");
    }

    public void BtnPrevPressed()
    {
        LoadingScreen.Show();//show the loading image 
        Application.LoadLevel("MenuSelectTrack");//load first block of tracks menu
    }

    public void BtnNextPressed()
    {//next button disabled on this scene
    }

    //displays the Best time of the track to the user
    public void SetBestTimeDigits(Text txt, int track)
    {//displays the best time on the text field passed as parameter; takes the track index
        float minSecMs;
        int min;
        int sec;
        int secDt;
        int secUh;
        int ms;

        // Track 8 reads "BestTime7". Tracks 9 and 10 read keys matching their own number.
        if (track == 8)
        {
            minSecMs = PlayerPrefs.GetFloat("BestTime" + (track - 1).ToString(), 0);
            min = (int)(minSecMs / 60);//get the minutes
            sec = (int)(minSecMs % 60);//get seconds
            secDt = sec / 10;//tens of seconds
            secUh = sec % 10;//unit of seconds
            // Worked example: 125.9 s gives "2 : 05 : 9". A missing key shows "0 : 00 : 0".
            ms = (int)(minSecMs * 10);//get tenths of second : instead of showing hundreths of second
            ms = ms % 10;//leave only the tenth of the second
            txt.text = min.ToString() + " : " + secDt.ToString() + secUh.ToString() + " : " + ms.ToString();
        }
        else
        {
            minSecMs = PlayerPrefs.GetFloat("BestTime" + track.ToString(), 0);
            min = (int)(minSecMs / 60);//get the minutes
            sec = (int)(minSecMs % 60);//get seconds
            secDt = sec / 10;//tens of seconds
            secUh = sec % 10;//unit of seconds
            ms = (int)(minSecMs * 10);//get tenths of second : instead of showing hundreths of second
            ms = ms % 10;//leave only the tenth of the second
            txt.text = min.ToString() + " : " + secDt.ToString() + secUh.ToString() + " : " + ms.ToString();
        }
    }
}
