/*
 * Runs a menu screen where the player cycles through four engine sounds for the currently chosen
 * vehicle and saves the pick in PlayerPrefs under a key built from the car index. Awake reads the
 * saved car and sound, fills the labels and caches the GUI style sizes. Start then scales those
 * styles and the listed GUITextures from an 800x480 reference layout, so it relies on Awake's
 * cached values. Update turns keyboard keys, or Android touches on the four button textures, into
 * Back, Next, Up or Down. OnGUI draws a slider whose value rotates a gauge needle, plus a loading
 * overlay once a scene change has begun.
 */
using System.Collections;

[System.Serializable]
public class MenuEngineSound : UnityEngine.MonoBehaviour
{
    public EnginePreviewerMenuJS enginePreviewerMenuJS;
    
    public int chosenCarInd;
    
    /// <summary>
    /// These four hold the styles' authored sizes, so Start can scale from the original values
    /// rather than from already-scaled ones.
    /// </summary>
    float styleSliderFixedWidth;
    
    float styleSliderFixedHeight;
    
    float styleHandleFixedWidth;
    
    float styleHandleFixedHeight;
    
    public float hSliderValue;
    
    public float scaleRatioX;
    
    public float scaleRatioY;
    
    public System.Collections.Generic.List<UnityEngine.GUITexture> listAllGts;
    
    public UnityEngine.GUITexture gtBtnBack;
    
    public UnityEngine.GUITexture gtBtnNext;
    
    public UnityEngine.GUITexture gtBtnUp;
    
    public UnityEngine.GUITexture gtBtnDown;
    
    public UnityEngine.UI.Text txtEngineSoundNumber;
    
    public UnityEngine.UI.Text txtEngineSound;
    
    public System.Collections.Generic.List<string> listAllEngineSoundStrs;
    
    public UnityEngine.Texture2D txtLoadingWindow;
    
    public bool drawLoadingWindow;
    
    public int chosenEngineSound;
    
    public UnityEngine.Texture2D gaugeNeedleTexture;
    
    /// <summary>
    /// Angle in degrees, from -90 at slider value 0 up to 245 at slider value 1.
    /// </summary>
    public float rotationAngleNeedle;
    
    public UnityEngine.GUIStyle GUIStyleSlider;
    
    public UnityEngine.GUIStyle GUIStyleHandle;
    
    public virtual void Awake()
    {
        InterstitialAndRating.ShowBanner();
        UnityEngine.Application.targetFrameRate = 30;
        Jukebox.PauseMenuBackgroundMusic();
        UnityEngine.PlayerPrefs.SetInt("SfxOn", 1);
        chosenCarInd = UnityEngine.PlayerPrefs.GetInt("ChosenCar", 0);
        // Defaults to index 1 ("Stroke 4") when nothing is saved. For car 2 the key is
        // "ChosenEngineSoundForChosenCar2". A stored value must lie in 0..3 for the list lookup
        // below.
        chosenEngineSound = UnityEngine.PlayerPrefs.GetInt("ChosenEngineSoundForChosenCar" + chosenCarInd, 1);
        listAllEngineSoundStrs = new System.Collections.Generic.List<string>(new string[]
                {
                    "Stroke 2", 
                    "Stroke 4", 
                    "Sportbike", 
                    "Chopper"
                });
        // The label is one-based, so index 1 shows "2/4".
        txtEngineSoundNumber.text = (chosenEngineSound + 1).ToString() + "/" + listAllEngineSoundStrs.Count;
        txtEngineSound.text = listAllEngineSoundStrs[chosenEngineSound];
        // Awake runs before Start, which overwrites these style sizes with scaled ones. Caching
        // them here keeps the authored sizes as the base for scaling.
        styleSliderFixedWidth = GUIStyleSlider.fixedWidth;
        styleSliderFixedHeight = GUIStyleSlider.fixedHeight;
        styleHandleFixedWidth = GUIStyleHandle.fixedWidth;
        styleHandleFixedHeight = GUIStyleHandle.fixedHeight;
        rotationAngleNeedle = (- 90);
    }
    
