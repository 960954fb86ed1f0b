/*
 * Shows one bike at a time in a selection menu, cycles through the prefabs in carsScript.listCars,
 * and passes the player's choices to other scenes through PlayerPrefs. Awake restores the saved
 * indices, spawns the saved bike under activeCar and sets the passenger visibility. Start scales
 * the buttons, builds the "index of total" digit display and colours the bike, rider and
 * passenger. Keys or touches then call NextBike, PrevBike or Heads, which destroy the shown bike,
 * spawn a new one and colour it again, or call methods that save the bike index and load another
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable()]
public class MenuSelectBike : MonoBehaviour
{
	public BikeColorScript bikeColorScript;
	public BikerColorMenuScript bikerColorMenuScript;
	public PassengerColorMenuScript passengerColorMenuScript;
	
	public CarsScript carsScript; 
	public GameObject activeCar;
	public CarMenuScript carMenuScript;
	public GameObject passenger;
	
	/// <summary>
	/// Every button texture whose pixel inset ScaleGUITextures resizes to the screen.
	/// </summary>
	public List<GUITexture> listAllGts;
	
	public GUITexture gtBtnBack;
	public GUITexture gtBtnNextBike;
	public GUITexture gtBtnPrevBike;
	public GUITexture gtBtnNext;
	public GUITexture gtBtnQuit;
	public GUITexture gtBtnHeads; //costume/passenger/engine
	
	public GUITexture gtBtnPaintBike;
	public GUITexture gtBtnPaintDriver;
	public GUITexture gtBtnEngine;
	
	public Text txtBikeInd;
	
	/// <summary>
	/// Index into carsScript.listCars of the bike on show, from 0 to totalNroBikes-1.
	/// </summary>
	public int chosenCarInd;
	public int chosenHeadInd;
	public int chosenBodyInd;
	public int chosenPassengerHeadInd;
	public int chosenPassengerBodyInd;
	
	public Texture textureOneHead;
	public Texture textureTwoHead;
	/// <summary>
	/// Either 1 or 2; 1 hides child 1 of the spawned bike (the object stored in passenger) and 2
	/// shows it.
	/// </summary>
	public int heads;
	
	WheelCollider wheelFrontWC;
	
	public int totalNroBikes;
	/// <summary>
	/// Each list is indexed by digit value, so entry d is the sprite for digit d and each list
	/// needs ten entries, from 0 to 9.
	/// </summary>
	public List<GUITexture> listOfIndexTens = new List<GUITexture>();
	public List<GUITexture> listOfIndexOnes = new List<GUITexture>();
	public List<GUITexture> listOfTotalTens = new List<GUITexture>();
	public List<GUITexture> listOfTotalOnes = new List<GUITexture>();
	/// <summary>
	/// Holds the ones digit at [0] and the tens digit at [1]; it is allocated by InitBikeInd, so
	/// UpdateBikeInd needs InitBikeInd to run first.
	/// </summary>
	private int[] arrayOfDigitsForIndex;
	private int index;
	private int indexTens;
	private int indexOnes;
	/// <summary>
	/// The digits shown last, which UpdateBikeInd turns off before it turns on the new ones; both
	/// start at 0.
	/// </summary>
	private int prevIndexTens;
	private int prevIndexOnes;
	private int[] arrayOfDigitsForTotal;
	private int totalTens;
	private int totalOnes;
	
	public virtual void Awake () 
	{ 		
		InterstitialAndRating.ShowBanner();	
		
		Time.timeScale = 1f;
		Application.targetFrameRate = 28;
		
		// With no saved value, bike 0 and colour index 0 are used, and heads defaults to 1.
		chosenCarInd = PlayerPrefs.GetInt("ChosenCar", 0);
		chosenHeadInd = PlayerPrefs.GetInt("ChosenHead", 0);
		chosenBodyInd = PlayerPrefs.GetInt("ChosenBody", 0);
		chosenPassengerHeadInd = PlayerPrefs.GetInt("ChosenPassengerHead", 0);
		chosenPassengerBodyInd = PlayerPrefs.GetInt("ChosenPassengerBody", 0);
		heads = PlayerPrefs.GetInt("Heads", 1);
		
		// Must run before InstantiateCar, which reads carsScript.listCars.
		carsScript = (CarsScript) GameObject.Find("CarsScript").GetComponent(typeof(CarsScript));
	    
		InstantiateCar(chosenCarInd);
	    
		// Must follow InstantiateCar, because it reads child 0 of activeCar, which is the bike
		// just spawned.
		InitHeads();
		// Set in Awake so that InitBikeInd in Start, and the wrap-around in NextBike and PrevBike,
		// can use it.
		totalNroBikes = carsScript.listCars.Count;
	}
	
	public virtual void Start ()
	{	     
		if(PlayerPrefs.GetInt("MusicOn", 1) != 0) Jukebox.PlayMenuBackgroundMusic();
		else Jukebox.PauseMenuBackgroundMusic();
		
		ScaleGUITextures();
		
		// Builds the digit arrays that NextBike and PrevBike later use through UpdateBikeInd.
		InitBikeInd();
		
		bikeColorScript.InitCarColors(chosenCarInd, carMenuScript.vehicleType);
		bikerColorMenuScript.InitBikerColors(chosenCarInd, chosenHeadInd, chosenBodyInd);
		
		passengerColorMenuScript.InitPassengerColors(passenger, heads, chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);
	}	
	
	public virtual void Update()
	{
		// On any platform except Android, keys call the same actions as the buttons; the return
		// skips the touch code.
		if(Application.platform != RuntimePlatform.Android)
		{
			if(Input.GetKeyDown("left")) PrevBike();
			if(Input.GetKeyDown("right")) NextBike();		
			if(Input.GetKeyDown("b")) Back();
			if(Input.GetKeyDown("n")) Next();
			if(Input.GetKeyDown("h")) Heads();		
			if(Input.GetKeyDown("c")) PaintBike();
			if(Input.GetKeyDown("v")) PaintRiderOrPassenger();
			if(Input.GetKeyDown("e")) EngineSound();			
			return;
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			// Each touch is tested against every button, but only in its Began phase, so a held
			// finger fires once; two fingers on two buttons can fire two actions in one frame.
			for (var i = 0; i < Input.touches.Length; i++) 
			{
				if(gtBtnNextBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) NextBike();
				if(gtBtnPrevBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) PrevBike();		
				if(gtBtnBack.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) Back();
				if(gtBtnNext.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) Next();
				if(gtBtnHeads.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) Heads();
				
				if(gtBtnPaintBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) PaintBike();
				if(gtBtnPaintDriver.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) PaintRiderOrPassenger();
				if(gtBtnEngine.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began) EngineSound();
			}
		}
	}
	
	public virtual void Heads () 
	{ 
		GameObject tmpCarGO = null;
					
		// Toggles between 1 and 2, saves the new value, and rebuilds the bike so the new instance
		// starts with the matching passenger visibility.
		if(heads == 1)
		{
			heads = 2;
			gtBtnHeads.texture = textureTwoHead;
				
			// Hidden and taken off activeCar at once because Destroy only takes effect at the end
			// of the frame, so the new bike becomes child 0.
			activeCar.transform.GetChild(0).gameObject.SetActive(false);	
			Destroy(activeCar.transform.GetChild(0).gameObject);
			activeCar.transform.GetChild(0).parent = null;
			tmpCarGO = InstantiateCar(chosenCarInd);
			tmpCarGO.transform.GetChild(1).gameObject.SetActive(true);

			PlayerPrefs.SetInt("Heads", 2);
		}
		else
		{
			heads = 1;
			gtBtnHeads.texture = textureOneHead;
			
			activeCar.transform.GetChild(0).gameObject.SetActive(false);	
			Destroy(activeCar.transform.GetChild(0).gameObject);
			activeCar.transform.GetChild(0).parent = null;
			tmpCarGO = InstantiateCar(chosenCarInd);
			tmpCarGO.transform.GetChild(1).gameObject.SetActive(false);
			
			PlayerPrefs.SetInt("Heads", 1);
		}
		
		// Colouring comes after InstantiateCar, because InstantiateCar replaces carMenuScript and
		// passenger, and both are read here.
		bikeColorScript.InitCarColors(chosenCarInd, carMenuScript.vehicleType);
		bikerColorMenuScript.InitBikerColors(chosenCarInd, chosenHeadInd, chosenBodyInd);
		
		passengerColorMenuScript.InitPassengerColors(passenger, heads, chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);
	}
	
	public virtual void NextBike () 
	{ 	
		activeCar.transform.GetChild(0).gameObject.SetActive(false);
		Destroy(activeCar.transform.GetChild(0).gameObject);
		activeCar.transform.GetChild(0).parent = null;
		
		// Wraps forward: with 34 bikes, index 33 goes to 0.
		if(chosenCarInd < totalNroBikes-1) chosenCarInd++;
		else chosenCarInd = 0;
		
		// Saved at once, so scenes opened by EngineSound, which writes no index itself, still get
		// the bike on show.
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		GameObject tmpCarGO = InstantiateCar(chosenCarInd);
		
		// The new instance gets the current passenger setting, since the prefab's own state for
		// child 1 is not relied on.
		if(heads == 1) tmpCarGO.transform.GetChild(1).gameObject.SetActive(false);
		else if(heads == 2) tmpCarGO.transform.GetChild(1).gameObject.SetActive(true);	
			
		UpdateBikeInd();
		
		bikeColorScript.InitCarColors(chosenCarInd, carMenuScript.vehicleType);
		bikerColorMenuScript.InitBikerColors(chosenCarInd, chosenHeadInd, chosenBodyInd);
		
		passengerColorMenuScript.InitPassengerColors(passenger, heads, chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);
	}
	
	public virtual void PrevBike () 
	{ 
		activeCar.transform.GetChild(0).gameObject.SetActive(false);
		Destroy(activeCar.transform.GetChild(0).gameObject);
		activeCar.transform.GetChild(0).parent = null;

		// Wraps backward: with 34 bikes, index 0 goes to 33.
		if(chosenCarInd == 0) chosenCarInd = totalNroBikes-1;
		else chosenCarInd--;
		
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		GameObject tmpCarGO = InstantiateCar(chosenCarInd);
		
		if(heads == 1) tmpCarGO.transform.GetChild(1).gameObject.SetActive(false);
		else if(heads == 2) tmpCarGO.transform.GetChild(1).gameObject.SetActive(true);	
		
		UpdateBikeInd();
		
		bikeColorScript.InitCarColors(chosenCarInd, carMenuScript.vehicleType);
		bikerColorMenuScript.InitBikerColors(chosenCarInd, chosenHeadInd, chosenBodyInd);
		
		passengerColorMenuScript.InitPassengerColors(passenger, heads, chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);
	}
	
	public virtual void Back () 
	{ 				
		LoadingScreen.Show();
		
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		GC.Collect();

		Application.LoadLevel("MenuSelectTrack");		
	}	
	
	public virtual void Next () 
	{ 
		LoadingScreen.Show();
		
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		GC.Collect();
		
		// Track scenes are named by their number, so a ChosenTrack of 3 loads the scene named "3".
		Application.LoadLevel(PlayerPrefs.GetInt("ChosenTrack", 0).ToString());
	}
	
	public virtual void InitHeads () 
	{ 	
		if(heads == 1)
		{
			gtBtnHeads.texture = textureOneHead;
			
			// Child 0 of activeCar is the spawned bike, and that bike's child 1 is the passenger
			// object.
			activeCar.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			gtBtnHeads.texture = textureTwoHead;
			
			activeCar.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
		}
	}
	
	public virtual GameObject InstantiateCar (int chosenCarInd) 
	{ 
		Vector3 positionOffset = Vector3.zero;
		
		// Some bike indices get a fixed vertical offset: for example, index 26 spawns at y = -0.2,
		// index 22 at y = 0.2, and unlisted indices at 0.
		if(chosenCarInd == 22 || chosenCarInd == 25 || chosenCarInd == 31) 
			positionOffset = new Vector3(0f,0.2f,0f);
		else if(chosenCarInd == 27) positionOffset = new Vector3(0f,0f,0f);
		else if (chosenCarInd == 26 || chosenCarInd == 33) positionOffset = new Vector3(0f,-0.2f,0f);
		else if (chosenCarInd == 28 || chosenCarInd == 29 || chosenCarInd == 24) positionOffset = new Vector3(0f,-0.4f,0f);
		
		// Spawned at the offset in world space; SetParent below keeps world position by default,
		// so the offset survives reparenting.
		GameObject tmpCarGO = (GameObject)Instantiate(carsScript.listCars[chosenCarInd], positionOffset, Quaternion.identity);
		
		// The passenger is taken by position as child 1, so each bike prefab must keep it there.
		passenger = tmpCarGO.transform.GetChild(1).gameObject;
		
		tmpCarGO.transform.SetParent(activeCar.transform);
		tmpCarGO.SetActive(true);
		
		// Replaced on every spawn; its vehicleType chooses how InitCarColors colours this bike.
		carMenuScript = (CarMenuScript) tmpCarGO.GetComponent(typeof (CarMenuScript));
		
		wheelFrontWC = (WheelCollider) tmpCarGO.transform.Find("WheelColliderFront").GetComponent(typeof(WheelCollider));  
		// Puts a brake torque of 50 on the front wheel collider of the bike on display.
		if(wheelFrontWC != null) wheelFrontWC.brakeTorque = 50f;  
		
		GC.Collect();
		
		return tmpCarGO;
	}
	
	public virtual void ScaleGUITextures ()
	{
		float scaleConstantW = 800;
		// Button sizes are authored for an 800x480 screen; on 1600x960, a 100x50 inset becomes
		// 200x100. Position offsets are left unchanged.
		float widthRatio = Screen.width/ scaleConstantW;
		
		float scaleConstantH = 480;
		float heightRatio = Screen.height / scaleConstantH;
		
		foreach (GUITexture gt in listAllGts) 
		{
			// pixelInset is a Rect struct, so it is copied, changed and assigned back, once for
			// width and once for height. Running this method again would scale the insets again.
			var w = gt.pixelInset.width * widthRatio;
			Rect inset = gt.pixelInset;
			inset.width = w;
			gt.pixelInset = inset;
			var h = gt.pixelInset.height * heightRatio;  
			inset = gt.pixelInset;
			inset.height = h;
			gt.pixelInset = inset;
		}
	}	
	
	public virtual void PaintBike () 
	{ 		
		LoadingScreen.Show();

		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		Application.LoadLevel("MenuPaintBike");
		
		GC.Collect();
	}
	
	public virtual void PaintRiderOrPassenger () 
	{ 	
		LoadingScreen.Show();

		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		Application.LoadLevel("MenuPaintDriver");
			
		GC.Collect(); 
	}
	
	public virtual void EngineSound () 
	{	
		LoadingScreen.Show();
		
		Application.LoadLevel("MenuEngineSound");
		
		GC.Collect();
	}
	
	public virtual void InitBikeInd () 
	{
		// Turns off entry 0 of each index list, which matches prevIndexTens and prevIndexOnes
		// starting at 0.
		listOfIndexTens[0].enabled = false;
		listOfIndexOnes[0].enabled = false;
		
		arrayOfDigitsForIndex = new int[2];

		UpdateBikeInd();
		
		listOfTotalTens[0].enabled = false;
		listOfTotalOnes[0].enabled = false;
		
		arrayOfDigitsForTotal = new int[2];
		
		// Splits the total into its two lowest digits: 34 gives ones 4 and tens 3. The tens digit
		// of the total stays visible even when it is 0.
		var tmpTotalNroBikes = totalNroBikes;	
		for (var j = 0; j < 2; j++)
		{
			arrayOfDigitsForTotal[j] = tmpTotalNroBikes % 10;
			tmpTotalNroBikes = tmpTotalNroBikes/10;
		}
		
		totalOnes = arrayOfDigitsForTotal[0];
		totalTens = arrayOfDigitsForTotal[1];

		listOfTotalTens[totalTens].enabled = true;
		listOfTotalOnes[totalOnes].enabled = true;
	}
	
	public virtual void UpdateBikeInd () 
	{
 		// The display is 1-based: chosenCarInd 11 shows as 12, with tens 1 and ones 2. Values of
 		// 100 or more show only their two lowest digits.
 		index = chosenCarInd+1;

		var tmpIndex = index;
		for (var i = 0; i < 2; i++)
		{
			arrayOfDigitsForIndex[i] = tmpIndex % 10;
			tmpIndex = tmpIndex/10;
		}

		indexOnes = arrayOfDigitsForIndex[0];
		indexTens = arrayOfDigitsForIndex[1];
		
		listOfIndexTens[prevIndexTens].enabled = false;
		listOfIndexOnes[prevIndexOnes].enabled = false;
				
		listOfIndexTens[indexTens].enabled = true;
		listOfIndexOnes[indexOnes].enabled = true;
		
		prevIndexTens = indexTens;
		prevIndexOnes = indexOnes;

		// Hides the leading zero, so index 7 shows as "7" and not "07"; prevIndexTens still
		// records 0, so the next update turns it off harmlessly.
		if(index<10) listOfIndexTens[indexTens].enabled = false;
	}
		
	public virtual void Main () {}
}
