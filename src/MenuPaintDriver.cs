/*
 * Runs a paint menu where the player recolors the driver of the chosen vehicle, and the passenger
 * too when two heads are saved. Awake reads the saved choices from PlayerPrefs and spawns the
 * vehicle. Start scales the GUI to the screen, loads current colors into the color scripts and
 * sets up the header and part-number buttons. Each frame, Update turns clicks or touches into a
 * selected character, main part (head or body) and part index, then sends the three RGB slider
 * values drawn in OnGUI to the matching color script. Header buttons save every choice before
 * switching, and Back and Next save again before loading another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Per-frame input and the header button callbacks share the same selection state.
/// currentCharacterInd, currentMainPartInd and the two current part indices decide which renderer
/// the sliders edit. For that reason, each handler that changes them also sets the part index back
/// to 0 and reloads the slider values from that renderer.
/// </summary>
[System.Serializable]
public class MenuPaintDriver : MonoBehaviour 
{
	/// <summary>
	/// Both character scripts provide the renderer lists and counts this menu indexes into.
	/// UpdateAllPlayerPrefs calls the passenger script whatever the value of heads.
	/// </summary>
	public BikeColorScript bikeColorScript;
	public BikerColorMenuScript bikerColorMenuScript;
	public PassengerColorMenuScript passengerColorMenuScript;
	/// <summary>
	/// Awake assigns this by looking up an object by name, replacing any inspector value. Its
	/// listCars supplies the prefab that gets spawned.
	/// </summary>
	public CarsScript carsScript;

	public Camera cam;

	/// <summary>
	/// ScaleGUITextures scales the pixel inset of every GUITexture in this list once, during Start.
	/// </summary>
	public List<GUITexture> listAllGts;

	public GUITexture gtBtnBack;
	public GUITexture gtBtnNext;
	public GUITexture gtBtnInfo;
	public GUITexture gtBtnOriginal;
	public GUITexture gtBtnEx1;

	/// <summary>
	/// Holds the part-number buttons, indexed by part. For a part with n renderers or groups,
	/// buttons 0 to n-1 are activated, so the list must be at least as long as the largest
	/// nroEnabledRendHead or nroGroupsOfBodyRends.
	/// </summary>
	public List<GUITexture> listPartNumberBtnGts;

	/// <summary>
	/// These variation indices are read from PlayerPrefs in Awake and saved back through the color
	/// scripts. The head and body indices wrap to 0 once they reach the color script's
	/// maxVariations count.
	/// </summary>
	public int chosenCarInd;
	public int chosenHeadInd;
	public int chosenBodyInd;
	public int chosenPassengerHeadInd;
	public int chosenPassengerBodyInd;
	public int chosenPassengerHairInd;

	/// <summary>
	/// Only _DRIVER and _PASSENGER are tested. Any other value makes Update skip both color
	/// branches.
	/// </summary>
	public int currentCharacterInd;	//driver, passenger
	private int _DRIVER = 0;
	private int _PASSENGER = 1;

	/// <summary>
	/// Also decides which part-number handler Update calls and which renderer list the sliders
	/// edit.
	/// </summary>
	public int currentMainPartInd;	//head, body
	private int _HEAD = 0;
	private int _BODY = 1;

	/// <summary>
	/// Indexes both listRendHead, for the head renderer being edited, and listPartNumberBtnGts, for
	/// the darkened button. It goes back to 0 whenever the character, main part or variation
	/// changes.
	/// </summary>
	private int currentHeadPartInd;
	/// <summary>
	/// Index of the body renderer group being edited. The sliders always load from the first
	/// renderer in that group.
	/// </summary>
	private int currentBodyPartInd;

	/// <summary>
	/// Unset until InitPartNumberButtons runs in Start, so part-number buttons must not be
	/// recolored before then.
	/// </summary>
	private Color normalPartNumberColor;
	private Color darkenedPartNumberColor;

//hSlider Styles
	private float styleSliderFixedWidth;
	/// <summary>
	/// These style fields hold the unscaled sizes that InitGUIStyleObjects reads before it
	/// multiplies the styles by the scale ratios.
	/// </summary>
	private float styleSliderFixedHeight;

	private float styleHandleFixedWidth;
	private float styleHandleFixedHeight;

	/// <summary>
	/// Red, green and blue in the range 0 to 1. SetSliderHandleValues loads them from a renderer's
	/// color, and Update writes them back every frame through ChangeColor.
	/// </summary>
	public float hSliderValueRed;
	public float hSliderValueGreen;
	public float hSliderValueBlue;

//info styles
	private float styleInfoFixedWidth;
	private float styleInfoFixedHeight;
	private float styleInfoFont;

	/// <summary>
	/// GUIStyle is a reference type, so InitGUIStyleObjects resizes these style objects in place.
	/// OnGUI takes each slider's rect size from their scaled fixed sizes.
	/// </summary>
	public GUIStyle GUIStyleSlider;
	public GUIStyle GUIStyleHandle;
	public GUIStyle GUIStyleInfo;
	public GUIStyle GUIStyleInfoBtn;

	/// <summary>
	/// Set in Start as screen size divided by the 800 by 480 layout. OnGUI multiplies its layout
	/// coordinates by these. On a 1600 by 960 screen both ratios are 2, so the red slider at 430,
	/// 192 is drawn at 860, 384.
	/// </summary>
	public float scaleRatioX;
	public float scaleRatioY;

	public Texture2D txtInfoWindow;
	/// <summary>
	/// ShowInfoWindow sets this, and the close button drawn inside the window in OnGUI clears it.
	/// </summary>
	public bool drawInfoWindow;
	public string strInfo;

	public Texture2D txtBtnInfo;

	public Texture2D txtLoadingWindow;
	/// <summary>
	/// Back and Next set this just before a scene load so that OnGUI draws the loading texture.
	/// </summary>
	public bool drawLoadingWindow;

	/// <summary>
	/// A click or touch on gtBtnOriginal or gtBtnEx1 raises these requests, and later code in the
	/// same Update handles them. If both are set, the default request runs this frame and the Ex1
	/// request runs on the next.
	/// </summary>
	public bool setColorsToDft;
	public bool setColorsToEx1;

	public CarMenuScript carMenuScript;
	public GameObject car;

	/// <summary>
	/// The part-number handlers raise this flag. Update consumes it in the same frame by calling
	/// ScaleToBig on the current character's script.
	/// </summary>
	public bool partNumberPressed;

	/// <summary>
	/// Read from PlayerPrefs key Heads, default 1. A value of 2 shows and initialises the
	/// passenger; 1 hides it and disables the passenger button. No branch handles any other value.
	/// </summary>
	public int heads;
	/// <summary>
	/// Taken as the first and second child of the spawned vehicle, so the prefab's child order
	/// decides which object is which.
	/// </summary>
	public GameObject driver;
	public GameObject passenger;

//UI Buttons styles
	public List<Button> listBtns;
	/// <summary>
	/// listBtns and this list are filled in the same order (driver, passenger, head, body), so the
	/// _BTN_ constants index into both.
	/// </summary>
	public List<ColorBlock> listBtnColorBlocks;

	public Button btnDriver;
	public Button btnPassenger;
	public Text btnPassengerText;
	/// <summary>
	/// ColorBlock is a struct, so these are copies of each button's colors. Changes reach a button
	/// only when a block is assigned back to Button.colors.
	/// </summary>
	public ColorBlock btnDriverColorBlock;
	public ColorBlock btnPassengerColorBlock;

	public Button btnHead;
	public Button btnBody;
	public Text btnHeadText;
	public Text btnBodyText;
	/// <summary>
	/// Tracks which header button is highlighted. Tapping the button that is already selected steps
	/// to the next variation instead of only selecting it.
	/// </summary>
	public bool btnHeadSelected;
	public bool btnBodySelected;
	public ColorBlock btnHeadColorBlock;
	public ColorBlock btnBodyColorBlock;

	/// <summary>
	/// Copied from the head button's color block and reused for all four header buttons.
	/// </summary>
	public Color btnColorNormal;
	public Color btnColorHighLighted;
	public Color btnColorPressed;

	/// <summary>
	/// Indices into listBtns and listBtnColorBlocks, in the order InitListBtns and
	/// InitBtnColorBlocks add them.
	/// </summary>
	private int _BTN_DRIVER = 0;
	private int _BTN_PASSENGER = 1;
	private int _BTN_HEAD = 2;
	private int _BTN_BODY = 3;

//for client bike
	public int currentBikerRendHeadSortingOrder;
	/// <summary>
	/// These fields record the sortingOrder of the selected head renderer and of each renderer in
	/// the selected body group. They are refreshed in Start and whenever the selection goes back to
	/// part 0.
	/// </summary>
	public List<int> listCurrentBikerRendBodyGroupSortingOrders;
	public int currentPassengerRendHeadSortingOrder;
	public List<int> listCurrentPassengerRendBodyGroupSortingOrders;

	/// <summary>
	/// Set true in Awake and not changed in this class. While it is true, clicks and touches are
	/// passed to the part-number handlers.
	/// </summary>
	public bool btnPartNumberAvailable;

	/// <summary>
	/// Loads saved choices, each defaulting to 0 except Heads, and spawns the chosen vehicle. Start
	/// depends on chosenCarInd, heads and carMenuScript being set here.
	/// </summary>
	public virtual void Awake() //Awake() gets called before Start().
	{
		InterstitialAndRating.HideBanner();

		Application.targetFrameRate = 30;

		// A stored value of 0 pauses the menu music; any other value, including a missing key,
		// plays it.
		if(PlayerPrefs.GetInt("MusicOn", 1) != 0)
			Jukebox.PlayMenuBackgroundMusic();
		else
			Jukebox.PauseMenuBackgroundMusic();

		chosenCarInd = PlayerPrefs.GetInt("ChosenCar", 0);
		chosenHeadInd = PlayerPrefs.GetInt("ChosenHead", 0);
		chosenBodyInd = PlayerPrefs.GetInt("ChosenBody", 0);
		chosenPassengerHeadInd = PlayerPrefs.GetInt("ChosenPassengerHead", 0);
		chosenPassengerBodyInd = PlayerPrefs.GetInt("ChosenPassengerBody", 0);

		heads = PlayerPrefs.GetInt("Heads", 1);

		// Requires a scene object named CarsScript; GameObject.Find returns null when there is
		// none.
		carsScript = GameObject.Find("CarsScript").GetComponent(typeof(CarsScript)) as CarsScript;

		// Must run after heads is read, because spawning uses heads to show or hide the passenger
		// child.
		InstantiateAndActivate(chosenCarInd);

		btnPartNumberAvailable = true;

		strInfo = "RGB color system is a way to produce colors in computer. Create color by changing the red, green and blue component of the color. \n\n" +
						"To create brighter color, set sliders " + "more to the right. To create white, set all sliders to the far right." +
						" To create darker color, set sliders more to the left. To create black, set all sliders to the far left.";
	}

	/// <summary>
	/// Immediate-mode GUI: each HorizontalSlider call draws a slider and returns its value,
	/// possibly dragged, and Update then sends that value to the color script. Rect sizes come from
	/// the already scaled styles, while positions are layout coordinates times the scale ratios.
	/// The info window and the loading texture are drawn after the sliders, so they appear on top.
	/// </summary>
	public virtual void OnGUI()
	{
		hSliderValueRed = GUI.HorizontalSlider(new Rect(430 * scaleRatioX, 192 * scaleRatioY, GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValueRed, 0.0f, 1.0f, GUIStyleSlider, GUIStyleHandle);
		hSliderValueGreen = GUI.HorizontalSlider(new Rect(430 * scaleRatioX, 255 * scaleRatioY, GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValueGreen, 0.0f, 1.0f, GUIStyleSlider, GUIStyleHandle);
		hSliderValueBlue = GUI.HorizontalSlider(new Rect(430 * scaleRatioX, 318 * scaleRatioY, GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValueBlue, 0.0f, 1.0f, GUIStyleSlider, GUIStyleHandle);

		if(drawInfoWindow)
		{
			GUI.DrawTexture(new Rect(248 * scaleRatioX, 60 * scaleRatioY, 375 * scaleRatioX, 375 * scaleRatioY), txtInfoWindow);
			GUI.Label(new Rect(270 * scaleRatioX, 80 * scaleRatioY, 100, 50), strInfo, GUIStyleInfo);
			if(GUI.Button(new Rect(545 * scaleRatioX, 355 * scaleRatioY, 70 * scaleRatioX, 70 * scaleRatioY), txtBtnInfo, GUIStyleInfoBtn))
				drawInfoWindow = false;
		}

		if(drawLoadingWindow)
			GUI.DrawTexture(new Rect(300 * scaleRatioX, 175 * scaleRatioY, 200 * scaleRatioX, 100 * scaleRatioY), txtLoadingWindow);
	}

	/// <summary>
	/// Order matters here. The scale ratios must exist before the styles and textures are scaled,
	/// and the color scripts must be initialised before the sliders read head renderer 0. The menu
	/// opens on the driver's head with part 0 selected.
	/// </summary>
	public virtual void Start() 
	{
		scaleRatioX = Screen.width / 800.0f; //Width of GUI in original design
		scaleRatioY = Screen.height / 480.0f; //Height of GUI in original design

		InitGUIStyleObjects();
		ScaleGUITextures();

		currentHeadPartInd = 0;
		currentBodyPartInd = 0;

		// vehicleType comes from the CarMenuScript on the vehicle spawned in Awake.
		bikeColorScript.InitCarColors(chosenCarInd, carMenuScript.vehicleType);

		bikerColorMenuScript.InitBikerColors(chosenCarInd, chosenHeadInd, chosenBodyInd);

		// With a single head the passenger script is never initialised here.
		if(heads == 2) 
			passengerColorMenuScript.InitPassengerColors(passenger, heads, chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);

		currentCharacterInd = _DRIVER;
		currentMainPartInd = _HEAD;
		// Loading the sliders from head renderer 0 makes the first Update's ChangeColor write back
		// that renderer's own color instead of whatever the slider fields held.
		SetSliderHandleValues(bikerColorMenuScript.listRendHead[currentHeadPartInd].color);

		InitHeaderBtns();
		InitPartNumberButtons();
		InitHeadAndBodyRendSortingOrders();
	}

	/// <summary>
	/// Records the sortingOrder of the current head renderer and of each renderer in the current
	/// body group. It does this for the driver, and also for the passenger when heads is 2. A new
	/// list is built on every call, so earlier records are discarded.
	/// </summary>
	public virtual void InitHeadAndBodyRendSortingOrders()
	{
		currentBikerRendHeadSortingOrder = bikerColorMenuScript.listRendHead[currentHeadPartInd].sortingOrder;
		listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
		foreach(SpriteRenderer rend in bikerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd])
		{
			listCurrentBikerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
		}

		if(heads == 2)
		{
			currentPassengerRendHeadSortingOrder = passengerColorMenuScript.listRendHead[currentHeadPartInd].sortingOrder;
			listCurrentPassengerRendBodyGroupSortingOrders = new List<int>();
			foreach(SpriteRenderer rend in passengerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd])
			{
				listCurrentPassengerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
			}
		}
	}

	/// <summary>
	/// Input is read per platform: keys b, n, i and the left mouse button on any non-Android
	/// platform, and every touch in Input.touches on Android. After that, a pending part-number
	/// press enlarges the selected part. Finally, either a reset request is handled or the slider
	/// values are written to the selected renderer, on every frame.
	/// </summary>
	public virtual void Update() 
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			// Keyboard shortcuts for Back, Next and the info window, which the Android branch
			// reaches through its GUITexture buttons instead.
			if(Input.GetKeyDown("b"))
				Back();

			if(Input.GetKeyDown("n"))
				Next();

			if(Input.GetKeyDown("i"))
				ShowInfoWindow();

			if(Input.GetMouseButtonDown(0))
			{
				if(btnPartNumberAvailable)
				{
					if(currentMainPartInd == _HEAD)
						UpdatePartNumberBtnsHeadStandalone();
					else if(currentMainPartInd == _BODY)
						UpdatePartNumberBtnsBodyStandalone();
				}

				// The Original and Ex1 buttons only raise flags. The actual reset happens further
				// down this Update, after any part-number selection.
				if(gtBtnOriginal.HitTest(Input.mousePosition))
					setColorsToDft = true;

				if(gtBtnEx1.HitTest(Input.mousePosition))
					setColorsToEx1 = true;
			}
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			// Back, Next, Info and the part numbers respond only when a touch ends over them.
			// Original and Ex1 set their flag for a touch over them in any phase, so a held finger
			// raises the request on every frame.
			foreach(Touch touch in Input.touches)
			{
				if(gtBtnBack.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					Back();

				if(gtBtnNext.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					Next();

				if(gtBtnInfo.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					ShowInfoWindow();


				if(btnPartNumberAvailable)
				{
					if(currentMainPartInd == _HEAD)
						UpdatePartNumberBtnsHeadAndroid(touch);
					else if(currentMainPartInd == _BODY)
						UpdatePartNumberBtnsBodyAndroid(touch);
				}

				if(gtBtnOriginal.HitTest(touch.position))
					setColorsToDft = true;

				if(gtBtnEx1.HitTest(touch.position))
					setColorsToEx1 = true;
			}
		}

		if(partNumberPressed)
		{
			partNumberPressed = false;

			// Both branches pass the same three arguments; only the character decides which script
			// enlarges the part.
			if(currentCharacterInd == _DRIVER)
			{
				if(currentMainPartInd == _HEAD)
					bikerColorMenuScript.ScaleToBig(currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
				else if(currentMainPartInd == _BODY)
					bikerColorMenuScript.ScaleToBig(currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
			}
			else if(currentCharacterInd == _PASSENGER)
			{
				if(currentMainPartInd == _HEAD)
					passengerColorMenuScript.ScaleToBig(currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
				else if(currentMainPartInd == _BODY)
					passengerColorMenuScript.ScaleToBig(currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
			}
		}

		// A reset request replaces this frame's ChangeColor. The reset reloads the sliders from
		// the reset renderer, so on the next frame ChangeColor writes the new color back
		// unchanged.
		if(setColorsToDft)
			SetColorsToDft();
		else if(setColorsToEx1)
			SetColorsToEx1();
		else
		{
			// For heads the part index passed is currentHeadPartInd, and for bodies it is
			// currentBodyPartInd, so the second argument always belongs to the main part given
			// first.
			if(currentCharacterInd == _DRIVER)
			{
				if(currentMainPartInd == _HEAD)
					bikerColorMenuScript.ChangeColor(currentMainPartInd, currentHeadPartInd, hSliderValueRed, hSliderValueGreen, hSliderValueBlue);
				else if(currentMainPartInd == _BODY)
					bikerColorMenuScript.ChangeColor(currentMainPartInd, currentBodyPartInd, hSliderValueRed, hSliderValueGreen, hSliderValueBlue);
			}
			else if(currentCharacterInd == _PASSENGER)
			{
				if(currentMainPartInd == _HEAD)
					passengerColorMenuScript.ChangeColor(currentMainPartInd, currentHeadPartInd, hSliderValueRed, hSliderValueGreen, hSliderValueBlue);
				else if(currentMainPartInd == _BODY)
					passengerColorMenuScript.ChangeColor(currentMainPartInd, currentBodyPartInd, hSliderValueRed, hSliderValueGreen, hSliderValueBlue);
			}
		}
	}

	/// <summary>
	/// Sets the selection back to part 0 through UpdatePartNumberButtons and asks the current
	/// character's script to restore default colors for the current main part. It then reloads the
	/// sliders from part 0, so the next Update does not overwrite the restored color with old
	/// slider values.
	/// </summary>
	public virtual void SetColorsToDft()
	{
		setColorsToDft = false;

		UpdatePartNumberButtons();

		if(currentCharacterInd == _DRIVER)
		{
			if(currentMainPartInd == _HEAD)
			{
				bikerColorMenuScript.SetColorsToDft(currentMainPartInd);
				currentBikerRendHeadSortingOrder = bikerColorMenuScript.listRendHead[0].sortingOrder;
				SetSliderHandleValues(bikerColorMenuScript.listRendHead[0].color);
			}
			else if(currentMainPartInd == _BODY)
			{
				bikerColorMenuScript.SetColorsToDft(currentMainPartInd);
				listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
				foreach(SpriteRenderer rend in bikerColorMenuScript.listGroupsOfBodyRends[0])
				{
					listCurrentBikerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
				}
				// The sliders show the color of the first renderer in body group 0.
				SetSliderHandleValues(bikerColorMenuScript.listGroupsOfBodyRends[0][0].color);
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			if(currentMainPartInd == _HEAD)
			{
				passengerColorMenuScript.SetColorsToDft(currentMainPartInd);
				currentPassengerRendHeadSortingOrder = passengerColorMenuScript.listRendHead[0].sortingOrder;
				SetSliderHandleValues(passengerColorMenuScript.listRendHead[0].color);
			}
			else if(currentMainPartInd == _BODY)
			{
				passengerColorMenuScript.SetColorsToDft(currentMainPartInd);
				listCurrentPassengerRendBodyGroupSortingOrders = new List<int>();
				foreach(SpriteRenderer rend in passengerColorMenuScript.listGroupsOfBodyRends[0])
				{
					listCurrentPassengerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
				}
				SetSliderHandleValues(passengerColorMenuScript.listGroupsOfBodyRends[0][0].color);
			}
		}
	}

	/// <summary>
	/// Follows the same sequence as SetColorsToDft but applies the Ex1 preset.
	/// </summary>
	public virtual void SetColorsToEx1()
	{
		setColorsToEx1 = false;

		UpdatePartNumberButtons();

		if(currentCharacterInd == _DRIVER)
		{
			if(currentMainPartInd == _HEAD)
			{
				bikerColorMenuScript.SetColorsToEx1(currentMainPartInd);
				currentBikerRendHeadSortingOrder = bikerColorMenuScript.listRendHead[0].sortingOrder;
				SetSliderHandleValues(bikerColorMenuScript.listRendHead[0].color);
			}
			else if(currentMainPartInd == _BODY)
			{
				bikerColorMenuScript.SetColorsToEx1(currentMainPartInd);
				listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
				foreach(SpriteRenderer rend in bikerColorMenuScript.listGroupsOfBodyRends[0])
				{
					listCurrentBikerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
				}
				SetSliderHandleValues(bikerColorMenuScript.listGroupsOfBodyRends[0][0].color);
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			// For the passenger, the preset is requested before the head or body branch, using
			// whatever currentMainPartInd holds.
			passengerColorMenuScript.SetColorsToEx1(currentMainPartInd);
			if(currentMainPartInd == _HEAD)
			{
				currentPassengerRendHeadSortingOrder = passengerColorMenuScript.listRendHead[0].sortingOrder;
				SetSliderHandleValues(passengerColorMenuScript.listRendHead[0].color);
			}
			else if(currentMainPartInd == _BODY)
			{
				listCurrentPassengerRendBodyGroupSortingOrders = new List<int>();
				foreach(SpriteRenderer rend in passengerColorMenuScript.listGroupsOfBodyRends[0])
				{
					listCurrentPassengerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
				}
				SetSliderHandleValues(passengerColorMenuScript.listGroupsOfBodyRends[0][0].color);
			}
		}
	}

	/// <summary>
	/// Called from Start while the driver's head is current, so the driver's enabled head renderer
	/// count decides how many buttons are shown. Button 0 is darkened to mark part 0 as selected.
	/// </summary>
	public virtual void InitPartNumberButtons()
	{
		ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroEnabledRendHead);

		// Both colors share the same alpha and differ only in RGB. The darker one marks the
		// selected part number.
		normalPartNumberColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f);
		darkenedPartNumberColor = new Color(0.3137255f, 0.3137255f, 0.3137255f, 0.5019608f);

		listPartNumberBtnGts[0].color = darkenedPartNumberColor;
	}

	/// <summary>
	/// Sets both part indices to 0 and hides every part-number button. It then shows as many
	/// buttons as the current character and main part need, head renderers or body groups, and
	/// darkens button 0. For example, a driver body with 3 groups shows buttons 0 to 2, with button
	/// 0 darkened.
	/// </summary>
	public virtual void UpdatePartNumberButtons()
	{
		currentHeadPartInd = 0;
		currentBodyPartInd = 0;

		DeactivateAllPartNumberBtns();

		if(currentCharacterInd == _DRIVER)
		{
			if(currentMainPartInd == _HEAD)
			{
				ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroEnabledRendHead);
				listPartNumberBtnGts[currentHeadPartInd].color = darkenedPartNumberColor;
			}
			else if(currentMainPartInd == _BODY)
			{
				ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroGroupsOfBodyRends);
				listPartNumberBtnGts[currentBodyPartInd].color = darkenedPartNumberColor;
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			if(currentMainPartInd == _HEAD)
			{
				ActivateEnoughPartNumberBtns(passengerColorMenuScript.nroEnabledRendHead);
				listPartNumberBtnGts[currentHeadPartInd].color = darkenedPartNumberColor;
			}
			else if(currentMainPartInd == _BODY)
			{
				ActivateEnoughPartNumberBtns(passengerColorMenuScript.nroGroupsOfBodyRends);
				listPartNumberBtnGts[currentBodyPartInd].color = darkenedPartNumberColor;
			}
		}
	}

	/// <summary>
	/// Alpha is dropped, because the menu has sliders only for red, green and blue.
	/// </summary>
	public virtual void SetSliderHandleValues(Color color)
	{
		hSliderValueRed = color.r;
		hSliderValueGreen = color.g;
		hSliderValueBlue = color.b;
	}

	/// <summary>
	/// Clones listCars[chosenCarInd] at the origin, then moves it to x -5. Bicycles are placed at y
	/// -0.5 and other vehicles at y -0.3. The passenger child is shown only when heads is 2.
	/// </summary>
	public virtual void InstantiateAndActivate(int chosenCarInd)
	{
		car = Instantiate(carsScript.listCars[chosenCarInd], Vector3.zero, Quaternion.identity) as GameObject;

		carMenuScript = car.GetComponent(typeof(CarMenuScript)) as CarMenuScript;

		driver = car.transform.GetChild(0).gameObject;
		passenger = car.transform.GetChild(1).gameObject;

		Vector3 carPosition = new Vector3(-5.0f, -0.3f, 0);
		if(carMenuScript.vehicleType == VehicleType.Bicycle)
			carPosition = new Vector3(-5.0f, -0.5f, 0);
		car.transform.position = carPosition;

		car.SetActive(true);

		if(heads == 1)
			car.transform.GetChild(1).gameObject.SetActive(false);
		else if(heads == 2)
			car.transform.GetChild(1).gameObject.SetActive(true);

		// Applies a brake torque of 50 to the collider on the scene object named
		// WheelColliderFront, when that object has one.
		WheelCollider w = GameObject.Find("WheelColliderFront").GetComponent(typeof(WheelCollider)) as WheelCollider;
		if(w != null)
			w.brakeTorque = 50;
	}

	/// <summary>
	/// Saves all four head and body choices, forces a garbage collection, then loads the bike
	/// selection scene. drawLoadingWindow is set before the load starts.
	/// </summary>
	public virtual void Back()
	{
		drawLoadingWindow = true;

		UpdateAllPlayerPrefs();

		System.GC.Collect();

		Application.LoadLevel("MenuSelectBike");
	}

	/// <summary>
	/// Loads the scene whose name is the saved ChosenTrack index written as text. For example,
	/// ChosenTrack 2 loads the scene named 2.
	/// </summary>
	public virtual void Next()
	{
		drawLoadingWindow = true;

		UpdateAllPlayerPrefs();

		System.GC.Collect();

		Application.LoadLevel(PlayerPrefs.GetInt("ChosenTrack", 0).ToString());
	}

	/// <summary>
	/// Does nothing if the driver is already current. Otherwise it saves the passenger's head and
	/// body choices and moves the highlight to the driver button. It rewrites both labels with
	/// 1-based numbers, so chosenHeadInd 0 of 4 variations shows Head - 1 / 4. Last, it reloads
	/// colors, part-number buttons and sliders for the main part that stays selected.
	/// </summary>
	public virtual void BtnDriver() 
	{
		if(currentCharacterInd == _DRIVER)
			return;

		passengerColorMenuScript.UpdatePlayerPrefsHead(chosenPassengerHeadInd);
		passengerColorMenuScript.UpdatePlayerPrefsBody(chosenPassengerBodyInd);

		currentCharacterInd = _DRIVER;

		SetBtnSelected(_BTN_DRIVER);
		SetBtnUnSelected(_BTN_PASSENGER);

		string tempStr = "Head" + " - " + (chosenHeadInd+1) + " / " + bikerColorMenuScript.maxVariationsHead;
		btnHeadText.text = tempStr;

		tempStr = "Body" + " - " + (chosenBodyInd+1) + " / " + bikerColorMenuScript.maxVariationsBody;
		btnBodyText.text = tempStr;

		if(currentMainPartInd == _HEAD)
		{
			currentHeadPartInd = 0;

			bikerColorMenuScript.UpdateHeadColors(chosenHeadInd, chosenBodyInd);

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroEnabledRendHead);
			listPartNumberBtnGts[currentHeadPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(bikerColorMenuScript.listRendHead[0].color);
		}
		else if(currentMainPartInd == _BODY)
		{
			// Body colors are refreshed before the sorting orders and slider values are read from
			// group 0.
			bikerColorMenuScript.UpdateBodyColors(chosenCarInd, chosenHeadInd, chosenBodyInd);

			currentBodyPartInd = 0;

			listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
			foreach(SpriteRenderer rend in bikerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd])
			{
				listCurrentBikerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
			}

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroGroupsOfBodyRends);
			listPartNumberBtnGts[currentBodyPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(bikerColorMenuScript.listGroupsOfBodyRends[0][0].color);
		}
	}

	/// <summary>
	/// Mirrors BtnDriver. It saves the driver's head and body choices, then points every label,
	/// button and slider at the passenger's script and indices. In the scene this button is
	/// non-interactive when heads is 1.
	/// </summary>
	public virtual void BtnPassenger() 
	{
		if(currentCharacterInd == _PASSENGER)
			return;

		bikerColorMenuScript.UpdatePlayerPrefsHead(chosenHeadInd);
		bikerColorMenuScript.UpdatePlayerPrefsBody(chosenBodyInd);

		currentCharacterInd = _PASSENGER;

		SetBtnSelected(_BTN_PASSENGER);
		SetBtnUnSelected(_BTN_DRIVER);

		string tempStr = "Head" + " - " + (chosenPassengerHeadInd+1) + " / " + passengerColorMenuScript.maxVariationsHead;
		btnHeadText.text = tempStr;

		tempStr = "Body" + " - " + (chosenPassengerBodyInd+1) + " / " + passengerColorMenuScript.maxVariationsBody;
		btnBodyText.text = tempStr;

		if(currentMainPartInd == _HEAD)
		{
			currentHeadPartInd = 0;

			passengerColorMenuScript.UpdateHeadColors(chosenPassengerHeadInd, chosenPassengerBodyInd);

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(passengerColorMenuScript.nroEnabledRendHead);
			listPartNumberBtnGts[currentHeadPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(passengerColorMenuScript.listRendHead[0].color);
		}
		else if(currentMainPartInd == _BODY)
		{
			passengerColorMenuScript.UpdateBodyColors(chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);

			currentBodyPartInd = 0;

			listCurrentPassengerRendBodyGroupSortingOrders = new List<int>();
			foreach(SpriteRenderer rend in passengerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd])
			{
				listCurrentPassengerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
			}

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(passengerColorMenuScript.nroGroupsOfBodyRends);
			listPartNumberBtnGts[currentBodyPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(passengerColorMenuScript.listGroupsOfBodyRends[0][0].color);
		}
	}

	/// <summary>
	/// Saves every choice first, so a variation stepped here is stored only at the next save. The
	/// first tap after body editing only switches to head editing, and each further tap steps the
	/// current character's head variation. For example, with maxVariationsHead 3 and chosenHeadInd
	/// 2, a repeat tap gives 3, which wraps to 0 and shows Head - 1 / 3.
	/// </summary>
	public virtual void BtnHead() 
	{
		UpdateAllPlayerPrefs();

		if(currentCharacterInd == _DRIVER)
		{
			if(!btnHeadSelected)
			{
				btnHeadSelected = true;
				btnBodySelected = false;

				SetBtnSelected(_BTN_HEAD);
				SetBtnUnSelected(_BTN_BODY);
			}
			else
				chosenHeadInd++;

			// The wrap check also runs when nothing was incremented, so a saved index that is
			// already out of range falls back to 0.
			if(chosenHeadInd >= bikerColorMenuScript.maxVariationsHead)
				chosenHeadInd = 0;

			string tempStr = "Head" + " - " + (chosenHeadInd+1) + " / " + bikerColorMenuScript.maxVariationsHead;
			btnHeadText.text = tempStr;

			currentMainPartInd = _HEAD;
			currentHeadPartInd = 0;

			bikerColorMenuScript.UpdateHeadColors(chosenHeadInd, chosenBodyInd);

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroEnabledRendHead);
			listPartNumberBtnGts[currentHeadPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(bikerColorMenuScript.listRendHead[0].color);
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			if(!btnHeadSelected)
			{
				btnHeadSelected = true;
				btnBodySelected = false;

				SetBtnSelected(_BTN_HEAD);
				SetBtnUnSelected(_BTN_BODY);
			}
			else
				chosenPassengerHeadInd++;

			if(chosenPassengerHeadInd >= passengerColorMenuScript.maxVariationsHead)
				chosenPassengerHeadInd = 0;

			string tempStr = "Head" + " - " + (chosenPassengerHeadInd+1) + " / " + passengerColorMenuScript.maxVariationsHead;
			btnHeadText.text = tempStr;

			currentMainPartInd = _HEAD;
			currentHeadPartInd = 0;

			passengerColorMenuScript.UpdateHeadColors(chosenPassengerHeadInd, chosenPassengerBodyInd);

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(passengerColorMenuScript.nroEnabledRendHead);
			listPartNumberBtnGts[currentHeadPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(passengerColorMenuScript.listRendHead[0].color);
		}
	}

	/// <summary>
	/// Uses the same pattern as BtnHead, but for the body. UpdateBodyColors also receives
	/// chosenCarInd and the head index, and the sorting orders of body group 0 are recorded again.
	/// </summary>
	public virtual void BtnBody() 
	{
		UpdateAllPlayerPrefs();

		if(currentCharacterInd == _DRIVER)
		{
			if(!btnBodySelected)
			{
				btnHeadSelected = false;
				btnBodySelected = true;

				SetBtnUnSelected(_BTN_HEAD);
				SetBtnSelected(_BTN_BODY);
			}
			else
				chosenBodyInd++;

			if(chosenBodyInd >= bikerColorMenuScript.maxVariationsBody)
				chosenBodyInd = 0;

			string tempStr = "Body" + " - " + (chosenBodyInd+1) + " / " + bikerColorMenuScript.maxVariationsBody;
			btnBodyText.text = tempStr;

			bikerColorMenuScript.UpdateBodyColors(chosenCarInd, chosenHeadInd, chosenBodyInd);

			currentMainPartInd = _BODY;
			currentBodyPartInd = 0;

			listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
			foreach(SpriteRenderer rend in bikerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd])
			{
				listCurrentBikerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
			}

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(bikerColorMenuScript.nroGroupsOfBodyRends);
			listPartNumberBtnGts[currentBodyPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(bikerColorMenuScript.listGroupsOfBodyRends[0][0].color);
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			if(!btnBodySelected)
			{
				btnHeadSelected = false;
				btnBodySelected = true;

				SetBtnUnSelected(_BTN_HEAD);
				SetBtnSelected(_BTN_BODY);
			}
			else
				chosenPassengerBodyInd++;

			if(chosenPassengerBodyInd >= passengerColorMenuScript.maxVariationsBody)
				chosenPassengerBodyInd = 0;

			string tempStr = "Body" + " - " + (chosenPassengerBodyInd+1) + " / " + passengerColorMenuScript.maxVariationsBody;
			btnBodyText.text = tempStr;

			passengerColorMenuScript.UpdateBodyColors(chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);

			currentMainPartInd = _BODY;
			currentBodyPartInd = 0;

			listCurrentPassengerRendBodyGroupSortingOrders = new List<int>();
			foreach(SpriteRenderer rend in passengerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd])
			{
				listCurrentPassengerRendBodyGroupSortingOrders.Add(rend.sortingOrder);
			}

			DeactivateAllPartNumberBtns();
			ActivateEnoughPartNumberBtns(passengerColorMenuScript.nroGroupsOfBodyRends);
			listPartNumberBtnGts[currentBodyPartInd].color = darkenedPartNumberColor;

			SetSliderHandleValues(passengerColorMenuScript.listGroupsOfBodyRends[0][0].color);
		}
	}

	/// <summary>
	/// Writes the head and body choices of both characters through their color scripts.
	/// </summary>
	public virtual void UpdateAllPlayerPrefs()
	{
		bikerColorMenuScript.UpdatePlayerPrefsHead(chosenHeadInd);
		bikerColorMenuScript.UpdatePlayerPrefsBody(chosenBodyInd);

		passengerColorMenuScript.UpdatePlayerPrefsHead(chosenPassengerHeadInd);
		passengerColorMenuScript.UpdatePlayerPrefsBody(chosenPassengerBodyInd);
	}

	/// <summary>
	/// Deactivates each button's object, disables its GUITexture and resets it to the normal color,
	/// so no darkened selection is left over.
	/// </summary>
	public virtual void DeactivateAllPartNumberBtns()
	{
		foreach(GUITexture gt in listPartNumberBtnGts)
		{
			gt.gameObject.SetActive(false);

			(gt.gameObject.GetComponent(typeof(GUITexture)) as GUITexture).enabled = false;
			gt.color = normalPartNumberColor;
		}
	}

	/// <summary>
	/// Activates buttons 0 to noBtns-1 without changing their colors. A count of zero or less
	/// activates none, and a count above the list length throws.
	/// </summary>
	public virtual void ActivateEnoughPartNumberBtns(int noBtns)
	{

		for(int i = 0; i < noBtns; ++i)
		{
			listPartNumberBtnGts[i].gameObject.SetActive(true);

			(listPartNumberBtnGts[i].gameObject.GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
		}
	}

	/// <summary>
	/// Stores each style's unscaled size, then multiplies it by the scale ratios, so the ratios
	/// must be set first. Font size scales by width only and is truncated: a 14 point font becomes
	/// 21 at ratio 1.5 and 23 at ratio 1.7.
	/// </summary>
	public virtual void InitGUIStyleObjects()
	{
		styleSliderFixedWidth = GUIStyleSlider.fixedWidth;
		styleSliderFixedHeight = GUIStyleSlider.fixedHeight;

		styleHandleFixedWidth = GUIStyleHandle.fixedWidth;
		styleHandleFixedHeight = GUIStyleHandle.fixedHeight;

		styleInfoFixedWidth = GUIStyleInfo.fixedWidth;
		styleInfoFixedHeight = GUIStyleInfo.fixedHeight;
		styleInfoFont = GUIStyleInfo.fontSize;

		GUIStyleSlider.fixedWidth = styleSliderFixedWidth * scaleRatioX;
		GUIStyleSlider.fixedHeight = styleSliderFixedHeight * scaleRatioY;

		GUIStyleHandle.fixedWidth = styleHandleFixedWidth * scaleRatioX;
		GUIStyleHandle.fixedHeight = styleHandleFixedHeight * scaleRatioY;

		GUIStyleInfo.fixedWidth = styleInfoFixedWidth * scaleRatioX;
		GUIStyleInfo.fixedHeight = styleInfoFixedHeight * scaleRatioY;
		GUIStyleInfo.fontSize = (int)(styleInfoFont * scaleRatioX);
	}

	/// <summary>
	/// Scales each inset's width and height by screen size over 800 by 480 and leaves x and y
	/// alone. For example, a 100 by 50 inset on a 1200 by 720 screen becomes 150 by 75. pixelInset
	/// is a struct, so each change is assigned back as a new Rect.
	/// </summary>
	public virtual void ScaleGUITextures()
	{
		float originalScreenWidth = 800.0f;
		float horRatio = Screen.width / originalScreenWidth;
		float originalScreenHeight = 480.0f;
		float verRatio = Screen.height / originalScreenHeight;

		foreach(GUITexture gt in listAllGts)
		{
			float horizontalSize = gt.pixelInset.width * horRatio;
			gt.pixelInset = new Rect(gt.pixelInset.x, gt.pixelInset.y, horizontalSize, gt.pixelInset.height);

			float verticalSize = gt.pixelInset.height * verRatio;
			gt.pixelInset = new Rect(gt.pixelInset.x, gt.pixelInset.y, gt.pixelInset.width, verticalSize);
		}
	}

//For UI.Buttons
	public virtual void InitHeaderBtns()
	{
		// The color blocks must be captured before InitBtnColors reads the head block, and both
		// lists must be filled before SetBtnSelected indexes them.
		InitBtnBooleans();

		InitBtnColorBlocks();

		InitBtnColors();

		InitListBtns();

		InitBtnDriver();
		InitBtnPassenger();
		InitBtnHead();
		InitBtnBody();
	}

	public virtual void InitBtnBooleans()
	{
		btnHeadSelected =  true;
		btnBodySelected = false;
	}

	/// <summary>
	/// Captured before any highlight is applied, so the blocks keep the scene's colors, which
	/// SetBtnSelected and SetBtnUnSelected start from.
	/// </summary>
	public virtual void InitBtnColorBlocks()
	{
		btnDriverColorBlock = btnDriver.colors;
		btnPassengerColorBlock = btnPassenger.colors;
		btnHeadColorBlock = btnHead.colors;
		btnBodyColorBlock = btnBody.colors;

		listBtnColorBlocks = new List<ColorBlock>();
		listBtnColorBlocks.Add(btnDriverColorBlock);
		listBtnColorBlocks.Add(btnPassengerColorBlock);
		listBtnColorBlocks.Add(btnHeadColorBlock);
		listBtnColorBlocks.Add(btnBodyColorBlock);
	}

	public virtual void InitBtnColors()
	{
		// Every header button takes its unselected and pressed looks from the head button's
		// colors.
		btnColorNormal = btnHeadColorBlock.normalColor;
		btnColorHighLighted = btnHeadColorBlock.highlightedColor;
		btnColorPressed = btnHeadColorBlock.pressedColor;
	}

	public virtual void InitListBtns()
	{
		// Appends to listBtns, so the list must already exist and be empty for the _BTN_ indices
		// to line up.
		listBtns.Add(btnDriver);
		listBtns.Add(btnPassenger);
		listBtns.Add(btnHead);
		listBtns.Add(btnBody);
	}

	public virtual void InitBtnDriver()
	{
		SetBtnSelected(_BTN_DRIVER);
	}

	/// <summary>
	/// With a single head, the passenger button is made non-interactive, its label half transparent
	/// and its outlines disabled. With two heads it is left as set in the scene.
	/// </summary>
	public virtual void InitBtnPassenger()
	{
		if(heads == 1)
		{
			btnPassenger.interactable = false;

			btnPassengerText.color = new Color(1, 1, 1, 0.5f);

			Outline[] arrOL = btnPassengerText.GetComponentsInChildren<Outline>();

			foreach(Outline ol in arrOL)
			{
				ol.enabled = false;
			}
		}
	}

	public virtual void InitBtnHead()
	{
		// The head button starts highlighted, matching btnHeadSelected being true after
		// InitBtnBooleans.
		SetBtnSelected(_BTN_HEAD);

		string tempStr = "Head" + " - " + (chosenHeadInd+1) + " / " + bikerColorMenuScript.maxVariationsHead;
		btnHeadText.text = tempStr;
	}

	public virtual void InitBtnBody()
	{
		string tempStr = "Body" + " - " + (chosenBodyInd+1) + " / " + bikerColorMenuScript.maxVariationsBody;
		btnBodyText.text = tempStr;
	}

	/// <summary>
	/// Starts from the stored color block rather than the button's current one. Both normal and
	/// highlighted use the pressed color, so the button looks held down.
	/// </summary>
	public virtual void SetBtnSelected(int btnInd)
	{
		ColorBlock cb = listBtnColorBlocks[btnInd];
		cb.normalColor = btnColorPressed;
		cb.highlightedColor = btnColorPressed;

		listBtns[btnInd].colors = cb;
	}

	/// <summary>
	/// Restores normal and highlighted from the head button's colors, so all four buttons share one
	/// unselected look.
	/// </summary>
	public virtual void SetBtnUnSelected(int btnInd)
	{
		ColorBlock cb = listBtnColorBlocks[btnInd];
		cb.normalColor = btnColorNormal;
		cb.highlightedColor = btnColorHighLighted;

		listBtns[btnInd].colors = cb;
	}

	/// <summary>
	/// Tests only as many buttons as the current character has enabled head renderers. The first
	/// button under the mouse gets selected: the previous one returns to normal, the new one is
	/// darkened, its index is stored, the sliders load from that renderer and a press is flagged.
	/// </summary>
	public virtual void UpdatePartNumberBtnsHeadStandalone()
	{
		if(currentCharacterInd == _DRIVER)
		{
			for(int i = 0; i < bikerColorMenuScript.nroEnabledRendHead; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(Input.mousePosition))
				{
					listPartNumberBtnGts[currentHeadPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentHeadPartInd = i;

					SetSliderHandleValues(bikerColorMenuScript.listRendHead[currentHeadPartInd].color);

					partNumberPressed = true;
					break;
				}
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			for(int i = 0; i < passengerColorMenuScript.nroEnabledRendHead; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(Input.mousePosition))
				{
					listPartNumberBtnGts[currentHeadPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentHeadPartInd = i;

					SetSliderHandleValues(passengerColorMenuScript.listRendHead[currentHeadPartInd].color);

					partNumberPressed = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Works like the head version but without a break, so if several buttons lie under the mouse
	/// the last hit one is selected. The sliders load from the first renderer of the chosen group.
	/// </summary>
	public virtual void UpdatePartNumberBtnsBodyStandalone()
	{
		if(currentCharacterInd == _DRIVER)
		{
			for(int i = 0; i < bikerColorMenuScript.nroGroupsOfBodyRends; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(Input.mousePosition))
				{
					listPartNumberBtnGts[currentBodyPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentBodyPartInd = i;

					SetSliderHandleValues(bikerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd][0].color);

					partNumberPressed = true;
				}
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			for(int i = 0; i < passengerColorMenuScript.nroGroupsOfBodyRends; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(Input.mousePosition))
				{
					listPartNumberBtnGts[currentBodyPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentBodyPartInd = i;

					SetSliderHandleValues(passengerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd][0].color);

					partNumberPressed = true;
				}
			}
		}
	}

	/// <summary>
	/// Touch version of the head handler. A button counts only when the touch ends over it.
	/// </summary>
	public virtual void UpdatePartNumberBtnsHeadAndroid(Touch touch)
	{
		if(currentCharacterInd == _DRIVER)
		{
			for(int i = 0; i < bikerColorMenuScript.nroEnabledRendHead; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{
					listPartNumberBtnGts[currentHeadPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentHeadPartInd = i;

					SetSliderHandleValues(bikerColorMenuScript.listRendHead[currentHeadPartInd].color);

					partNumberPressed = true;
					break;
				}
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			for(int i = 0; i < passengerColorMenuScript.nroEnabledRendHead; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{
					listPartNumberBtnGts[currentHeadPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentHeadPartInd = i;

					SetSliderHandleValues(passengerColorMenuScript.listRendHead[currentHeadPartInd].color);

					partNumberPressed = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Touch version of the body handler. As in the mouse version, the last button hit by an ending
	/// touch is selected.
	/// </summary>
	public virtual void UpdatePartNumberBtnsBodyAndroid(Touch touch)
	{
		if(currentCharacterInd == _DRIVER)
		{
			for(int i = 0; i < bikerColorMenuScript.nroGroupsOfBodyRends; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{
					listPartNumberBtnGts[currentBodyPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentBodyPartInd = i;

					SetSliderHandleValues(bikerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd][0].color);

					partNumberPressed = true;
				}
			}
		}
		else if(currentCharacterInd == _PASSENGER)
		{
			for(int i = 0; i < passengerColorMenuScript.nroGroupsOfBodyRends; ++i)
			{
				if(listPartNumberBtnGts[i].HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{
					listPartNumberBtnGts[currentBodyPartInd].color = normalPartNumberColor;
					listPartNumberBtnGts[i].color = darkenedPartNumberColor;
					currentBodyPartInd = i;

					SetSliderHandleValues(passengerColorMenuScript.listGroupsOfBodyRends[currentBodyPartInd][0].color);

					partNumberPressed = true;
				}
			}
		}
	}

	/// <summary>
	/// OnGUI draws the window on every later GUI pass until its close button clears the flag.
	/// </summary>
	public virtual void ShowInfoWindow()
	{
		drawInfoWindow = true;
	}
}