    public virtual void OnGUI()
    {
        // The rectangle takes its size from the style's fixedWidth and fixedHeight, which Start
        // has already scaled to the screen.
        hSliderValue = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect((165 * scaleRatioX), (355 * scaleRatioY), GUIStyleSlider.fixedWidth, GUIStyleSlider.fixedHeight), hSliderValue, 0, 1, GUIStyleSlider, GUIStyleHandle);
        if (drawLoadingWindow)
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((300 * scaleRatioX), (175 * scaleRatioY), (200 * scaleRatioX), (100 * scaleRatioY)), txtLoadingWindow);
        // Scale factors against the 800x480 reference. For example, a 1600x960 screen gives 2 for
        // both.
        float originalScreenWidthRatio = (UnityEngine.Screen.width / 800f);
        float originalScreenHeightRatio = (UnityEngine.Screen.height / 480f);
        float originalIndicatorWidth = 128;
        float originalIndicatorHeight = 32;
        float originalIndicatorPosX = 0.349f;
        float originalIndicatorPosY = 0.465f;
        float originalIndicatorNeedleOffset = 13;
        float indicatorNeedleOffset = (originalIndicatorNeedleOffset * originalScreenWidthRatio);
        // Maps the slider's 0..1 range onto -90..245 degrees. For example, a value of 0.5 gives
        // 0.5*335-90 = 77.5.
        rotationAngleNeedle = ((hSliderValue * 335) - 90);
        if (rotationAngleNeedle < (- 90))
            rotationAngleNeedle = (- 90);
        // The pivot sits 13 reference pixels in from the needle rectangle's right edge, at half
        // its height. At 800x480 this gives x = 279.2+128-13 = 394.2 and y = 223.2+16 = 239.2.
        UnityEngine.Vector2 needlePivot = new UnityEngine.Vector2(((UnityEngine.Screen.width * originalIndicatorPosX) + (originalIndicatorWidth * originalScreenWidthRatio) - indicatorNeedleOffset), ((UnityEngine.Screen.height * originalIndicatorPosY) + ((originalIndicatorHeight * originalScreenHeightRatio) / 2)));
        // RotateAroundPivot changes GUI.matrix for everything drawn after it. The needle is drawn
        // last so that the slider and loading overlay stay unrotated.
        UnityEngine.GUIUtility.RotateAroundPivot(rotationAngleNeedle, needlePivot);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width * originalIndicatorPosX), (UnityEngine.Screen.height * originalIndicatorPosY), (originalIndicatorWidth * originalScreenWidthRatio), (originalIndicatorHeight * originalScreenHeightRatio)), gaugeNeedleTexture, UnityEngine.ScaleMode.ScaleToFit);
    }
    
    public virtual void Start()
    {
        scaleRatioX = (UnityEngine.Screen.width / 800f);
        scaleRatioY = (UnityEngine.Screen.height / 480f);
        GUIStyleSlider.fixedWidth = (styleSliderFixedWidth * scaleRatioX);
        GUIStyleSlider.fixedHeight = (styleSliderFixedHeight * scaleRatioY);
        GUIStyleHandle.fixedWidth = (styleHandleFixedWidth * scaleRatioX);
        GUIStyleHandle.fixedHeight = (styleHandleFixedHeight * scaleRatioY);
        ScaleGUITextures();
        // The slider resets each time the scene starts, which puts the needle at -90 degrees.
        hSliderValue = 0;
    }
    
    public virtual void Update()
    {
        if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
        {
            if (UnityEngine.Input.GetKeyDown("b"))
                Back();
            if (UnityEngine.Input.GetKeyDown("n"))
                Next();
            if (UnityEngine.Input.GetKeyDown("up"))
                StartCoroutine_Auto(Up());
            if (UnityEngine.Input.GetKeyDown("down"))
                StartCoroutine_Auto(Down());
        }
        else
        {
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                UnityEngine.Touch[] touches = UnityEngine.Input.touches;
                // Every touch is tested against every button. Acting only on the Ended phase means
                // a tap fires once, when the finger lifts.
                for (int i = 0, touchCount = touches.Length; i < touchCount; i++)
                {
                    UnityEngine.Touch t = touches[i];
                    if (gtBtnBack.HitTest(t.position) && t.phase == UnityEngine.TouchPhase.Ended)
                        Back();
                    if (gtBtnNext.HitTest(t.position) && t.phase == UnityEngine.TouchPhase.Ended)
                        Next();
                    if (gtBtnUp.HitTest(t.position) && t.phase == UnityEngine.TouchPhase.Ended)
                        StartCoroutine_Auto(Up());
                    if (gtBtnDown.HitTest(t.position) && t.phase == UnityEngine.TouchPhase.Ended)
                        StartCoroutine_Auto(Down());
                }
            }
        }
    }
    
    public virtual void Back()
    {
        // Sets the flag that makes OnGUI draw the loading texture for any frame shown before the
        // scene switches.
        drawLoadingWindow = true;
        System.GC.Collect();
        UnityEngine.Application.LoadLevel("MenuSelectBike");
    }
    
    public virtual void Next()
    {
        drawLoadingWindow = true;
        System.GC.Collect();
        // Tracks are scenes named by their number, so a ChosenTrack value of 3 loads scene "3".
        UnityEngine.Application.LoadLevel(UnityEngine.PlayerPrefs.GetInt("ChosenTrack", 0).ToString());
    }
    
    public virtual System.Collections.IEnumerator Up()
    {
        // Stops the preview engine, applies and saves the new choice, then restarts the engine
        // after half a second so the new sound is heard.
        enginePreviewerMenuJS.StopEngine();
        ++chosenEngineSound;
        // Wraps past the last entry, so index 3 goes back to 0.
        if (chosenEngineSound > (listAllEngineSoundStrs.Count - 1))
            chosenEngineSound = 0;
        txtEngineSound.text = listAllEngineSoundStrs[chosenEngineSound];
        UnityEngine.PlayerPrefs.SetInt("ChosenEngineSoundForChosenCar" + chosenCarInd, chosenEngineSound);
        txtEngineSoundNumber.text = (chosenEngineSound + 1).ToString() + "/" + listAllEngineSoundStrs.Count;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        enginePreviewerMenuJS.StartEngine();
    }
    
    public virtual System.Collections.IEnumerator Down()
    {
        enginePreviewerMenuJS.StopEngine();
        --chosenEngineSound;
        // Wraps below zero to the last entry, so index 0 goes to 3.
        if (chosenEngineSound < 0)
            chosenEngineSound = (listAllEngineSoundStrs.Count - 1);
        txtEngineSound.text = listAllEngineSoundStrs[chosenEngineSound];
        UnityEngine.PlayerPrefs.SetInt("ChosenEngineSoundForChosenCar" + chosenCarInd, chosenEngineSound);
        txtEngineSoundNumber.text = (chosenEngineSound + 1).ToString() + "/" + listAllEngineSoundStrs.Count;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        enginePreviewerMenuJS.StartEngine();
    }
    
    public virtual void ScaleGUITextures()
    {
        float originalWidth = 800;
        float screenWidthRatio = (UnityEngine.Screen.width / originalWidth);
        float originalHeight = 480;
        float screenHeightRatio = (UnityEngine.Screen.height / originalHeight);
        // Only the width and height of each pixelInset are scaled; x and y are left as they are.
        // Because Rect is a struct, it is copied, changed and assigned back. For example, a width
        // of 100 on a 1600-wide screen becomes 200. This is called once, from Start; a second call
        // would scale the already-scaled sizes again.
        foreach (UnityEngine.GUITexture gT in listAllGts)
        {
            float px = (screenWidthRatio * gT.pixelInset.width);
            UnityEngine.Rect insetWidth = gT.pixelInset;
            insetWidth.width = px;
            gT.pixelInset = insetWidth;
            float py = (screenHeightRatio * gT.pixelInset.height);
            UnityEngine.Rect insetHeight = gT.pixelInset;
            insetHeight.height = py;
            gT.pixelInset = insetHeight;
        }
    }
}
