/// <summary>
/// Drives a paint screen where the player recolours the selected vehicle's chassis, wheels and
/// pipes with three RGB sliders. Awake reads saved choices from PlayerPrefs, places the vehicle and
/// caches unscaled GUI style sizes. Start scales the GUI to the screen and has the colour scripts
/// load the current colours. Each frame OnGUI writes the slider values. Update then handles keys,
/// mouse or touches to switch part group and part number, animates a pop on the picked part, and
/// passes the selection and slider values to bikeColorScript.ChangeColor. Back and Next save
/// colours through bikeColorScript before loading another scene.
/// </summary>
[System.Serializable]
public class MenuPaintBike : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Runs before Start. It fixes which vehicle and riders are shown and stores the style sizes
    /// that Start later multiplies, so the style fields must still hold their design values here.
    /// </summary>
    public virtual void Awake()
    {
        InterstitialAndRating.HideBanner();
        // The part pop animation in Update steps once per frame, so its duration follows this
        // frame rate.
        UnityEngine.Application.targetFrameRate = 30;
        // Music defaults to on (1) when the key was never saved; any non-zero value counts as on.
        if (UnityEngine.PlayerPrefs.GetInt("MusicOn", 1) != 0)
        Jukebox.PlayMenuBackgroundMusic();
        else
        Jukebox.PauseMenuBackgroundMusic();
        // Every saved index defaults to 0 when its key is absent, and these values override
        // whatever the inspector held.
        chosenCarInd = UnityEngine.PlayerPrefs.GetInt("ChosenCar", 0);
        chosenHeadInd = UnityEngine.PlayerPrefs.GetInt("ChosenHead", 0);
        chosenBodyInd = UnityEngine.PlayerPrefs.GetInt("ChosenBody", 0);
        chosenPassengerHeadInd = UnityEngine.PlayerPrefs.GetInt("ChosenPassengerHead", 0);
        chosenPassengerBodyInd = UnityEngine.PlayerPrefs.GetInt("ChosenPassengerBody", 0);
        // Must be assigned before InstantiateAndActivate, which reads carsScript.listCars when no
        // vehicle object is already in the scene.
        carsScript = (CarsScript)UnityEngine.GameObject.Find("CarsScript").GetComponent(typeof(CarsScript));
        heads = UnityEngine.PlayerPrefs.GetInt("Heads", 1);
        // Sets car, carMenuScript and passenger, which the next line and Start depend on.
        InstantiateAndActivate(chosenCarInd);
        vehicleType = carMenuScript.vehicleType;
        // Bicycles get no pipes group, so the flag is false for them and Start hides the pipes
        // button through SetPipesBtnEnabled.
        if (vehicleType == VehicleType.Bicycle)
        pipesBtnEnabled = false;
        else
        pipesBtnEnabled = true;
        // Keeps the design-time sizes so that Start scales from them rather than from values that
        // were already scaled.
        styleSliderFixedWidth = GUIStyleSlider.fixedWidth;
        styleSliderFixedHeight = GUIStyleSlider.fixedHeight;
        styleHandleFixedWidth = GUIStyleHandle.fixedWidth;
        styleHandleFixedHeight = GUIStyleHandle.fixedHeight;
        styleInfoFixedWidth = GUIStyleInfo.fixedWidth;
        styleInfoFixedHeight = GUIStyleInfo.fixedHeight;
        styleInfoFont = GUIStyleInfo.fontSize;
        strInfo = ("RGB color system is a way to produce colors in computer. Create color by changing the red, green and blue component of the color. \n\nTo create brighter color, set sliders " + "more to the right. To create white, set all sliders to the far right. To create darker color, set sliders more to the left. To create black, set all sliders to the far left.");
    }
    
    /// <summary>
    /// The three sliders read and write the hSliderValue fields, which Update then applies through
    /// ChangeColor. Positions are given in an 800 by 480 design space and multiplied by the scale
    /// ratios, e.g. x 430 on a 1600-wide screen becomes 860.
    /// </summary>
    public virtual void OnGUI()
    {
        // Each slider ranges from 0 to 1, the same range as Color channels, so values copy
        // straight into and out of UnityEngine.Color.
        hSliderValueRed = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect((430f * scaleRatioX), (192f * scaleRatioY), GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValueRed, 0f, 1f, GUIStyleSlider, GUIStyleHandle);
        hSliderValueGreen = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect((430f * scaleRatioX), (255f * scaleRatioY), GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValueGreen, 0f, 1f, GUIStyleSlider, GUIStyleHandle);
        hSliderValueBlue = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect((430f * scaleRatioX), (318f * scaleRatioY), GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValueBlue, 0f, 1f, GUIStyleSlider, GUIStyleHandle);
        // The info window is drawn after the sliders, so it appears over them. Its close button is
        // the only place in this class that clears drawInfoWindow.
        if (drawInfoWindow)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((248f * scaleRatioX), (60f * scaleRatioY), (375f * scaleRatioX), (375f * scaleRatioY)), txtInfoWindow);
            UnityEngine.GUI.Label(new UnityEngine.Rect((270f * scaleRatioX), (80f * scaleRatioY), 100f, 50f), strInfo, GUIStyleInfo);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect((545f * scaleRatioX), (355f * scaleRatioY), (70f * scaleRatioX), (70f * scaleRatioY)), txtBtnInfo, GUIStyleInfoBtn))
            drawInfoWindow = false;
        }
        // drawLoadingWindow is set only by Back and Next, just before they request a scene load.
        if (drawLoadingWindow)
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((300f * scaleRatioX), (175f * scaleRatioY), (200f * scaleRatioX), (100f * scaleRatioY)), txtLoadingWindow);
    }
    
    /// <summary>
    /// Order matters: ratios first, then styles, then colour init, then slider values. The sliders
    /// are read from chassis part 0, which needs InitCarColors to have run.
    /// </summary>
    public virtual void Start()
    {
        // Ratio to the 800 by 480 design size, e.g. a 1280 by 720 screen gives 1.6 and 1.5.
        scaleRatioX = (UnityEngine.Screen.width / 800f);
        scaleRatioY = (UnityEngine.Screen.height / 480f);
        GUIStyleSlider.fixedWidth = (styleSliderFixedWidth * scaleRatioX);
        GUIStyleSlider.fixedHeight = (styleSliderFixedHeight * scaleRatioY);
        GUIStyleHandle.fixedWidth = (styleHandleFixedWidth * scaleRatioX);
        GUIStyleHandle.fixedHeight = (styleHandleFixedHeight * scaleRatioY);
        GUIStyleInfo.fixedWidth = (styleInfoFixedWidth * scaleRatioX);
        GUIStyleInfo.fixedHeight = (styleInfoFixedHeight * scaleRatioY);
        // Font size is scaled by the width ratio only and truncated, e.g. 14 at ratio 1.6 gives
        // 22.
        GUIStyleInfo.fontSize = ((int)(styleInfoFont * scaleRatioX));
        // Called once here. ScaleGUITextures multiplies the current insets, so a second call would
        // scale them again.
        ScaleGUITextures();
        gtBtnChassis.texture = txtChassisDarkened;
        gtBtnWheels.texture = txtWheelsNormal;
        gtBtnPipes.texture = txtPipesNormal;
        // Chassis starts selected, matching the darkened chassis texture set just above.
        currentMainPartInd = _CHASSIS;
        bikeColorScript.InitCarColors(chosenCarInd, vehicleType);
        bikerColorMenuScript.InitBikerColors(chosenCarInd, chosenHeadInd, chosenBodyInd);
        passengerColorMenuScript.InitPassengerColors(passenger, heads, chosenCarInd, chosenPassengerHeadInd, chosenPassengerBodyInd);
        // Only as many part number buttons as there are chassis parts are shown. The others keep
        // their scene state until UpdatePartNumberBtns or InitPartNumberButtons hides them.
        for (int index = 0; index < bikeColorScript.howManyChassisParts; index++)
        {
            listPartNumberBtnGts[index].gameObject.SetActive(true);
            ((UnityEngine.GUITexture)listPartNumberBtnGts[index].gameObject.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
        }
        // Both colours share the same alpha; the darker grey marks the selected part number.
        normalPartNumberColor = new UnityEngine.Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f);
        darkenedPartNumberColor = new UnityEngine.Color(0.3137255f, 0.3137255f, 0.3137255f, 0.5019608f);
        listPartNumberBtnGts[0].color = darkenedPartNumberColor;
        currentChassisPartInd = 0;
        currentWheelsPartInd = 0;
        currentPipePartInd = 0;
        // Offset between a wheel entry and its paired entry in listRendWheels. It is also the
        // number of wheel part buttons that Update tests.
        maxWheelsPart = 3;
        // Loads the sliders from chassis part 0, so the first ChangeColor in Update reapplies that
        // part's own colour instead of zeros.
        this.SetSliderHandleValues(bikeColorScript.listRendChassis[currentChassisPartInd].color);
        this.SetCamera();
        this.SetPipesBtnEnabled(this.pipesBtnEnabled);
        // Chassis mode: the rim or pipe picker and the flip button stay hidden.
        SetRimOrPipeSelectionEnabled(false);
        SetFlipBtnEnabled(false);
    }
    
    /// <summary>
    /// Only vehicle index 24 gets a larger orthographic size and a camera moved to x 0.75. Every
    /// other index keeps the scene camera as it is.
    /// </summary>
    public virtual void SetCamera()
    {
        if (chosenCarInd == 24)
        {
            cam.orthographicSize = 5.5f;
            UnityEngine.Vector3 camPosition = cam.transform.position;
            camPosition.x = 0.75f;
            cam.transform.position = camPosition;
        }
    }
    
    /// <summary>
    /// Shows or hides the pipes button and records the state in pipesBtnEnabled. Update,
    /// SetColorsToOriginal, SetColorsToEx1, Back and Next all read that flag.
    /// </summary>
    public virtual void SetPipesBtnEnabled(bool b)
    {
        if (b)
        {
            gtBtnPipes.gameObject.SetActive(true);
            gtBtnPipes.enabled = true;
            pipesBtnEnabled = true;
        }
        else
        {
            if (!b)
            {
                gtBtnPipes.gameObject.SetActive(false);
                gtBtnPipes.enabled = false;
                pipesBtnEnabled = false;
            }
        }
    }
    
    /// <summary>
    /// The group button matching currentMainPartInd gets its darkened texture and the other two get
    /// normal ones. An index outside 0 to 2 leaves all textures unchanged.
    /// </summary>
    public virtual void UpdateMainPartBtn()
    {
        if (currentMainPartInd == _CHASSIS)
        {
            gtBtnChassis.texture = txtChassisDarkened;
            gtBtnWheels.texture = txtWheelsNormal;
            gtBtnPipes.texture = txtPipesNormal;
        }
        else
        {
            if (currentMainPartInd == _WHEELS)
            {
                gtBtnChassis.texture = txtChassisNormal;
                gtBtnWheels.texture = txtWheelsDarkened;
                gtBtnPipes.texture = txtPipesNormal;
            }
            else
            {
                if (currentMainPartInd == _PIPES)
                {
                    gtBtnChassis.texture = txtChassisNormal;
                    gtBtnWheels.texture = txtWheelsNormal;
                    gtBtnPipes.texture = txtPipesDarkened;
                }
            }
        }
    }
    
    /// <summary>
    /// Hides every part number button, then shows the count for the current group, leaving button 0
    /// darkened.
    /// </summary>
    public virtual void UpdatePartNumberBtns()
    {
        InActivateAllPartNumberBtns();
        ActivateEnoughPartNumberBtns();
    }
    
    /// <summary>
    /// Disables both the object and its GUITexture component and resets the tint, so no stale
    /// selection mark survives.
    /// </summary>
    public virtual void InActivateAllPartNumberBtns()
    {
        foreach (UnityEngine.GUITexture gt in listPartNumberBtnGts)
        {
            gt.gameObject.SetActive(false);
            ((UnityEngine.GUITexture)gt.gameObject.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
            gt.color = normalPartNumberColor;
        }
    }
    
    /// <summary>
    /// Counts come from bikeColorScript: all chassis parts for chassis, or the colourable parts of
    /// the current pipe for pipes. Wheels use half the wheel parts, because each button covers a
    /// pair, e.g. six wheel parts give three buttons.
    /// </summary>
    public virtual void ActivateEnoughPartNumberBtns()
    {
        int howMany = 0;
        if (currentMainPartInd == _CHASSIS)
        howMany = bikeColorScript.howManyChassisParts;
        else
        {
            if (currentMainPartInd == _WHEELS)
            howMany = (bikeColorScript.howManyWheelParts / 2);
            else
            {
                if (currentMainPartInd == _PIPES)
                howMany = bikeColorScript.arrHowManyColorablePipeParts[bikeColorScript.currentPipeInd];
            }
        }
        // Switching group or pipe restarts every group at part 0.
        currentChassisPartInd = 0;
        currentWheelsPartInd = 0;
        currentPipePartInd = 0;
        // Indexed by currentMainPartInd, so the order must match _CHASSIS, _WHEELS and _PIPES (0,
        // 1, 2). After the reset above every entry is 0, so button 0 is the one darkened. If
        // howMany is 0, button 0 is tinted while hidden.
        int[] currentPartInd = new int[3]{currentChassisPartInd, currentWheelsPartInd, currentPipePartInd};
        for (int index = 0; index < howMany; index++)
        {
            listPartNumberBtnGts[index].gameObject.SetActive(true);
            ((UnityEngine.GUITexture)listPartNumberBtnGts[index].gameObject.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
        }
        listPartNumberBtnGts[currentPartInd[currentMainPartInd]].color = darkenedPartNumberColor;
    }
    
    /// <summary>
    /// Input first changes the selection and may set partNumberPressed. The pop animation runs
    /// next. Last, the current slider values are pushed to the selected part, every frame whether
    /// or not anything changed.
    /// </summary>
    public virtual void Update()
    {
        // Non-Android platforms use the b, n and i keys and the left mouse button. Android uses
        // touches and acts only when a touch ends on a button.
        if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
        {
            if (UnityEngine.Input.GetKeyDown("b"))
            Back();
            if (UnityEngine.Input.GetKeyDown("n"))
            Next();
            if (UnityEngine.Input.GetKeyDown("i"))
            ShowInfoWindow();
            // HitTest takes screen pixels, so mousePosition and touch positions are passed to it
            // directly.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                // Choosing a group resets its part index to 0 through UpdatePartNumberBtns before
                // the slider reload, so the sliders show part 0 of the new group.
                if (gtBtnChassis.HitTest(UnityEngine.Input.mousePosition))
                {
                    currentMainPartInd = _CHASSIS;
                    UpdateMainPartBtn();
                    UpdatePartNumberBtns();
                    this.SetSliderHandleValues(bikeColorScript.listRendChassis[currentChassisPartInd].color);
                    SetRimOrPipeSelectionEnabled(false);
                    SetFlipBtnEnabled(false);
                }   
                else
                {
                    if (gtBtnWheels.HitTest(UnityEngine.Input.mousePosition))
                    {
                        currentMainPartInd = _WHEELS;
                        UpdateMainPartBtn();
                        UpdatePartNumberBtns();
                        this.SetSliderHandleValues(bikeColorScript.listRendWheels[currentWheelsPartInd].color);
                        SetRimOrPipeSelectionEnabled(true);
                        SetFlipBtnEnabled(false);
                    }   
                    else
                    {
                        // The pipes group can be picked only while its button is enabled; a hidden
                        // pipes button is never tested.
                        if (this.pipesBtnEnabled && gtBtnPipes.HitTest(UnityEngine.Input.mousePosition))
                        {
                            currentMainPartInd = _PIPES;
                            UpdateMainPartBtn();
                            UpdatePartNumberBtns();
                            this.SetSliderHandleValues(bikeColorScript.listRendPipes[currentPipePartInd].color);
                            SetRimOrPipeSelectionEnabled(true);
                            SetFlipBtnEnabled(true);
                        }
                    }
                }
                // Part number hits are tested after the group switch, within the same click,
                // against whichever group is now current.
                if (currentMainPartInd == _CHASSIS)
                {
                    for (int index = 0; index < bikeColorScript.howManyChassisParts; index++)
                    {
                        if (listPartNumberBtnGts[index].HitTest(UnityEngine.Input.mousePosition))
                        {
                            // Untints the previous pick before tinting the new one. The sliders
                            // reload from the new part so ChangeColor does not copy the old part's
                            // colour onto it.
                            listPartNumberBtnGts[currentChassisPartInd].color = normalPartNumberColor;
                            listPartNumberBtnGts[index].color = darkenedPartNumberColor;
                            currentChassisPartInd = index;
                            this.SetSliderHandleValues(bikeColorScript.listRendChassis[currentChassisPartInd].color);
                            partNumberPressed = true;
                        }
                    }
                }
                else
                {
                    if (currentMainPartInd == _WHEELS)
                    {
                        // Tests the first maxWheelsPart buttons, one for each wheel pair.
                        for (int index = 0; index < maxWheelsPart; index++)
                        {
                            if (listPartNumberBtnGts[index].HitTest(UnityEngine.Input.mousePosition))
                            {
                                listPartNumberBtnGts[currentWheelsPartInd].color = normalPartNumberColor;
                                listPartNumberBtnGts[index].color = darkenedPartNumberColor;
                                currentWheelsPartInd = index;
                                this.SetSliderHandleValues(bikeColorScript.listRendWheels[currentWheelsPartInd].color);
                                partNumberPressed = true;
                            }
                        }
                    }
                    else
                    {
                        if (currentMainPartInd == _PIPES)
                        {
                            // The limit is the colourable part count of the pipe currently chosen
                            // in bikeColorScript.
                            for (int index = 0; index < bikeColorScript.arrHowManyColorablePipeParts[bikeColorScript.currentPipeInd]; index++)
                            {
                                if (listPartNumberBtnGts[index].HitTest(UnityEngine.Input.mousePosition))
                                {
                                    listPartNumberBtnGts[currentPipePartInd].color = normalPartNumberColor;
                                    listPartNumberBtnGts[index].color = darkenedPartNumberColor;
                                    currentPipePartInd = index;
                                    this.SetSliderHandleValues(bikeColorScript.listRendPipes[currentPipePartInd].color);
                                    partNumberPressed = true;
                                }
                            }
                        }
                    }
                }
                // Flip acts only when the vehicle has pipes.
                if (this.pipesBtnEnabled && gtBtnFlip.HitTest(UnityEngine.Input.mousePosition))
                FlipPipeToOtherSide();
                if (gtBtnOriginal.HitTest(UnityEngine.Input.mousePosition))
                SetColorsToOriginal();
                if (gtBtnEx1.HitTest(UnityEngine.Input.mousePosition))
                this.SetColorsToEx1();
                // Prev and Next step through rims or pipes. In chassis mode they do nothing, since
                // both methods check the group first.
                if (gtRimOrPipePrev.HitTest(UnityEngine.Input.mousePosition))
                PrevRimOrPipe();
                if (gtRimOrPipeNext.HitTest(UnityEngine.Input.mousePosition))
                NextRimOrPipe();
            }
        }
        else
        {
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                // Each touch in this frame is handled on its own, so two fingers ending on two
                // buttons trigger both actions.
                UnityEngine.Touch[] touches = UnityEngine.Input.touches;
                for (int i = 0; i < touches.Length; i++)
                {
                    if (gtBtnBack.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    Back();
                    if (gtBtnNext.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    Next();
                    if (gtBtnInfo.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    ShowInfoWindow();
                    // A touch over chassis or wheels skips the later pipes test for that touch,
                    // even when its phase is not Ended.
                    if (gtBtnChassis.HitTest(touches[i].position))
                    {
                        if ((touches[i].phase == UnityEngine.TouchPhase.Ended))
                        {
                            currentMainPartInd = _CHASSIS;
                            UpdateMainPartBtn();
                            UpdatePartNumberBtns();
                            this.SetSliderHandleValues(bikeColorScript.listRendChassis[currentChassisPartInd].color);
                            SetRimOrPipeSelectionEnabled(false);
                            SetFlipBtnEnabled(false);
                        }
                    }
                    else
                    {
                        if (gtBtnWheels.HitTest(touches[i].position))
                        {
                            if ((touches[i].phase == UnityEngine.TouchPhase.Ended))
                            {
                                currentMainPartInd = _WHEELS;
                                UpdateMainPartBtn();
                                UpdatePartNumberBtns();
                                this.SetSliderHandleValues(bikeColorScript.listRendWheels[currentWheelsPartInd].color);
                                SetRimOrPipeSelectionEnabled(true);
                                SetFlipBtnEnabled(false);
                            }
                        }
                        else
                        {
                            if (this.pipesBtnEnabled && gtBtnPipes.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                            {
                                currentMainPartInd = _PIPES;
                                UpdateMainPartBtn();
                                UpdatePartNumberBtns();
                                this.SetSliderHandleValues(bikeColorScript.listRendPipes[currentPipePartInd].color);
                                SetRimOrPipeSelectionEnabled(true);
                                SetFlipBtnEnabled(true);
                            }
                        }
                    }
                    if (currentMainPartInd == _CHASSIS)
                    {
                        for (int index = 0; index < bikeColorScript.howManyChassisParts; index++)
                        {
                            if (listPartNumberBtnGts[index].HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                            {
                                listPartNumberBtnGts[currentChassisPartInd].color = normalPartNumberColor;
                                listPartNumberBtnGts[index].color = darkenedPartNumberColor;
                                currentChassisPartInd = index;
                                this.SetSliderHandleValues(bikeColorScript.listRendChassis[currentChassisPartInd].color);
                                partNumberPressed = true;
                            }
                        }
                    }
                    else
                    {
                        if (currentMainPartInd == _WHEELS)
                        {
                            for (int index = 0; index < maxWheelsPart; index++)
                            {
                                if (listPartNumberBtnGts[index].HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                                {
                                    listPartNumberBtnGts[currentWheelsPartInd].color = normalPartNumberColor;
                                    listPartNumberBtnGts[index].color = darkenedPartNumberColor;
                                    currentWheelsPartInd = index;
                                    this.SetSliderHandleValues(bikeColorScript.listRendWheels[currentWheelsPartInd].color);
                                    partNumberPressed = true;
                                }
                            }
                        }
                        else
                        {
                            if (currentMainPartInd == _PIPES)
                            {
                                for (int index = 0; index < bikeColorScript.arrHowManyColorablePipeParts[bikeColorScript.currentPipeInd]; index++)
                                {
                                    if (listPartNumberBtnGts[index].HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                                    {
                                        listPartNumberBtnGts[currentPipePartInd].color = normalPartNumberColor;
                                        listPartNumberBtnGts[index].color = darkenedPartNumberColor;
                                        currentPipePartInd = index;
                                        this.SetSliderHandleValues(bikeColorScript.listRendPipes[currentPipePartInd].color);
                                        partNumberPressed = true;
                                    }
                                }
                            }
                        }
                    }
                    if (gtBtnFlip.HitTest(touches[i].position) && this.pipesBtnEnabled && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    FlipPipeToOtherSide();
                    if (gtBtnOriginal.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    SetColorsToOriginal();
                    if (gtBtnEx1.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    this.SetColorsToEx1();
                    if (gtRimOrPipePrev.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    PrevRimOrPipe();
                    if (gtRimOrPipeNext.HitTest(touches[i].position) && (touches[i].phase == UnityEngine.TouchPhase.Ended))
                    NextRimOrPipe();
                }
            }
        }
        // Pop animation: a picked part jumps to 1.5 times its scale and sorting order 100 so it
        // draws above the rest. It then shrinks by 0.1 each frame back to 1 (1.5, 1.4, 1.3, 1.2,
        // 1.1, 1.0), about five frames at the targeted 30 per second, before its sorting order is
        // restored.
        float maxFactor = 1.5f;
        float decreaseConst = 0.1f;
        // The flag is consumed here, so the jump happens only on the frame of the hit.
        if (partNumberPressed)
        {
            partNumberPressed = false;
            if (currentMainPartInd == _CHASSIS)
            {
                // Chassis and pipe parts shrink back to 1 below, so the jump sets an absolute 1.5
                // rather than multiplying a stored scale.
                bikeColorScript.listRendChassis[currentChassisPartInd].sortingOrder = 100;
                UnityEngine.Vector3 scale = bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale;
                scale.x = maxFactor;
                bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale = scale;
                scale = bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale;
                scale.y = maxFactor;
                bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale = scale;
            }
            else
            {
                if (currentMainPartInd == _WHEELS)
                {
                    // Wheels rest at their own stored scale, so the jump is 1.5 times that value,
                    // e.g. a stored 0.8 gives 1.2. The stored scale at the button index is used
                    // for both wheels of the pair, the second of which sits at index plus
                    // maxWheelsPart.
                    float wheelScale = bikeColorScript.listTransformScalePartsWheels[currentWheelsPartInd];
                    bikeColorScript.listRendWheels[currentWheelsPartInd].sortingOrder = 100;
                    bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].sortingOrder = 100;
                    UnityEngine.Vector3 scale = bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale;
                    scale.x = (maxFactor * wheelScale);
                    bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale = scale;
                    scale = bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale;
                    scale.y = (maxFactor * wheelScale);
                    bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale = scale;
                    scale = bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale;
                    scale.x = (maxFactor * wheelScale);
                    bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale = scale;
                    scale = bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale;
                    scale.y = (maxFactor * wheelScale);
                    bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale = scale;
                }
                else
                {
                    if (currentMainPartInd == _PIPES)
                    {
                        bikeColorScript.listRendPipes[currentPipePartInd].sortingOrder = 100;
                        UnityEngine.Vector3 scale = bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale;
                        scale.x = maxFactor;
                        bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale = scale;
                        scale = bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale;
                        scale.y = maxFactor;
                        bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale = scale;
                    }
                }
            }
        }
        else
        {
            if (currentMainPartInd == _CHASSIS)
            {
                // While above 1 the part keeps shrinking. Once at or below 1, its sorting order is
                // set back to the stored value for that part.
                if (!(bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale.x <= 1))
                {
                    // The clamp keeps the result between 1 and 1.5, so a float remainder just
                    // under 1 lands exactly on 1.
                    float newX = UnityEngine.Mathf.Clamp((bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale.x - decreaseConst), 1f, maxFactor);
                    UnityEngine.Vector3 scale = bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale;
                    scale.x = newX;
                    bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale = scale;
                    float newY = UnityEngine.Mathf.Clamp((bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale.y - decreaseConst), 1f, maxFactor);
                    scale = bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale;
                    scale.y = newY;
                    bikeColorScript.listRendChassis[currentChassisPartInd].transform.localScale = scale;
                }
                else
                {
                    // Runs every frame while nothing is animating, setting the same order again.
                    bikeColorScript.listRendChassis[currentChassisPartInd].sortingOrder = bikeColorScript.listSortingOrdersForPartsChassis[currentChassisPartInd];
                }
            }
            else
            {
                if (currentMainPartInd == _WHEELS)
                {
                    // Each wheel shrinks toward its own stored scale in steps of 0.1 times that
                    // scale. E.g. a stored 0.8 steps 1.2, 1.12, 1.04, 0.96, 0.88, 0.8.
                    float minScaleFrontWheel = bikeColorScript.listTransformScalePartsWheels[currentWheelsPartInd];
                    float minScaleRearWheel = bikeColorScript.listTransformScalePartsWheels[(currentWheelsPartInd + maxWheelsPart)];
                    // Shrinking continues while either wheel of the pair is still above its rest
                    // scale. Only when both are back are both sorting orders restored.
                    if (((bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale.x > minScaleFrontWheel) || !(bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale.x <= minScaleRearWheel)))
                    {
                        float newValue = UnityEngine.Mathf.Clamp((bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale.x - (decreaseConst * minScaleFrontWheel)), minScaleFrontWheel, (maxFactor * minScaleFrontWheel));
                        UnityEngine.Vector3 scale = bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale;
                        scale.x = newValue;
                        bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale = scale;
                        newValue = UnityEngine.Mathf.Clamp((bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale.y - (decreaseConst * minScaleFrontWheel)), minScaleFrontWheel, (maxFactor * minScaleFrontWheel));
                        scale = bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale;
                        scale.y = newValue;
                        bikeColorScript.listRendWheels[currentWheelsPartInd].transform.localScale = scale;
                        newValue = UnityEngine.Mathf.Clamp((bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale.x - (decreaseConst * minScaleRearWheel)), minScaleRearWheel, (maxFactor * minScaleRearWheel));
                        scale = bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale;
                        scale.x = newValue;
                        bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale = scale;
                        newValue = UnityEngine.Mathf.Clamp((bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale.y - (decreaseConst * minScaleRearWheel)), minScaleRearWheel, (maxFactor * minScaleRearWheel));
                        scale = bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale;
                        scale.y = newValue;
                        bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].transform.localScale = scale;
                    }
                    else
                    {
                        bikeColorScript.listRendWheels[currentWheelsPartInd].sortingOrder = bikeColorScript.listSortingOrdersForPartsWheels[currentWheelsPartInd];
                        bikeColorScript.listRendWheels[(currentWheelsPartInd + maxWheelsPart)].sortingOrder = bikeColorScript.listSortingOrdersForPartsWheels[(currentWheelsPartInd + maxWheelsPart)];
                    }
                }
                else
                {
                    if (currentMainPartInd == _PIPES)
                    {
                        if (!(bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale.x <= 1))
                        {
                            float newX = UnityEngine.Mathf.Clamp((bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale.x - decreaseConst), 1f, maxFactor);
                            UnityEngine.Vector3 scale = bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale;
                            scale.x = newX;
                            bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale = scale;
                            float newY = UnityEngine.Mathf.Clamp((bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale.y - decreaseConst), 1f, maxFactor);
                            scale = bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale;
                            scale.y = newY;
                            bikeColorScript.listRendPipes[currentPipePartInd].transform.localScale = scale;
                        }
                        else
                        {
                            // Pipe sorting orders are restored by bikeColorScript for the pipe
                            // parts in one call rather than per part.
                            bikeColorScript.setPipePartsSortingOrders();
                        }
                    }
                }
            }
        }
        // Called every frame with the current group, all three part indices and the slider values,
        // so a slider move reaches bikeColorScript in the same frame.
        bikeColorScript.ChangeColor(currentMainPartInd, currentChassisPartInd, currentWheelsPartInd, currentPipePartInd, hSliderValueRed, hSliderValueGreen, hSliderValueBlue);
    }
    
    /// <summary>
    /// Toggles only the flip GUITexture component. Update's flip tests check pipesBtnEnabled, not
    /// this state.
    /// </summary>
    public virtual void SetFlipBtnEnabled(bool b)
    {
        gtBtnFlip.enabled = b;
    }
    
    public virtual void FlipPipeToOtherSide()
    {
        bikeColorScript.FlipPipeToOtherSide();
    }
    
    /// <summary>
    /// Label text is 1-based, e.g. rim index 0 shows "Rim 1". Chassis mode only toggles visibility
    /// and leaves the old text in place.
    /// </summary>
    public virtual void SetRimOrPipeSelectionEnabled(bool b)
    {
        if (currentMainPartInd == _CHASSIS)
        {
            gtRimOrPipePrev.enabled = b;
            gtRimOrPipeNext.enabled = b;
            txtRimOrPipe.enabled = b;
        }
        else
        {
            if (currentMainPartInd == _WHEELS)
            {
                gtRimOrPipePrev.enabled = b;
                gtRimOrPipeNext.enabled = b;
                txtRimOrPipe.enabled = b;
                txtRimOrPipe.text = ("Rim " + (bikeColorScript.GetCurrentRimInd() + 1));
            }
            else
            {
                if (currentMainPartInd == _PIPES)
                {
                    gtRimOrPipePrev.enabled = b;
                    gtRimOrPipeNext.enabled = b;
                    txtRimOrPipe.enabled = b;
                    txtRimOrPipe.text = ("Pipe " + (bikeColorScript.GetCurrentPipeInd() + 1));
                }
            }
        }
    }
    
    /// <summary>
    /// For pipes, the new pipe may have a different colourable part count. So the buttons are
    /// rebuilt and the pipe part index is reset to 0 before the sliders reload. Rims leave the part
    /// buttons as they are.
    /// </summary>
    public virtual void PrevRimOrPipe()
    {
        if (currentMainPartInd == _WHEELS)
        {
            bikeColorScript.PrevRim();
            txtRimOrPipe.text = ("Rim " + (bikeColorScript.GetCurrentRimInd() + 1));
        }
        else
        {
            if (currentMainPartInd == _PIPES)
            {
                bikeColorScript.PrevPipe(chosenCarInd);
                txtRimOrPipe.text = ("Pipe " + (bikeColorScript.GetCurrentPipeInd() + 1));
                UpdatePartNumberBtns();
                this.SetSliderHandleValues(bikeColorScript.listRendPipes[currentPipePartInd].color);
            }
        }
    }
    
    public virtual void NextRimOrPipe()
    {
        if (currentMainPartInd == _WHEELS)
        {
            bikeColorScript.NextRim();
            txtRimOrPipe.text = ("Rim " + (bikeColorScript.GetCurrentRimInd() + 1));
        }
        else
        {
            if (currentMainPartInd == _PIPES)
            {
                bikeColorScript.NextPipe(chosenCarInd);
                txtRimOrPipe.text = ("Pipe " + (bikeColorScript.GetCurrentPipeInd() + 1));
                UpdatePartNumberBtns();
                this.SetSliderHandleValues(bikeColorScript.listRendPipes[currentPipePartInd].color);
            }
        }
    }
    
    /// <summary>
    /// Only sets the flag; OnGUI draws the window until its close button is pressed.
    /// </summary>
    public virtual void ShowInfoWindow()
    {
        drawInfoWindow = true;
    }
    
    /// <summary>
    /// Restores default colours, then resets the screen to chassis part 0. That covers the buttons,
    /// the sliders from chassis part 0, the rim label and, when the vehicle has pipes, the default
    /// pipe. It ends with the picker and flip hidden, matching chassis mode.
    /// </summary>
    public virtual void SetColorsToOriginal()
    {
        bikeColorScript.ResetAllColors(pipesBtnEnabled);
        InitPartNumberButtons();
        this.SetSliderHandleValues(bikeColorScript.listRendChassis[0].color);
        SetRimToDft();
        if (pipesBtnEnabled)
        SetPipeToDft();
        SetRimOrPipeSelectionEnabled(false);
        SetFlipBtnEnabled(false);
    }
    
    /// <summary>
    /// Same flow as SetColorsToOriginal, but applies the Ex1 colour set and the Ex1 pipe.
    /// </summary>
    public virtual void SetColorsToEx1()
    {
        bikeColorScript.SetColorsToEx1(pipesBtnEnabled);
        InitPartNumberButtons();
        this.SetSliderHandleValues(bikeColorScript.listRendChassis[0].color);
        SetRimToDft();
        if (pipesBtnEnabled)
        SetPipeToEx1();
        SetRimOrPipeSelectionEnabled(false);
        SetFlipBtnEnabled(false);
    }
    
    /// <summary>
    /// Label returns to the first rim; the callers shown then hide it for chassis mode.
    /// </summary>
    public virtual void SetRimToDft()
    {
        txtRimOrPipe.text = ("Rim " + 1);
        bikeColorScript.SetRimToDft(chosenCarInd);
    }
    
    public virtual void SetPipeToDft()
    {
        txtRimOrPipe.text = ("Pipe " + 1);
        bikeColorScript.SetPipeToDft(chosenCarInd);
    }
    
    public virtual void SetPipeToEx1()
    {
        txtRimOrPipe.text = ("Pipe " + 1);
        bikeColorScript.SetPipeToEx1(chosenCarInd);
    }
    
    /// <summary>
    /// Full reset to chassis part 0: hides every part number button, shows one per chassis part,
    /// darkens button 0 and marks the chassis group button. It matches Start's setup, plus a pass
    /// that hides leftovers from other groups.
    /// </summary>
    public virtual void InitPartNumberButtons()
    {
        currentMainPartInd = _CHASSIS;
        currentChassisPartInd = 0;
        currentWheelsPartInd = 0;
        currentPipePartInd = 0;
        foreach (UnityEngine.GUITexture gt in listPartNumberBtnGts)
        {
            gt.gameObject.SetActive(false);
            ((UnityEngine.GUITexture)gt.gameObject.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
            gt.color = normalPartNumberColor;
        }
        for (int index = 0; index < bikeColorScript.howManyChassisParts; index++)
        {
            listPartNumberBtnGts[index].gameObject.SetActive(true);
            ((UnityEngine.GUITexture)listPartNumberBtnGts[index].gameObject.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
        }
        listPartNumberBtnGts[currentChassisPartInd].color = darkenedPartNumberColor;
        gtBtnChassis.texture = txtChassisDarkened;
        gtBtnWheels.texture = txtWheelsNormal;
        gtBtnPipes.texture = txtPipesNormal;
    }
    
    /// <summary>
    /// Only sets fields, and alpha is ignored. The next ChangeColor in Update passes these values
    /// on.
    /// </summary>
    public virtual void SetSliderHandleValues(UnityEngine.Color color)
    {
        hSliderValueRed = color.r;
        hSliderValueGreen = color.g;
        hSliderValueBlue = color.b;
    }
    
    /// <summary>
    /// Reuses an object named "Car" plus the 1-based index, e.g. index 0 looks for "Car1".
    /// Otherwise it clones the chosenCarInd entry of carsScript.listCars at the origin. Child 1 of
    /// the vehicle is treated as the passenger.
    /// </summary>
    public virtual void InstantiateAndActivate(int index)
    {
        UnityEngine.GameObject existingCar = UnityEngine.GameObject.Find(("Car" + (chosenCarInd + 1)));
        if (existingCar != null)
        car = existingCar;
        else
        car = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(carsScript.listCars[chosenCarInd], UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity));
        carMenuScript = (CarMenuScript)car.GetComponent(typeof(CarMenuScript));
        passenger = car.transform.GetChild(1).gameObject;
        // Bicycles sit 0.2 lower than other vehicles.
        UnityEngine.Vector3 normalCarPosition = new UnityEngine.Vector3(-5f, -0.3f, 0f);
        if (carMenuScript.vehicleType == VehicleType.Bicycle)
        normalCarPosition = new UnityEngine.Vector3(-5f, -0.5f, 0f);
        car.transform.position = normalCarPosition;
        car.SetActive(true);
        // heads 1 hides the passenger and 2 shows it; any other value leaves the child as it was.
        if (heads == 1)
        car.transform.GetChild(1).gameObject.SetActive(false);
        else
        if (heads == 2)
        car.transform.GetChild(1).gameObject.SetActive(true);
        // Sets brake torque 50 on the collider found as WheelColliderFront while on this menu.
        UnityEngine.WheelCollider wcFront = (UnityEngine.WheelCollider)UnityEngine.GameObject.Find("WheelColliderFront").GetComponent(typeof(UnityEngine.WheelCollider));
        if (wcFront != null)
        wcFront.brakeTorque = 50f;
    }
    
    /// <summary>
    /// Saves the current colours via bikeColorScript.UpdatePlayerPrefs before leaving, forces a
    /// garbage collection, then loads "MenuSelectBike".
    /// </summary>
    public virtual void Back()
    {
        drawLoadingWindow = true;
        bikeColorScript.UpdatePlayerPrefs(chosenCarInd, pipesBtnEnabled);
        System.GC.Collect();
        UnityEngine.Application.LoadLevel("MenuSelectBike");
    }
    
    public virtual void Next()
    {
        drawLoadingWindow = true;
        bikeColorScript.UpdatePlayerPrefs(chosenCarInd, pipesBtnEnabled);
        System.GC.Collect();
        // The scene is addressed by the saved track number as text, e.g. 3 loads scene "3"; the
        // default is 0.
        UnityEngine.Application.LoadLevel(UnityEngine.PlayerPrefs.GetInt("ChosenTrack", 0).ToString());
    }
    
    /// <summary>
    /// Multiplies the width and height of each inset by the screen size over 800 by 480, leaving
    /// the position unchanged. E.g. a 64-wide inset on a 1200-wide screen becomes 96. Each call
    /// compounds on the last.
    /// </summary>
    public virtual void ScaleGUITextures()
    {
        float ORIGINAL_SCREEN_WIDTH = 800f;
        float horizontalRatio = (UnityEngine.Screen.width / ORIGINAL_SCREEN_WIDTH);
        float ORIGINAL_SCREEN_HEIGHT = 480f;
        float verticalRatio = (UnityEngine.Screen.height / ORIGINAL_SCREEN_HEIGHT);
        foreach (UnityEngine.GUITexture gt in listAllGts)
        {
            float newWidth = (gt.pixelInset.width * horizontalRatio);
            UnityEngine.Rect inset = gt.pixelInset;
            inset.width = newWidth;
            gt.pixelInset = inset;
            float newHeight = (gt.pixelInset.height * verticalRatio);
            inset = gt.pixelInset;
            inset.height = newHeight;
            gt.pixelInset = inset;
        }
    }
    
    /// <summary>
    /// Holds the vehicle renderers, part counts and colour data that every selection and colour
    /// change in this class goes through.
    /// </summary>
    [UnityEngine.SerializeField()]
    public BikeColorScript bikeColorScript;
    
    [UnityEngine.SerializeField()]
    public BikerColorMenuScript bikerColorMenuScript;
    
    [UnityEngine.SerializeField()]
    public PassengerColorMenuScript passengerColorMenuScript;
    
    [UnityEngine.SerializeField()]
    public CarsScript carsScript;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Camera cam;
    
    /// <summary>
    /// Every GUITexture whose inset Start scales once.
    /// </summary>
    [UnityEngine.SerializeField()]
    public System.Collections.Generic.List<UnityEngine.GUITexture> listAllGts;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnFlip;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnBack;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnNext;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnInfo;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnOriginal;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnEx1;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtRimOrPipePrev;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtRimOrPipeNext;
    
    /// <summary>
    /// A single pool of part number buttons reused by all three groups. It needs at least as many
    /// entries as the largest part count shown.
    /// </summary>
    [UnityEngine.SerializeField()]
    public System.Collections.Generic.List<UnityEngine.GUITexture> listPartNumberBtnGts;
    
    /// <summary>
    /// Loaded from PlayerPrefs in Awake and used to pick the vehicle, camera, rims and pipes.
    /// </summary>
    [UnityEngine.SerializeField()]
    public int chosenCarInd;
    
    [UnityEngine.SerializeField()]
    public int chosenHeadInd;
    
    [UnityEngine.SerializeField()]
    public int chosenBodyInd;
    
    [UnityEngine.SerializeField()]
    public int chosenPassengerHeadInd;
    
    [UnityEngine.SerializeField()]
    public int chosenPassengerBodyInd;
    
    /// <summary>
    /// Group indices, also used as positions in ActivateEnoughPartNumberBtns' index array, so they
    /// must stay 0, 1 and 2.
    /// </summary>
    private int _CHASSIS = 0;
    
    private int _WHEELS = 1;
    
    private int _PIPES = 2;
    
    /// <summary>
    /// The selected group; Update, the button methods and ChangeColor all branch on it.
    /// </summary>
    [UnityEngine.SerializeField()]
    public int currentMainPartInd;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnChassis;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnWheels;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUITexture gtBtnPipes;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtChassisNormal;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtWheelsNormal;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtPipesNormal;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtChassisDarkened;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtWheelsDarkened;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtPipesDarkened;
    
    /// <summary>
    /// Set to 3 in Start.
    /// </summary>
    private int maxWheelsPart;
    
    /// <summary>
    /// Selected part within each group; all three reset to 0 whenever the group or pipe changes.
    /// </summary>
    private int currentChassisPartInd;
    
    private int currentWheelsPartInd;
    
    private int currentPipePartInd;
    
    private UnityEngine.Color normalPartNumberColor;
    
    private UnityEngine.Color darkenedPartNumberColor;
    
    /// <summary>
    /// Unscaled style sizes captured in Awake and multiplied in Start.
    /// </summary>
    private float styleSliderFixedWidth;
    
    private float styleSliderFixedHeight;
    
    private float styleHandleFixedWidth;
    
    private float styleHandleFixedHeight;
    
    /// <summary>
    /// Channel values from 0 to 1, edited by the sliders and loaded by SetSliderHandleValues.
    /// </summary>
    [UnityEngine.SerializeField()]
    public float hSliderValueRed;
    
    [UnityEngine.SerializeField()]
    public float hSliderValueGreen;
    
    [UnityEngine.SerializeField()]
    public float hSliderValueBlue;
    
    private float styleInfoFixedWidth;
    
    private float styleInfoFixedHeight;
    
    private float styleInfoFont;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUIStyle GUIStyleSlider;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUIStyle GUIStyleHandle;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUIStyle GUIStyleInfo;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GUIStyle GUIStyleInfoBtn;
    
    /// <summary>
    /// Screen size divided by the 800 by 480 design size, set in Start.
    /// </summary>
    [UnityEngine.SerializeField()]
    public float scaleRatioX;
    
    [UnityEngine.SerializeField()]
    public float scaleRatioY;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtInfoWindow;
    
    [UnityEngine.SerializeField()]
    public bool drawInfoWindow;
    
    [UnityEngine.SerializeField()]
    public string strInfo;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtBtnInfo;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.Texture2D txtLoadingWindow;
    
    [UnityEngine.SerializeField()]
    public bool drawLoadingWindow;
    
    [UnityEngine.SerializeField()]
    public CarMenuScript carMenuScript;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GameObject car;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.GameObject passenger;
    
    /// <summary>
    /// One-frame flag, set by a part number hit and cleared as the animation step begins.
    /// </summary>
    [UnityEngine.SerializeField()]
    public bool partNumberPressed;
    
    /// <summary>
    /// Read from PlayerPrefs with default 1; 1 hides the passenger and 2 shows it.
    /// </summary>
    [UnityEngine.SerializeField()]
    public int heads;
    
    [UnityEngine.SerializeField()]
    public UnityEngine.UI.Text txtRimOrPipe;
    
    [UnityEngine.SerializeField()]
    public VehicleType vehicleType;
    
    /// <summary>
    /// False for bicycles. It also gates pipe selection, flipping and the pipe reset steps.
    /// </summary>
    [UnityEngine.SerializeField()]
    public bool pipesBtnEnabled;
}
