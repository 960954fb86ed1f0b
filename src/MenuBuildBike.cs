using UnityEngine;
using System.Collections.Generic;
using UI = UnityEngine.UI;

/// <summary>
/// Bike-building menu with keyboard keys off Android and touch buttons on Android.
/// </summary>
public class MenuBuildBike : MonoBehaviour
{
	public BikeColorScript bikeColorScript;
	public BikerColorMenuScript bikerColorMenuScript;
	public PassengerColorMenuScript passengerColorMenuScript;
	public CarsScript carsScript;
	public GameObject activeCar;
	public GameObject passenger;
	public List<GUITexture> listAllGts;
	public GUITexture gtBtnBack;
	public GUITexture gtBtnNextBike;
	public GUITexture gtBtnPrevBike;
	public GUITexture gtBtnNext;
	public GUITexture gtBtnQuit;
	public GUITexture gtBtnHeads;
	public GUITexture gtBtnPaintBike;
	public GUITexture gtBtnPaintDriver;
	public UI.Text txtBikeInd;
	public int chosenCarInd;
	public int chosenHeadInd;
	public int chosenBodyInd;
	public int chosenPassengerHeadInd;
	public int chosenPassengerBodyInd;
	public Texture textureOneHead;
	public Texture textureTwoHead;
	public int heads;
	private WheelCollider wheelFrontWC;
	public int totalNroBikes;
	public GameObject customBike;
		
	public GameObject wheelFrontA;
	public GameObject wheelFrontB;
	public GameObject wheelFrontC;
	public GameObject wheelColliderFront;
	
	public List<GUITexture> listOfIndexTens = new List<GUITexture>();
	public List<GUITexture> listOfIndexOnes = new List<GUITexture>();
	public List<GUITexture> listOfTotalTens = new List<GUITexture>();
	public List<GUITexture> listOfTotalOnes = new List<GUITexture>();
	private int[] arrayOfDigitsForIndex;
	private int index, indexTens, indexOnes, prevIndexTens, prevIndexOnes;
	private int[] arrayOfDigitsForTotal;
	private int totalTens, totalOnes;
	
	// Use this for initialization
	public virtual void Awake()
	{	
		InterstitialAndRating.ShowBanner();

		// Puts time back to normal speed, since the race scene runs at a scale of 0.96.
		Time.timeScale = 1;
		Application.targetFrameRate = 28;
		chosenCarInd = PlayerPrefs.GetInt("ChosenCar", 0);
		
		if(PlayerPrefs.GetInt("MusicOn", 1) != 0)
			Jukebox.PlayMenuBackgroundMusic();
		else
			Jukebox.PauseMenuBackgroundMusic();

		customBike = GameObject.Find("CustomBike");
	}

	//Called after Awake
	public virtual void Start()
	{
		ScaleGUITextures();
		
		// The wheels are found by fixed child positions (37, then 1, then 0 to 2), so reordering
		// the CustomBike hierarchy breaks these lookups.
		wheelFrontA = customBike.transform.GetChild(37).transform.GetChild(1).transform.GetChild(0).gameObject;
		wheelFrontB = customBike.transform.GetChild(37).transform.GetChild(1).transform.GetChild(1).gameObject;
		wheelFrontC = customBike.transform.GetChild(37).transform.GetChild(1).transform.GetChild(2).gameObject;	
		wheelColliderFront = customBike.transform.GetChild(29).gameObject; //vehicle->wheelColliderFront

	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (Application.platform != RuntimePlatform.Android) 
		{
			if (Input.GetKeyDown("left"))
				PrevBike();
				
			if (Input.GetKeyDown("right"))
				NextBike();
			
			if (Input.GetKeyDown("b"))
				Back();
				
			if (Input.GetKeyDown("n"))
				Next();
			
			if (Input.GetKeyDown("h"))
				Heads();
			
			if (Input.GetKeyDown("c"))
				PaintBike();
				
			if (Input.GetKeyDown("v"))
				PaintRiderOrPassenger();
		}
		else if (Application.platform == RuntimePlatform.Android) 
		{
			//OnMouseDown is only for PC and WiiU Mote. This is to check for iOS and Android.
		    for (int i = 0; i < Input.touches.Length; i++) 
			{   
			    // A button acts only when a touch ends over it, so holding a finger on it does not
			    // repeat the action.
			    if(gtBtnNextBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)            
					NextBike();
				if(gtBtnPrevBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)            
					PrevBike();
				if(gtBtnBack.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)            
					Back();
				if(gtBtnNext.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)
					Next();
				if(gtBtnHeads.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)            
					Heads();
				if(gtBtnPaintBike.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)          
					PaintBike();
				if(gtBtnPaintDriver.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Ended)          
					PaintRiderOrPassenger();
			}		
		}
	}
	
