/*
 * Draws a menu screen with the immediate-mode GUI each frame: background, title and car art, three
 * buttons that load the SelectLevel, Options and Main scenes, and a wobbling ad tile. Two
 * coroutines drive the ad tile, and OnGUI restarts each one whenever its guard flag is false.
 * GetMyAdIndex picks which image and address to use and holds its flag for myAdChangingFrequency
 * seconds. JiggleMyAd steps RotationAngle through a short sway. Awake fills the address list that
 * the ad button indexes with the same MyAdIndex as the image list, and brings in the jukebox's
 * menu music when the MusicOn preference allows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class PreSelectLevelScript : MonoBehaviour{
/// <summary>
/// Screen width and height, refreshed at the start of every OnGUI call so layout fractions follow
/// resizes.
/// </summary>
private float sw;
private float sh;
	public Texture TextureBackgroundImage;
	public Texture TextureCarImage;
	public Texture TextureGameNameImage;
	public GUIStyle StyleButtonLevels;
	public GUIStyle StyleButtonOptions;
	public GUIStyle StyleButtonBack;
	public AudioSource ClickSoundAudioSource;
	/// <summary>
	/// Set by the Levels button and cleared once no level is loading; while set, OnGUI draws the
	/// loading texture on top.
	/// </summary>
	private bool LoadingScreenOn;
	public Texture TextureLoadingScreen;
	private bool ShowMyAd;
	public GUIStyle StyleButtonEmpty;
	public Texture TextureAdHeaderImage;
	/// <summary>
	/// True while a JiggleMyAd run is in progress, so OnGUI starts at most one at a time.
	/// </summary>
	public bool CalledJiggleMyAd;
	private float RotationAngle;
	public List<Texture> ListOfMyAdImages;
	public List<string> ListOfMyGameAddresses;
	/// <summary>
	/// True during the wait inside GetMyAdIndex; OnGUI starts a new run only after it clears.
	/// </summary>
	public bool CalledGetMyAdIndex;
	public bool CalledGetMyAdIndexFirstTime;
	/// <summary>
	/// Shared index into both ListOfMyAdImages and ListOfMyGameAddresses, so the address list needs
	/// at least as many entries as the image list.
	/// </summary>
	public int MyAdIndex;
	/// <summary>
	/// Seconds each ad stays before GetMyAdIndex advances; the int is converted to float for
	/// WaitForSeconds.
	/// </summary>
	public int myAdChangingFrequency;
	public PreSelectLevelScript(){
		ShowMyAd = true;
		ListOfMyAdImages = new System.Collections.Generic.List<UnityEngine.Texture>();
		ListOfMyGameAddresses = new System.Collections.Generic.List<System.String>();
		myAdChangingFrequency = 4;
	}
	public virtual void OnGUI (){
		sw = Screen.width;
		sh = Screen.height;
		GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);
		// Rects are fractions of the screen, e.g. on 800x480 the title sits at (64, 4.8) sized
		// 360x192.
		GUI.DrawTexture(new Rect(sw * 0.08f, sh * 0.01f, sw * 0.45f, sh * 0.4f), TextureGameNameImage);
		GUI.DrawTexture(new Rect(sw * 0.12f, sh * 0.22f, sw * 0.45f, sh * 0.7f), TextureCarImage);
		var width = 0.15f;
		var height = 0.13f;
		var xpos = 0.555f;
		if(GUI.Button(new Rect(sw * xpos, sh * 0.31f, sw * width, sh * height), "", StyleButtonLevels)){
			// Click sound plays unless the "SfxOn" preference is 0; a missing key counts as on, and
			// a click already playing is not restarted.
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			LoadingScreenOn = true;Application.LoadLevel("SelectLevel");
		}
		if(GUI.Button(new Rect(sw * xpos, sh * 0.43f, sw * width, sh * height), "", StyleButtonOptions)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			Application.LoadLevel("Options");
		}
		if(GUI.Button(new Rect(sw * xpos, sh * 0.55f, sw * width, sh * height), "", StyleButtonBack)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			Application.LoadLevel("Main");
		}
		// The box is centred from the texture's pixel size, e.g. a 200x100 texture on 800x480
		// lands at (300, 190); depth -10 puts it in front of other GUI.
		if (LoadingScreenOn == true) {
			GUI.depth = -10;
			GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width) / 2, (Screen.height - TextureLoadingScreen.height) / 2, TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
		}
		if (Application.isLoadingLevel == false) LoadingScreenOn = false;
		if (ShowMyAd == true) {
			var xPositionAd = sw * 0.75f;
			var yPositionAd = sh * 0.25f;
			var widthAd = sw * 0.12f;
			var heightAd = sh * 0.21f;
			GUI.DrawTexture(new Rect(xPositionAd - sw * 0.02f, yPositionAd - sh * 0.13f, sw * 0.16f, sh * 0.14f), TextureAdHeaderImage);
			// Restarting here makes the index change every myAdChangingFrequency seconds while the
			// ad is visible.
			if (CalledGetMyAdIndex == false) StartCoroutine(GetMyAdIndex());
			if (GUI.Button(new Rect(xPositionAd, yPositionAd, widthAd, heightAd), "", StyleButtonEmpty)) Application.OpenURL(ListOfMyGameAddresses[MyAdIndex]);
			//move ad
			var pivotPoint = new Vector2(xPositionAd + widthAd/2, yPositionAd + heightAd/2);
			if (CalledJiggleMyAd == false) StartCoroutine(JiggleMyAd());
			// The rotation affects GUI drawn after this call, so it comes after the header and
			// button and applies only to the ad image.
			GUIUtility.RotateAroundPivot(RotationAngle, pivotPoint);
			GUI.DrawTexture(new Rect(xPositionAd, yPositionAd, widthAd, heightAd), ListOfMyAdImages[MyAdIndex], ScaleMode.ScaleToFit, true);
		}
		
		
	}
	public virtual IEnumerator GetMyAdIndex(){
		CalledGetMyAdIndex = true;
		// The first run picks a random image; Random.Range with ints excludes the upper bound, so
		// 3 images give 0, 1 or 2.
		if (CalledGetMyAdIndexFirstTime == false) {
			CalledGetMyAdIndexFirstTime = true;
			MyAdIndex = UnityEngine.Random.Range(0, ListOfMyAdImages.Count);
		}
		else {
			// Later runs step forward and wrap, e.g. with 3 images 2 becomes 0.
			MyAdIndex++;
			if (MyAdIndex > ListOfMyAdImages.Count-1) MyAdIndex = 0;
		}
		yield return new WaitForSeconds(myAdChangingFrequency);
		CalledGetMyAdIndex = false;
	}
	public virtual IEnumerator JiggleMyAd(){
		// Sequence: angle 0 for 0.625 s, then alternating +1.7 and -1.7 degrees every 0.125 s,
		// ending at +1.7; the next run resets it to 0.
		var rotationValue = 1.7f;
		var yieldTime = 0.125f;
		CalledJiggleMyAd = true;
		RotationAngle = 0;
		yield return new WaitForSeconds(yieldTime*5);
		RotationAngle = rotationValue;
		yield return new WaitForSeconds(yieldTime);
		RotationAngle = -rotationValue;
		yield return new WaitForSeconds(yieldTime);
		RotationAngle = rotationValue;
		yield return new WaitForSeconds(yieldTime);
		RotationAngle = -rotationValue;
		yield return new WaitForSeconds(yieldTime);
		RotationAngle = rotationValue;
		CalledJiggleMyAd = false;
	}
	public virtual void Awake (){
		// Order must match ListOfMyAdImages, since both are read with MyAdIndex.
		ListOfMyGameAddresses.Add("market://details?id=com.telnevo.motorcyclechallenge");
		ListOfMyGameAddresses.Add("market://details?id=com.telnevo.rallycross");
		ListOfMyGameAddresses.Add("market://details?id=com.telnevo.racingrc");
		// Music is handled only if MusicOn is not 0 (missing counts as on) and a jukebox instance
		// exists.
		if ((PlayerPrefs.GetInt("MusicOn", 1) != 0) && (JukeboxScript.instance != null)){
			if (JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == true){
				var backgroundMusicVolume = JukeboxScript.instance.MaxBackgroundMusicVolume;
				if (JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < backgroundMusicVolume) StartCoroutine (JukeboxScript.instance.FadeMenuBackgroundMusicIn());
			}
			if (JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == false){
				JukeboxScript.instance.Play();
				// Silent music is started at volume 0 so the fade begins from nothing.
				JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume = 0;
				StartCoroutine (JukeboxScript.instance.FadeMenuBackgroundMusicIn());
			}
		}
	}
	public virtual void Main(){}
}
