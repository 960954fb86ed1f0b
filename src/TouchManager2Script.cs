/*
 * Drives the in-race HUD for a bike game: it reads keyboard keys or Android touches into per-frame
 * button flags, runs the pause, sound, music, retry and back actions, and draws the speedometer
 * needle. Awake finds the LapTimeManager, and Start takes the car script from it, so Awake must
 * run first. Start reads the saved preferences, then sets up the best-time digits, the wheelie
 * mode and the gauge. Each frame, Update advances the race timer digits in normal mode and polls
 * input. The timer, best time and distance are shown by enabling one GUITexture per digit
 * position, picked by index from lists of digit textures.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class TouchManager2Script : FirstScript {
 

	public LapTimeManagerScript lapTimeManager;
	
    public EnginePreviewerJS enginePreviewerJS;
	/// <summary>
	/// Every texture in this list has its pixel inset resized once in Awake by ScaleGUITextures.
	/// </summary>
	public List<GUITexture> listAllGts;
	public GUITexture gtBtnThrottle;
	public GUITexture gtBtnBrake;
	public GUITexture gtBtnJump;
	public GUITexture gtBtnWheelie;
	public GUITexture gtBtnTrick1;
	public GUITexture gtBtnTrick2;
	public GUITexture gtGaugeSpeed;
	public GUITexture gtBtnBack;
	public GUITexture gtBtnSfx;
	public GUITexture gtBtnMusic;
	public GUITexture gtBtnPause;
	public GUITexture gtBtnRate;
	public GUITexture gtBtnTryAgain;
	public GUITexture gtPaused;
	public GUITexture gtNewRecord;

	public Texture2D gaugeNeedleTexture;
    public Texture2D gaugeKmhTexture;
    public Texture2D gaugeMphTexture;

	/// <summary>
	/// These flags are recomputed from scratch every Update, so they are true only while the key or
	/// touch is held during the current frame.
	/// </summary>
	public bool btnThrottleTouched;
	public bool btnBrakeTouched;
	public bool btnJumpTouched;
	public bool btnWheelieTouched;
	public bool btnTrick1Touched;
	public bool btnTrick2Touched;

	public bool back;
	public bool sfx;
	public bool music;
	public bool paused;
    public bool rate;
	public bool tryAgain;
	
	public GUITexture gtBtnModeNormal;
	public GUITexture gtBtnModeFree;
	public Texture2D txtBtnModeNormalDeactive;
	public Texture2D txtBtnModeNormalActive;
	public Texture2D txtBtnModeFreeDeactive;
	public Texture2D txtBtnModeFreeActive;

	public int wheelieMode; // 0 = normal, 1 = free
	/// <summary>
	/// Public, so they can be set in the inspector; all mode comparisons and the saved preference
	/// go through these two values rather than literal 0 and 1.
	/// </summary>
	public int wheelieModeNormal = 0;
    public int wheelieModeFree = 1;
	
	/// <summary>
	/// Set by the first throttle or wheelie press; from then on the mode buttons stay hidden for
	/// the rest of this scene, so the mode can no longer change.
	/// </summary>
	public bool WheelieTouchedFirstTime;

	/// <summary>
	/// Digit textures for the best time, indexed by the digit value, so each list needs an entry
	/// for every value it can be indexed with.
	/// </summary>
	public List<GUITexture> listOfBMinutes = new List<GUITexture>();
	public List<GUITexture> listOfBTensOfSeconds = new List<GUITexture>();
	public List<GUITexture> listOfBOnesOfSeconds = new List<GUITexture>();
	public List<GUITexture> listOfBOneTenthsOfSeconds = new List<GUITexture>();
	
	float bestTime;
	int bMinutes;
	int bSeconds;
	int bTensOfSeconds;
	int bOnesOfSeconds;
	int bOneTenthsOfSeconds;

    /// <summary>
    /// Race timer digit textures; ChangeRaceTimeDigitsToX enables entry 10 of each, so each list
    /// needs at least 11 entries.
    /// </summary>
    public List<GUITexture> listOfRMinutes = new List<GUITexture>();
	public List<GUITexture> listOfRTensOfSeconds = new List<GUITexture>();
	public List<GUITexture> listOfROnesOfSeconds = new List<GUITexture>();
	public List<GUITexture> listOfROneTenthsOfSeconds = new List<GUITexture>();

	float racetime; // The time in terms of seconds
	int minutes;
	int seconds;
	int tensOfSeconds;
	int onesOfSeconds;
	int oneTenthsOfSeconds;
	
	// Previous Countdown Numbers 
	int prevMinutes;
	int prevTensOfSeconds;
	int prevOnesOfSeconds;
	int prevOneTenthsOfSeconds;

	public float rotationAngleNeedle = 0;

    /// <summary>
    /// gaugeSpeedVisiblePP holds the saved speedometer setting, while gaugeSpeedVisibleGUI gates
    /// the needle drawing in OnGUI.
    /// </summary>
    public bool gaugeSpeedVisiblePP = false;
    public bool gaugeSpeedVisibleGUI = false;
	public int SpeedometerType; // 0 = KMH, 1 = MPH

	public CarScript carScript;

    // distance
    public GUITexture gtOnes;
	public GUITexture gtTens;
	public GUITexture gtHundreds;
	public GUITexture gtThousands;

    /// <summary>
    /// Normalized local x of the leftmost distance digit, and the spacing to each next digit; both
    /// are set in InitDistance.
    /// </summary>
    float xPosFirst;
    float xPosInc;

	public List<GUITexture> listOfDOnes = new List<GUITexture>();
	public List<GUITexture> listOfDTens = new List<GUITexture>();
	public List<GUITexture> listOfDHundreds = new List<GUITexture>();
	public List<GUITexture> listOfDThousands = new List<GUITexture>();

	int distance; // The distance crossed in terms of meters.
	int thousands;
	int hundreds;
	int tens;
	int ones;

	// Previous Countdown Numbers 
	int prevThousands;
	int prevHundreds;
	int prevTens;
	int prevOnes;
	
	int[] ArrayOfDigitsForDistance;
	
	/// <summary>
	/// Each flag is set the first time the distance falls in its range, so each digit layout is
	/// applied once instead of every frame.
	/// </summary>
	bool state1; // If distance smaller than 10
	bool state2; // If distance between 10 and 100
	bool state3; // If distance between 100 and 1000
	bool state4; // If distance between 1000 and 10000


    public override void Awake()
    {
        base.Awake();

        // The manager is found by object name, so the scene needs a "LapTimeManager" object; Start
        // depends on this reference.
        lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent( typeof( LapTimeManagerScript ) );
		
		// A missing "SfxOn" key counts as 1, so sound effects start on by default.
		if( PlayerPrefs.GetInt( "SfxOn", 1 ) != 0 )
	       sfx = true;
	    else
	       sfx = false;
		   
		ScaleGUITextures();
    }


    public virtual void Start()
    {  
       enginePreviewerJS = (EnginePreviewerJS)GameObject.Find( "Engine Previewer js" ).GetComponent( typeof( EnginePreviewerJS ) );
       
       // Read here, not in Awake, because lapTimeManager is only assigned in Awake and its
       // carScript is then ready.
       carScript = lapTimeManager.carScript;
		
		if( PlayerPrefs.GetInt( "MusicOn", 1 ) != 0 )
		   {
		       Jukebox.PlayMenuBackgroundMusic();
		       music = true;
		   }
        else
	        {
	           Jukebox.PauseMenuBackgroundMusic();
	           music = false;
	        }


if( PlayerPrefs.GetInt( "SpeedometerOn", 1 ) != 0 )
    gaugeSpeedVisiblePP = true;
   else
       gaugeSpeedVisiblePP = false;

SpeedometerType = PlayerPrefs.GetInt( "SpeedometerType", 0 );
        if( SpeedometerType == 0 )
            gtGaugeSpeed.texture = gaugeKmhTexture;
        else
           gtGaugeSpeed.texture = gaugeMphTexture;

        // The jump button is shown for bicycles on any track, and for other vehicles only on
        // tracks 6 to 10.
        if( carScript.vehicleType == VehicleType.Bicycle )
    	     gtBtnJump.gameObject.SetActive( true );
	   else if( chosenTrackInd == 6 || chosenTrackInd == 7 || chosenTrackInd == 8 || chosenTrackInd == 9 || chosenTrackInd == 10 )
	         gtBtnJump.gameObject.SetActive( true );
	   else
	         gtBtnJump.gameObject.SetActive( false );
	         
		InitBestTime();
		InitMode();
		InitGaugeSpeed();
    }


    public virtual void OnGUI()
    {
         // Only true after ShowGaugeSpeed has run with the speedometer preference on.
         if( gaugeSpeedVisibleGUI )
        {
          // All sizes are laid out for an 800x480 screen and scaled per axis; at 1600x960 both
          // multipliers are 2 and the 128x32 needle becomes 256x64.
          float scrXMultiplier = Screen.width / 800f;
          float scrYMultiplier = Screen.height / 480f;
          float widthBase = 128;
	      float heightBase = 32;
	      float width = widthBase * scrXMultiplier;
	      float height = heightBase * scrYMultiplier;
	  	  float xPos;
	  	  float yPos;
	  	  float rightStartForMid;
	  	  Vector2 pivotPoint;
         
          if( SpeedometerType == 0 ) // KMH
         {
          float extraMultiplier = 1.1f;

	  // Speed above the wheelie top speed, as a fraction of top speed, capped at 0.5; for example
	  // a speed of 30 with a wheelie top of 20 and top speed of 40 gives 10/40 = 0.25, so
	  // extraMultiplier becomes 1.1 * 1.25 = 1.375.
	  float speedExceedInWheeling = Mathf.Clamp( ( carScript.velocityMagnitude - carScript.topSpeedInWheeling ) / carScript.topSpeed, 0, 0.5f ); 
      extraMultiplier *= 1 + speedExceedInWheeling;
       
	         xPos = 0.5f;
	         yPos = 0.94f;
	         rightStartForMid = 12;
	         // The pivot sits 12 design pixels in from the needle's right end, at its vertical
	         // centre, so the needle turns about that point.
	         pivotPoint = new Vector2( Screen.width * xPos + width - rightStartForMid * scrXMultiplier, Screen.height * yPos + height / 2 );

             // The angle grows linearly with speed and is offset by -2 degrees, with -2 as its
             // lower bound, so at rest the needle rests at -2.
             rotationAngleNeedle = carScript.velocityMagnitude * carScript.gaugeSpeedMultiplier * extraMultiplier - 2;
             if( rotationAngleNeedle < -2 )
             	   rotationAngleNeedle = -2;

		 // RotateAroundPivot changes GUI.matrix, so the rotation applies to the DrawTexture that
		 // follows it in this OnGUI call.
		 GUIUtility.RotateAroundPivot( rotationAngleNeedle, pivotPoint );
         GUI.DrawTexture( new Rect( Screen.width * xPos, Screen.height * yPos, width, height ), gaugeNeedleTexture, ScaleMode.ScaleAndCrop );
         }
         else if( SpeedometerType == 1 ) // MPH
         {
         	float extraMultiplier = 1.1f;
         	
         	 xPos = 0.5f;
	         yPos = 0.94f;
	         rightStartForMid = 12;
	         pivotPoint = new Vector2( Screen.width * xPos + width - rightStartForMid * scrXMultiplier, Screen.height * yPos + height / 2 );

             // The MPH needle uses the plain 1.1 factor without the wheelie speed term and has no
             // offset, with a floor of 0 degrees.
             rotationAngleNeedle = carScript.velocityMagnitude * carScript.gaugeSpeedMultiplier * extraMultiplier;
             if( rotationAngleNeedle < 0 )
             	   rotationAngleNeedle = 0;

		 GUIUtility.RotateAroundPivot( rotationAngleNeedle, pivotPoint );
         GUI.DrawTexture( new Rect( Screen.width * xPos, Screen.height * yPos, width, height ), gaugeNeedleTexture, ScaleMode.ScaleAndCrop );
		 }
        }
    }
    

    public virtual void InitBestTime()
    {
    	bestTime = lapTimeManager.bestTimeForThisTrack;
    	
    	// For a best time of 83.47 s this gives 1 minute, 23 seconds split into 2 and 3, and
    	// (int)834.7 = 834, whose last digit 4 gives the tenths.
    	bMinutes = (int)( bestTime / 60 );
    	bSeconds = (int)( bestTime % 60 );
    	bTensOfSeconds = bSeconds / 10;
    	bOnesOfSeconds = bSeconds % 10;
    	bOneTenthsOfSeconds = (int)( bestTime * 10 );
    	bOneTenthsOfSeconds %= 10;
    	
    	// Only the index-0 entries are switched off first; any other entry already enabled stays
    	// on.
    	listOfBMinutes[0].enabled = false;
    	listOfBTensOfSeconds[0].enabled = false;
    	listOfBOnesOfSeconds[0].enabled = false;
    	listOfBOneTenthsOfSeconds[0].enabled = false;
    	
    	listOfBMinutes[bMinutes].enabled = true;
    	listOfBTensOfSeconds[bTensOfSeconds].enabled = true;
    	listOfBOnesOfSeconds[bOnesOfSeconds].enabled = true;
    	listOfBOneTenthsOfSeconds[bOneTenthsOfSeconds].enabled = true;
    }
    
    
    public virtual void InitMode()
    {
    	// On tracks 0 to 6 and 8 the saved mode is used and the mode buttons are shown; on any
    	// other track the mode is forced to normal and InitModeButtons is not called.
    	if( chosenTrackInd == 0 || 
     	chosenTrackInd == 1 || 
     	chosenTrackInd == 2 || 
     	chosenTrackInd == 3 || 
     	chosenTrackInd == 4 ||
     	chosenTrackInd == 5 ||
     	chosenTrackInd == 6 ||
     	chosenTrackInd == 8
     	)
	    {
    	
        wheelieMode = PlayerPrefs.GetInt( "WheelieMode", wheelieModeNormal );
        
        	InitModeButtons();
	    }
	else
		wheelieMode = wheelieModeNormal;
    }



    public virtual void InitGaugeSpeed()
    {
        // The gauge starts hidden; ShowGaugeSpeed is what makes it visible.
        gtGaugeSpeed.gameObject.SetActive( false );
    }


public virtual void ShowGaugeSpeed()
{
    if( gaugeSpeedVisiblePP )
        {
            gtGaugeSpeed.gameObject.SetActive( true );
            gaugeSpeedVisibleGUI = true;
        }
}


    /// <summary>
    /// Normal mode hides the throttle button and shows the running timer from zero, while free mode
    /// shows the throttle button and sets every timer digit to entry 10.
    /// </summary>
    public virtual void InitModeButtons()
    {
    	gtBtnModeNormal.gameObject.SetActive( true );
    	gtBtnModeFree.gameObject.SetActive( true );
	   
    	if( wheelieMode == wheelieModeNormal )
    	{
    	   gtBtnModeNormal.texture = txtBtnModeNormalActive;
    	   gtBtnModeFree.texture = txtBtnModeFreeDeactive;
    	   
    	   ChangeRaceTimeDigitsToZero();
    	   gtBtnThrottle.gameObject.SetActive( false );
    	}
    	else if( wheelieMode == wheelieModeFree )
    	{
    	   gtBtnModeNormal.texture = txtBtnModeNormalDeactive;
    	   gtBtnModeFree.texture = txtBtnModeFreeActive;
    	   
    	   ChangeRaceTimeDigitsToX();
    	   gtBtnThrottle.gameObject.SetActive( true );
    	}
    }
    
    
    public virtual void Normal()
    {
        // Does nothing if normal mode is already active, so a repeated tap or key press has no
        // effect.
        if( wheelieMode == wheelieModeFree )
    	{
    	   wheelieMode = wheelieModeNormal;
    	   
    	   gtBtnModeNormal.texture = txtBtnModeNormalActive;
    	   gtBtnModeFree.texture = txtBtnModeFreeDeactive;
    	   
    	   ChangeRaceTimeDigitsToZero();
    	   gtBtnThrottle.gameObject.SetActive( false );
    	}
    }
    
    
    public virtual void Free()
    {
    	// Does nothing if free mode is already active.
    	if( wheelieMode == wheelieModeNormal )
    	{
    	   wheelieMode = wheelieModeFree;
    	   
    	   gtBtnModeNormal.texture = txtBtnModeNormalDeactive;
    	   gtBtnModeFree.texture = txtBtnModeFreeActive;
    	   
    	   ChangeRaceTimeDigitsToX();
    	   gtBtnThrottle.gameObject.SetActive( true );
    	}
    }
    
    public virtual bool BooleanIsWheelieModeFree( int mode )
    {
    	return mode == wheelieModeFree;
    }
    
    public virtual bool BooleanIsWheelieModeNormal( int mode )
    {
    	return mode == wheelieModeNormal;
    }
    
    public virtual void HideModeButtons()
    {
    	gtBtnModeNormal.gameObject.SetActive( false );
    	gtBtnModeFree.gameObject.SetActive( false );
    }


    public virtual void Update()
    {
      // These nested ifs form one statement, so only the timer update depends on the race state;
      // the input polling below runs every frame.
      if( lapTimeManager.raceStartedForPlayer )
         if( !lapTimeManager.raceFinishedForPlayer )
             if( wheelieMode == wheelieModeNormal ) // It means it is in normal mode
                UpdateRaceTimeDigits();

         // Any platform other than Android is read from the keyboard: GetKey gives held controls,
         // and GetKeyDown fires the one-shot actions once per press.
         if( Application.platform != RuntimePlatform.Android )
            {
	
	if( Input.GetKey( "q" ) )
	    btnThrottleTouched = true;
	else
		btnThrottleTouched = false;

	if( Input.GetKey( "a" ) )
	    btnBrakeTouched = true;
	else
		btnBrakeTouched = false;
		
	if( Input.GetKey( "w" ) )
	    btnWheelieTouched = true;
	else
		btnWheelieTouched = false;
		
	// Jump and the two tricks count only while their button object is active, matching the touch
	// path.
	if( Input.GetKey( "space" ) && gtBtnJump.gameObject.activeInHierarchy )
	    btnJumpTouched = true;
	else
		btnJumpTouched = false;

	if( Input.GetKey( "l" ) && gtBtnTrick1.gameObject.activeInHierarchy )
		btnTrick1Touched = true;
	else
		btnTrick1Touched = false;

	if( Input.GetKey( "k" ) && gtBtnTrick2.gameObject.activeInHierarchy )
		btnTrick2Touched = true;
	else
		btnTrick2Touched = false;
		
		
		if( Input.GetKeyDown( "p" ) )
			Pause();

       if( Input.GetKeyDown( "r" ) )
            TryAgain();

        if( Input.GetKeyDown( "b" ) )
			Back();
		
		
		 if( Input.GetKeyDown( "n" ) && gtBtnModeNormal.gameObject.activeInHierarchy )
			Normal();
			
		if( Input.GetKeyDown( "f" ) && gtBtnModeFree.gameObject.activeInHierarchy )
			Free();
			
		if( Input.GetKeyDown( "s" ) )
			Sfx();
			
		if( Input.GetKeyDown( "m" ) )
			Music();

		
    }
    else if( Application.platform == RuntimePlatform.Android )
    {
	
	    // The flags are cleared before the touch loop, so a control released this frame reads
	    // false.
	    btnThrottleTouched = false;
		btnBrakeTouched = false;
		btnJumpTouched = false;
		btnWheelieTouched = false;
		btnTrick1Touched = false;
		btnTrick2Touched = false;

		foreach (Touch myTouch in Input.touches) 
		{
			// A flag is tested only while still false, so a hit from one finger is not overwritten
			// by a later finger that misses the same button.
			if(btnThrottleTouched == false && gtBtnThrottle.gameObject.activeInHierarchy)
				btnThrottleTouched = gtBtnThrottle.HitTest( myTouch.position );
            if(btnBrakeTouched == false)
				btnBrakeTouched = gtBtnBrake.HitTest( myTouch.position );
			if( gtBtnJump.gameObject.activeInHierarchy )
				if(btnJumpTouched == false)
					btnJumpTouched = gtBtnJump.HitTest( myTouch.position );
			if(btnWheelieTouched == false)
				btnWheelieTouched = gtBtnWheelie.HitTest( myTouch.position );
			if( gtBtnTrick1.gameObject.activeInHierarchy )
				if(btnTrick1Touched == false)
					btnTrick1Touched = gtBtnTrick1.HitTest( myTouch.position );
			if( gtBtnTrick2.gameObject.activeInHierarchy )
				if(btnTrick2Touched == false)
					btnTrick2Touched = gtBtnTrick2.HitTest( myTouch.position );

			// One-shot buttons fire only on the frame a touch ends over them, so a held finger
			// triggers them once.
			if( gtBtnBack.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Back();

			if( gtBtnSfx.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Sfx();

			if( gtBtnMusic.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Music();

			if( gtBtnPause.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Pause();

			if( gtBtnRate.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Rate();

			// Retry is tested only while its texture is enabled, not by the object's active state.
			if( gtBtnTryAgain.enabled)
             if( gtBtnTryAgain.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				TryAgain();

			if(gtBtnModeNormal.gameObject.activeInHierarchy)
             if( gtBtnModeNormal.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Normal();

			if(gtBtnModeFree.gameObject.activeInHierarchy)
             if( gtBtnModeFree.HitTest(myTouch.position) && myTouch.phase == TouchPhase.Ended )
				Free();

		}
		
		}
		
		
		 // The first throttle or wheelie press fixes the mode for this scene by hiding both mode
		 // buttons.
		 if( !WheelieTouchedFirstTime )
         if( btnWheelieTouched || btnThrottleTouched )
         {
         	WheelieTouchedFirstTime = true;
         	HideModeButtons();
         }
	}


    public virtual void UpdateRaceTimeDigits()
    {
    	// Time.timeSinceLevelLoad is scaled time, so the timer stops while Pause sets timeScale to
    	// 0; the result is also written back to the manager.
    	lapTimeManager.raceTime = Time.timeSinceLevelLoad - lapTimeManager.startTimeForTimer;
    	
    	racetime = lapTimeManager.raceTime;
    	
    	// For 75.3 s this gives 1 minute, tens 1, ones 5 and (int)753 % 10 = 3 tenths.
    	minutes = (int)( racetime / 60 );
    	seconds = (int)( racetime % 60 );
    	tensOfSeconds = seconds / 10;
    	onesOfSeconds = seconds % 10;
    	oneTenthsOfSeconds = (int)( racetime * 10 );
    	oneTenthsOfSeconds %= 10;
    	
    	// Each position switches off its old digit and on its new one only when the value changes,
    	// which keeps one texture lit per position.
    	if( minutes != prevMinutes )
    	{
    	   listOfRMinutes[prevMinutes].enabled = false;
    	   listOfRMinutes[minutes].enabled = true;
    	   
    	   prevMinutes = minutes;
    	}
    	
    	if( tensOfSeconds != prevTensOfSeconds )
    	{
    	   listOfRTensOfSeconds[prevTensOfSeconds].enabled = false;
    	   listOfRTensOfSeconds[tensOfSeconds].enabled = true;
    	   
    	   prevTensOfSeconds = tensOfSeconds;
    	}
    	
    	if( onesOfSeconds != prevOnesOfSeconds )
    	{
    	   listOfROnesOfSeconds[prevOnesOfSeconds].enabled = false;
    	   listOfROnesOfSeconds[onesOfSeconds].enabled = true;
    	   
    	   prevOnesOfSeconds = onesOfSeconds;
    	}
    	
    	if( oneTenthsOfSeconds != prevOneTenthsOfSeconds )
    	{
    	   listOfROneTenthsOfSeconds[prevOneTenthsOfSeconds].enabled = false;
    	   listOfROneTenthsOfSeconds[oneTenthsOfSeconds].enabled = true;
    	   
    	   prevOneTenthsOfSeconds = oneTenthsOfSeconds;
    	}
    }
    
    
    public virtual void ChangeRaceTimeDigitsToX()
    {
    	// Every entry is switched off first, so whatever digit was lit before, exactly entry 10 of
    	// each list is left on.
    	foreach(  GUITexture gt in listOfRMinutes )
    	     gt.enabled = false;
    	foreach(  GUITexture gt in listOfRTensOfSeconds )
    	     gt.enabled = false;
    	foreach(  GUITexture gt in listOfROnesOfSeconds )
    	     gt.enabled = false;
    	foreach(  GUITexture gt in listOfROneTenthsOfSeconds )
    	     gt.enabled = false;
    	
    	listOfRMinutes[10].enabled = true;
    	listOfRTensOfSeconds[10].enabled = true;
    	listOfROnesOfSeconds[10].enabled = true;
    	listOfROneTenthsOfSeconds[10].enabled = true;
    }
    
    
    /// <summary>
    /// Same as ChangeRaceTimeDigitsToX, but it leaves index 0 of each list lit.
    /// </summary>
    public virtual void ChangeRaceTimeDigitsToZero()
    {
    	foreach(  GUITexture gt in listOfRMinutes )
    	     gt.enabled = false;
    	foreach(  GUITexture gt in listOfRTensOfSeconds )
    	     gt.enabled = false;
    	foreach(  GUITexture gt in listOfROnesOfSeconds )
    	     gt.enabled = false;
    	foreach(  GUITexture gt in listOfROneTenthsOfSeconds )
    	     gt.enabled = false;
    	
    	listOfRMinutes[0].enabled = true;
    	listOfRTensOfSeconds[0].enabled = true;
    	listOfROnesOfSeconds[0].enabled = true;
    	listOfROneTenthsOfSeconds[0].enabled = true;
    }
    

    // Distance
	public virtual void InitDistance()
	{
		// Positions are normalized local x values; 0.14 for the first digit and a 0.02 step per
		// following digit.
		xPosFirst = 0.14f;
		xPosInc = 0.02f;

		ArrayOfDigitsForDistance = new int[4];

		// With index 0 off and the previous values starting at 0, a digit whose value has never
		// left 0 shows no texture.
		listOfDTens[0].enabled = false;
		listOfDHundreds[0].enabled = false;
		listOfDThousands[0].enabled = false;
		
		SetLocalPositionX( gtOnes, xPosFirst );
	}


	/// <summary>
	/// Only the x of the local position is replaced; y and z are kept.
	/// </summary>
	void SetLocalPositionX( GUITexture gt, float x )
	{
		Vector3 localPos = gt.transform.localPosition;
		localPos.x = x;
		gt.transform.localPosition = localPos;
	}


public virtual void UpdateDistance()
{
	// The distance is the car's world x position truncated to whole units.
	distance = (int)lapTimeManager.chosenCarObject.transform.position.x;
const int len = 4;

		// The ranges are checked from smallest to largest; for a distance of 57 the second branch
		// runs once, placing tens at 0.14 and ones at 0.16.
		if( !state1 && distance < 10 )
		   {
		   	    state1 = true;
		   	    SetLocalPositionX( gtOnes, xPosFirst );
		   }
		   else if( !state2 && distance >= 10 && distance < 100 )
		         {
		         	state2 = true;
		         	
		         	SetLocalPositionX( gtTens, xPosFirst );
		         	SetLocalPositionX( gtOnes, xPosFirst + xPosInc );
		         }
		         else if( !state3 && distance >= 100 && distance < 1000 )
		               {
		         	   state3 = true;
		                   SetLocalPositionX( gtHundreds, xPosFirst );
		                   SetLocalPositionX( gtTens, xPosFirst + xPosInc );
		                   SetLocalPositionX( gtOnes, xPosFirst + xPosInc + xPosInc );
		               }
		               else if( !state4 && distance >= 1000 && distance < 10000 )
		                     {
		         	        state4 = true;
		                        SetLocalPositionX( gtThousands, xPosFirst );
		                        SetLocalPositionX( gtHundreds, xPosFirst + xPosInc );
		                        SetLocalPositionX( gtTens, xPosFirst + xPosInc + xPosInc );
		                        SetLocalPositionX( gtOnes, xPosFirst + xPosInc + xPosInc + xPosInc );
		                     }
		
		// Fill the array
	int remainingDistance = distance;
        // Splits the distance into its lowest four decimal digits; 1234 becomes 4, 3, 2, 1 in
        // slots 0 to 3, and higher digits are dropped.
        for (int i = 0; i < len; ++i)
        {
            ArrayOfDigitsForDistance[i] = remainingDistance % 10;
            remainingDistance /= 10;
        }
        
        ones = ArrayOfDigitsForDistance[0];
        tens = ArrayOfDigitsForDistance[1];
        hundreds = ArrayOfDigitsForDistance[2]; 
        thousands = ArrayOfDigitsForDistance[3];
        
        
         // Clear the array
	     ArrayOfDigitsForDistance = new int[4];
        
        
        // Adjust the Gui Textures
        		if( thousands != prevThousands )
            	{
            		listOfDThousands[prevThousands].enabled = false;
            		listOfDThousands[thousands].enabled = true;

            		prevThousands = thousands;
            	}
            	
            	if( hundreds != prevHundreds )
            	{
            		listOfDHundreds[prevHundreds].enabled = false;
            		listOfDHundreds[hundreds].enabled = true;

            		prevHundreds = hundreds;
            	}
            	
            	if( tens != prevTens )
            	{
            		listOfDTens[prevTens].enabled = false;
            		listOfDTens[tens].enabled = true;

            		prevTens = tens;
            	}
            	
            	if( ones != prevOnes )
            	{
            		listOfDOnes[prevOnes].enabled = false;
            		listOfDOnes[ones].enabled = true;

            		prevOnes = ones;
            	}
}


    
    public virtual void Back()
    {
    	// The loading screen is shown before the bike selection scene is loaded.
    	LoadingScreen.Show();
		Application.LoadLevel( "MenuSelectBike" );
    }
    
    
    public virtual void Sfx()
    {
        // Flips the effects state, tells the engine previewer, and saves the choice under the key
        // Awake reads.
        if( sfx )
	      {
	       sfx = false;
	       enginePreviewerJS.SfxOff();
	       
	       PlayerPrefs.SetInt( "SfxOn", 0 );
	      }
	    else
	      {
	       sfx = true;
	       enginePreviewerJS.SfxOn();
	       
	       PlayerPrefs.SetInt( "SfxOn", 1 );
	      }
    }
    
    
    public virtual void Music()
    {
              // Flips the music state and saves it under the key Start reads, so the choice holds
              // across scenes.
              if( music )
	             {
	              music = false;
		      Jukebox.PauseMenuBackgroundMusic();
		      
		      PlayerPrefs.SetInt( "MusicOn", 0 );
	             }
	          else
	             {
	              music = true;
		      Jukebox.PlayMenuBackgroundMusic();
		      
		      PlayerPrefs.SetInt( "MusicOn", 1 );
	             }
    }


    public virtual void Pause()
    {
              // Pausing mutes the engine and pauses music only if each is on, so a disabled sound
              // is not switched back on when play resumes.
              if( !paused )
	         {
	          paused = true;
	          gtPaused.enabled = true;
	          if( sfx )
	             enginePreviewerJS.engine.SetVolume( enginePreviewerJS.eventName, 0 );
		  if( music )
		      Jukebox.PauseMenuBackgroundMusic();
		  // A time scale of 0 stops scaled time and physics, while Update still runs, so the pause
		  // key or button can resume play.
		  Time.timeScale = 0;
	         }
	      else
	         {
	          paused = false;
	          gtPaused.enabled = false;
	          if( sfx )
	             enginePreviewerJS.engine.SetVolume( enginePreviewerJS.eventName, 1 );
		  if( music )
		      Jukebox.PlayMenuBackgroundMusic();
		  // Resume restores the manager's time scale rather than 1.
		  Time.timeScale = lapTimeManager.dftTimeScale;
	         }
    }
    
    
    public virtual void Rate()
    {
    	InterstitialAndRating.RateTheGame();
    }
    
    public virtual void TryAgain()
    {	
		LoadingScreen.Show();
		// Reloads the current scene, which restarts the race from scratch.
		Application.LoadLevel( Application.loadedLevel );
    }


    public virtual void OnDisable()
    {
    	// Saving on disable means the mode in effect when the scene ends is the one the next race
    	// loads, including the normal mode forced on other tracks.
    	UpdatePrefs();
    }
    
    
    public virtual void UpdatePrefs()
    {
    	PlayerPrefs.SetInt( "WheelieMode", wheelieMode );
    }


    /// <summary>
    /// Widths and heights are scaled by separate axis factors against 800x480, so the aspect ratio
    /// of each texture follows the screen's.
    /// </summary>
    public virtual void ScaleGUITextures()
    {
    	float designResolutionW = 800f; // is the design resolution width
                   float scrXMultiplier = Screen.width / designResolutionW;
                   float designResolutionH = 480f;
                   float scrYMultiplier = Screen.height / designResolutionH;
	    
	    foreach( GUITexture gt in listAllGts )
	         {
		      // The inset is a struct copy, so it is changed and then assigned back for the change
		      // to take effect.
		      Rect inset = gt.pixelInset;
		      inset.width *= scrXMultiplier;
                      inset.height *= scrYMultiplier;
		      gt.pixelInset = inset;
                     }
    }
    
    
}