	//Has to be inside MenuBuildBike in order to call from gtBtnHeads.
	public virtual void Heads()
	{
	}

	//Has to be inside MenuBuildBike in order to call from gtBtnNext.
	public virtual void NextBike()
	{
		(wheelFrontA.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).sprite = Resources.Load("Custom/Wheels/WheelFront2", typeof(Sprite)) as Sprite;
	}

	//Has to be inside MenuBuildBike in order to call from gtBtnPrev.
	public virtual void PrevBike()
	{
		// Each press makes the three front wheel sprites and the collider 10% larger, and the
		// growth compounds, e.g. about 1.21 times after two presses.
		float incVal = 1.10f;
		Vector3 scaleA = wheelFrontA.transform.localScale;
		scaleA.x *= incVal; scaleA.y *= incVal;
		wheelFrontA.transform.localScale = scaleA;
		Vector3 scaleB = wheelFrontB.transform.localScale;
		scaleB.x *= incVal; scaleB.y *= incVal;
		wheelFrontB.transform.localScale = scaleB;
		Vector3 scaleC = wheelFrontC.transform.localScale;
		scaleC.x *= incVal; scaleC.y *= incVal;
		wheelFrontC.transform.localScale = scaleC;

		// The collider radius and suspension grow by the same factor as the sprites so that the
		// physics match what is drawn.
		WheelCollider theWheelColliderFront = (wheelColliderFront.GetComponent(typeof(WheelCollider))) as WheelCollider;			
		
		//Apply radius to the wheel's own radius
		theWheelColliderFront.radius *= incVal;
		//Change suspension distance else it will bounce the bike off ground.
		theWheelColliderFront.suspensionDistance *= incVal;
	}
	
	//Has to be inside MenuBuildBike in order to call from gtBtnBack.
	public virtual void Back()
	{
		//Show the loader screen.
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		System.GC.Collect();
		Application.LoadLevel("MenuSelectTrack");
	}
	
	//Has to be inside MenuBuildBike in order to call from gtBtnNext.
	public virtual void Next()
	{	
		int trackNro;
		
		//Show the loader screen.
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		trackNro = PlayerPrefs.GetInt("ChosenTrack", 0);
		System.GC.Collect();
		// Track scenes are named by their index, e.g. track 2 loads the scene "2".
		Application.LoadLevel(trackNro.ToString());
	}

	//Has to be inside MenuBuildBike in order to call from Start.
	public virtual void InitHeads()
	{
	}
	
	//Has to be inside MenuBuildBike in order to call from NextBike and PrevBike
	public virtual GameObject InstantiateCar(int chosenCarInd)
	{
		
		Vector3 positionOffset = new Vector3(0, 0, 0);
		//some bike's graphics for instantiating vary by a small value.
		if (chosenCarInd == 22 || chosenCarInd == 25 || chosenCarInd == 31)
			positionOffset.y = +0.2f;
		else if (chosenCarInd == 27)
			positionOffset.y = +0.0f;
		else if (chosenCarInd == 26 || chosenCarInd == 33) //next 33
			positionOffset.y = -0.2f;
		else if (chosenCarInd == 28 || chosenCarInd == 29 || chosenCarInd == 24)
			positionOffset.y = -0.4f;

		var instantiatedCar = GameObject.Instantiate(carsScript.listCars[chosenCarInd], 
			positionOffset, Quaternion.identity) as GameObject;
			
		// Child 1 of every bike prefab is taken to be the passenger.
		passenger = instantiatedCar.transform.GetChild(1).gameObject;
			
		instantiatedCar.transform.SetParent(activeCar.transform);
		instantiatedCar.SetActive(true);

		WheelCollider wheelColliderFront = (instantiatedCar.transform.Find("WheelColliderFront").GetComponent (typeof(WheelCollider))) as WheelCollider;

		// The brake torque keeps the spawned bike from rolling in the menu.
		if (wheelColliderFront != null)
			//Start with a brake -> https://answers.unity.com/questions/449742/stop-wheel-collider-from-moving-object.html
			wheelColliderFront.brakeTorque = 50;

        System.GC.Collect();
		
		return instantiatedCar;
	}
	
