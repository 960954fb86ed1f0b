/*
 * Runs a car selection screen where one car object in ArrayOfCars is active at a time. The arrow
 * buttons cycle which car is active, wrapping at both ends. Buy spends stored money to unlock the
 * shown car, and Next loads SelectLevel only for an unlocked one. State is kept in PlayerPrefs
 * under ChosenCar, Money and CarNLocked, where 1 means locked and 0 unlocked. Awake loads these
 * into fields and splits the money into digits that OnGUI draws as number textures.
 * InfoTextureIndex selects the message texture: 0 after an arrow, 1 when a locked car costs more
 * than Money, 2 for Next on a locked car, 3 for Buy on an unlocked car, 4 after a purchase.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class SelectCarScript : MonoBehaviour{
private float sw;
private float sh;
	public GUITexture GUITextureBackgroundImage;
	public Texture TextureSelectCarImage;
	public AudioSource ClickSoundAudioSource;
	public AudioSource BuySoundAudioSource;
	private bool LoadingScreenOn;
	public Texture TextureLoadingScreen;
	public GUIStyle StyleButtonLeftArrow;
	public GUIStyle StyleButtonRightArrow;
	public GUIStyle StyleButtonBack;
	public GUIStyle StyleButtonBuy;
	public GUIStyle StyleButtonNext;
	public Texture TextureMoney;
	public GameObject[] ArrayOfCars;
	/// <summary>
	/// Indexes ArrayOfCars, the price and lock arrays and ListOfCarPriceTextures together, so they
	/// must share ordering.
	/// </summary>
	public int ChosenCarIndex;
	public List<Texture2D> ListOfCarPriceTextures;
	/// <summary>
	/// Holds 0 or 1 per car, used directly as an index into ListOfLockTextures.
	/// </summary>
	public int[] ArrayOfInfoAboutCarLocked;
	public List<Texture2D> ListOfLockTextures;
	public List<Texture2D> ListOfNumberTextures;
	public int NumberOfDigitsInMoneyNow;
	/// <summary>
	/// Digits of Money, most significant first, each used as an index into ListOfNumberTextures.
	/// </summary>
	public int[] ArrayOfDigitsInMoneyNow;
	public int Money;
	public int[] ArrayOfCarPrices;
	public List<Texture2D> ListOfInfoTextures;
	public int InfoTextureIndex;
	public Vector3 StartPosition;
	public SelectCarScript(){
		ListOfCarPriceTextures = new System.Collections.Generic.List<UnityEngine.Texture2D>();
		ListOfLockTextures = new System.Collections.Generic.List<UnityEngine.Texture2D>();
		ListOfNumberTextures = new System.Collections.Generic.List<UnityEngine.Texture2D>();
		ListOfInfoTextures = new System.Collections.Generic.List<UnityEngine.Texture2D>();
	}
	public virtual void OnGUI (){
		sw = Screen.width;
		sh = Screen.height;
		// The background GUITexture's inset is stretched to the full screen every frame.
		Rect inset = GUITextureBackgroundImage.pixelInset;inset.width = sw;inset.height = sh;GUITextureBackgroundImage.pixelInset = inset;
		GUI.DrawTexture(new Rect(sw * 0.325f, sh * 0, sw * 0.36f, sh * 0.17f), TextureSelectCarImage);
		GUI.DrawTexture(new Rect(sw * 0.75f, sh * 0.05f, sw * 0.32f, sh * 0.07f), TextureMoney);
		for (var i=0; i < NumberOfDigitsInMoneyNow; i++){
			// Each digit shifts 1.4% of screen width right, e.g. 1500 draws at 0.85, 0.864, 0.878
			// and 0.892 of the width.
			GUI.DrawTexture(new Rect(sw * (0.85f + i * 0.014f), sh * 0.055f, sw * 0.03f, sh * 0.06f), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[i]]);
		}
		GUI.DrawTexture(new Rect(sw * 0.24f, sh * 0.67f, sw * 0.8f, sh * 0.08f), ListOfInfoTextures[InfoTextureIndex]);
		GUI.DrawTexture(new Rect(sw * 0.234f, sh * 0.73f, sw * 0.32f, sh * 0.07f), ListOfCarPriceTextures[ChosenCarIndex]);
		GUI.DrawTexture(new Rect(sw * 0.475f, sh * 0.18f, sw * 0.059f, sh * 0.094f), ListOfLockTextures[ArrayOfInfoAboutCarLocked[ChosenCarIndex]]);
		var width = 0.17f;
		var height = 0.14f;
		if(GUI.Button(new Rect(sw * 0.05f, sh * 0.66f, sw * width, sh * height), "", StyleButtonBack)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			LoadingScreenOn = true;Application.LoadLevel("Main");
		}
		width = 0.14f;
		height = 0.16f;
		if(GUI.Button(new Rect(sw * 0.18f, sh * 0.36f, sw * width, sh * height), "", StyleButtonLeftArrow)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			InfoTextureIndex = 0;
			ShowNextCarObjectOnTheLeft();
		}
		if(GUI.Button(new Rect(sw * 0.68f, sh * 0.36f, sw * width, sh * height), "", StyleButtonRightArrow)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			InfoTextureIndex = 0;
			ShowNextCarObjectOnTheRight();
		}
		if(GUI.Button(new Rect(sw * 0.05f, sh * 0.52f, sw * 0.17f, sh * 0.14f), "", StyleButtonBuy)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}

			// Already unlocked gives message 3; locked and unaffordable gives 1; locked and
			// affordable unlocks it.
			if (ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 0) InfoTextureIndex = 3;
			else if (ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1 && Money < ArrayOfCarPrices[ChosenCarIndex]) InfoTextureIndex = 1;
			else if (ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1 && Money >= ArrayOfCarPrices[ChosenCarIndex]){
				ArrayOfInfoAboutCarLocked[ChosenCarIndex] = 0;
				PlayerPrefs.SetInt("Car" + ChosenCarIndex.ToString() + "Locked", 0);
				// Subtracts from the stored balance, e.g. 2000 minus price 1500 leaves 500,
				// redrawn as digits [5, 0, 0].
				var moneyTemp = PlayerPrefs.GetInt("Money", 0);
				moneyTemp -= ArrayOfCarPrices[ChosenCarIndex];
				Money = moneyTemp;
				PlayerPrefs.SetInt("Money", Money);
				// A balance of 0 gives "0", one digit [0], so the money display never goes empty.
				NumberOfDigitsInMoneyNow = moneyTemp.ToString().Length;
				ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
				for (var i3 = NumberOfDigitsInMoneyNow-1; i3 >= 0; i3--) {
					ArrayOfDigitsInMoneyNow[i3] = moneyTemp % 10;
					moneyTemp /= 10;
				}
				InfoTextureIndex = 4;
				if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
					if (BuySoundAudioSource.isPlaying == false) BuySoundAudioSource.Play();
				}
			}
		}
		if(GUI.Button(new Rect(sw * 0.77f, sh * 0.66f, sw * 0.17f, sh * 0.14f), "", StyleButtonNext)){
			if (PlayerPrefs.GetInt("SfxOn", 1) != 0){
				if (ClickSoundAudioSource.isPlaying == false) ClickSoundAudioSource.Play();
			}
			// A locked car only shows message 2; an unlocked one shows the loading overlay and
			// loads SelectLevel.
			if (ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1) InfoTextureIndex = 2;
			else {LoadingScreenOn = true;Application.LoadLevel("SelectLevel");}
		}
		if (LoadingScreenOn == true) {
			GUI.depth = -10;
			GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width) / 2, (Screen.height - TextureLoadingScreen.height) / 2, TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
		}
		if (Application.isLoadingLevel == false) LoadingScreenOn = false;
	}
	public virtual void Awake (){
		// Shows the banner ad while this screen is open.
		Prime31.AdMobAndroid.hideBanner(false);//show ad
		if ((PlayerPrefs.GetInt("MusicOn", 1) != 0) && (JukeboxScript.instance != null)){
			JukeboxScript.instance.Play();
			if (JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == true){
				var volume = JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume;
				var backgroundMusicVolume = JukeboxScript.instance.MaxBackgroundMusicVolume;
				if (volume < backgroundMusicVolume) StartCoroutine (JukeboxScript.instance.FadeMenuBackgroundMusicIn());
			}
		}
		sw = Screen.width;
		sh = Screen.height;
		Rect inset = GUITextureBackgroundImage.pixelInset;inset.width = sw;inset.height = sh;GUITextureBackgroundImage.pixelInset = inset;
		// Where a car switched in by the arrows is placed.
		StartPosition = new UnityEngine.Vector3(0, -1.1f, 0);
		// Fixed prices by car index; car 0 is free.
		ArrayOfCarPrices = new int[4];
		ArrayOfCarPrices[0] = 0;
		ArrayOfCarPrices[1] = 1500;
		ArrayOfCarPrices[2] = 2000;
		ArrayOfCarPrices[3] = 2500;
		// Activates the car saved as chosen, defaulting to the first.
		ChosenCarIndex = PlayerPrefs.GetInt("ChosenCar", 0);
		ArrayOfCars[ChosenCarIndex].SetActive(true);
		// More solver iterations for each car's rigidbody, which Unity uses to resolve contacts
		// and joints more accurately.
		ArrayOfCars[0].rigidbody.solverIterationCount = 20;
		ArrayOfCars[1].rigidbody.solverIterationCount = 20;
		ArrayOfCars[2].rigidbody.solverIterationCount = 20;
		ArrayOfCars[3].rigidbody.solverIterationCount = 20;
		// Written before the read loop below, so car 0 always reads as unlocked.
		PlayerPrefs.SetInt("Car0Locked", 0);//first one is always active
		ArrayOfInfoAboutCarLocked = new int[ArrayOfCars.Length];
		// Cars with no saved key default to 1, locked.
		for (var i = 0; i < ArrayOfCars.Length; i++) ArrayOfInfoAboutCarLocked[i] = PlayerPrefs.GetInt("Car" + i.ToString() + "Locked", 1);
		var moneyTemp = PlayerPrefs.GetInt("Money", 0);
		Money = moneyTemp;
		NumberOfDigitsInMoneyNow = moneyTemp.ToString().Length;
		ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
		// Fills digits from the right, e.g. 2500 gives length 4, then 0, 0, 5, 2 stored at indices
		// 3 down to 0.
		for (var i2 = NumberOfDigitsInMoneyNow-1; i2 >= 0; i2--) {
			ArrayOfDigitsInMoneyNow[i2] = moneyTemp % 10;
			moneyTemp /= 10;
		}
	}
	/// <summary>
	/// Deactivates the first active car and activates the one before it, wrapping 0 to the last
	/// index. With 4 cars, 2 goes to 1 and 0 goes to 3. If none was active, i stays 0 and the last
	/// car is shown.
	/// </summary>
	public virtual void ShowNextCarObjectOnTheLeft(){
		var i = 0;
		for (var i2 = 0; i2 < ArrayOfCars.Length; i2++){
			if (ArrayOfCars[i2].activeInHierarchy){
				i = i2;
				ArrayOfCars[i].SetActive(false);
				break;
			}
		}
		if (i == 0){
			i = ArrayOfCars.Length-1;
			ArrayOfCars[i].SetActive(true);
			ArrayOfCars[i].transform.position = StartPosition;
		}
		else {
			i--;
			ArrayOfCars[i].SetActive(true);
			ArrayOfCars[i].transform.position = StartPosition;
		}
		// Saving here means the chosen car is restored the next time Awake runs.
		PlayerPrefs.SetInt("ChosenCar", i);
		ChosenCarIndex = i;
	}
	/// <summary>
	/// Mirror of the left move: with 4 cars, 3 wraps to 0, and if no car was active, i stays 0 and
	/// car 1 is shown.
	/// </summary>
	public virtual void ShowNextCarObjectOnTheRight(){
		var i = 0;
		for (var i2 = 0; i2 < ArrayOfCars.Length; i2++){
			if (ArrayOfCars[i2].activeInHierarchy){
				i = i2;
				ArrayOfCars[i].SetActive(false);
				break;
			}
		}
		if (i == ArrayOfCars.Length-1){
			i = 0;
			ArrayOfCars[i].SetActive(true);
			ArrayOfCars[i].transform.position = StartPosition;
		}
		else {
			i++;
			ArrayOfCars[i].SetActive(true);
			ArrayOfCars[i].transform.position = StartPosition;
		}
		PlayerPrefs.SetInt("ChosenCar", i);
		ChosenCarIndex = i;
	}
	public virtual void Main(){}
}