	//Has to be inside MenuBuildBike in order to call from Start.
	public virtual void ScaleGUITextures()
	{
		// Button sizes are designed for 800x480; on a 1600x960 screen each inset doubles in width
		// and height.
		float  refWidth = 800;
		float multWidth = Screen.width / refWidth;
		float refHeight = 480;
		float multHeight = Screen.height / refHeight;

		foreach (GUITexture gt in listAllGts)
		{
			Rect inset = gt.pixelInset;
			inset.width = inset.width * multWidth;
			inset.height = inset.height * multHeight;
			gt.pixelInset = inset;
		}			
	}

	//Has to be inside MenuBuildBike in order to call from gtBtnPaintBike.
	public virtual void PaintBike()
	{
		//Show the loader screen.
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		Application.LoadLevel("MenuPaintBike");
		System.GC.Collect();
	}
	
	//Has to be inside MenuBuildBike in order to call from gtBtnPaintDriver.
	public virtual void PaintRiderOrPassenger()
	{
		//Show the loader screen.
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenCar", chosenCarInd);
		
		Application.LoadLevel("MenuPaintDriver");
		System.GC.Collect();
	}
	
	//Has to be inside MenuBuildBike in order to call from Start.
	public virtual void InitBikeInd()
	{
		listOfIndexTens[0].enabled = false;
		listOfIndexOnes[0].enabled = false;
		
		// Digits are stored ones first; the lists are indexed by digit value, so each one needs 10
		// entries, and counts of 100 or more lose the hundreds.
		arrayOfDigitsForIndex = new int[2];
		
		//Show digits on launch
		UpdateBikeInd();
		
		///The total of bikes number doesn't change. Fill it once only.
		
		listOfTotalTens[0].enabled = false;
		listOfTotalOnes[0].enabled = false;
		
		arrayOfDigitsForTotal = new int[2];
		// Splits the total into two digits, e.g. 34 gives ones 4 and tens 3.
		var tmpTotalNroBikes = totalNroBikes;
		for (int i = 0; i < 2; i++)
		{	arrayOfDigitsForTotal [i] = tmpTotalNroBikes % 10;
			tmpTotalNroBikes /= 10;
		}

		totalOnes = arrayOfDigitsForTotal[0];
		totalTens = arrayOfDigitsForTotal[1];
		
		//Display total at menu
		listOfTotalTens[totalTens].enabled = true;
		listOfTotalOnes[totalOnes].enabled = true;
	}
	
	//Has to be inside MenuBuildBike in order to call from NextBike and PrevBike
	public virtual void UpdateBikeInd()
	{
		// The shown number is one more than the index, e.g. index 8 shows "09", and the leading
		// zero is hidden below.
		index = chosenCarInd + 1;//use plus one as text in inspector is index+1
		var tmpIndex = index;
		for (var i = 0; i < 2; i++)
		{	arrayOfDigitsForIndex [i] = tmpIndex % 10;
			tmpIndex /= 10;
		}

		indexOnes = arrayOfDigitsForIndex[0];
		indexTens = arrayOfDigitsForIndex[1];
		// The digits shown before are turned off first, so only one digit per place stays visible.
		listOfIndexTens[prevIndexTens].enabled = false;
		listOfIndexOnes[prevIndexOnes].enabled = false;
		
		//Display index at menu
		listOfIndexTens[indexTens].enabled = true;
		listOfIndexOnes[indexOnes].enabled = true;
		
		prevIndexTens = indexTens;
		prevIndexOnes = indexOnes;
		
		if (index < 10)
			listOfIndexTens[indexTens].enabled = false;
	}

}
