/*
 * Provides the on-screen controls. Immediate-mode buttons drawn in OnGUI quit the application and
 * toggle audio, and GUITexture buttons are hit-tested against touches on Android to set public
 * pressed flags each frame. Awake loads the button textures from Resources, finds the three
 * GUITexture objects by name, then scales their pixel insets to the screen width, in that order.
 * The time scale read at startup is kept so it can be restored before quitting.
 */
using UnityEngine;

[System.Serializable]
public class TouchInputScript : MonoBehaviour {
	public LapTimeManagerScript LapTimeManager;
	float sw, sh;
	public GUITexture GUITextureButtonBrake;
	public GUITexture GUITextureButtonGas;
	public GUITexture GUITextureButtonArrowLeft;
	public GUITexture GUITextureButtonArrowRight;
	public GUITexture GUITextureButtonJump;
	public GUITexture GUITextureButtonTryAgain;
	public GUITexture GUITextureButtonRate;

	public Texture2D TextureTextGamePaused;
	bool GamePaused = false;

	public Texture2D TextureButtonPause;
	public GUIStyle StyleButtonPause;
	float ButtonPauseWidth;
	float ButtonPauseHeight;

	public Texture2D TextureButtonBack;
	public GUIStyle StyleButtonBack;
	float ButtonBackWidth;
	float ButtonBackHeight;

	public Texture2D TextureButtonMusic;
	public GUIStyle StyleButtonMusic;
	float ButtonMusicWidth;
	float ButtonMusicHeight;
	public bool MusicOn;

	public Texture2D TextureButtonRate;
	public GUIStyle StyleButtonRate;
	float ButtonRateWidth;
	float ButtonRateHeight;
	public bool ButtonTryAgainTouched = false;
	public bool BrakePedalTouched = false;
	public bool GasPedalTouched = false;
	public bool ArrowLeftTouched = false;
	public bool ArrowRightTouched = false;
	public bool ButtonJumpTouched = false;
	public bool ButtonRateTouched = false;

	/// <summary>
	/// Time.timeScale as read in Awake; written back before quitting while paused.
	/// </summary>
	float DefaultTimeScale;
	public GUIText GUITextHelper;

	/// <summary>
	/// Unity may call this several times per frame, once for each GUI event. Rectangles are
	/// fractions of the current screen, so at 1280x720 the pause button sits at x 1164.8, y 7.2 and
	/// measures 102.4 by 108 pixels.
	/// </summary>
	public virtual void  OnGUI (){
		sw = Screen.width;
		sh = Screen.height;
		// Game Paused
		if (GamePaused) GUI.DrawTexture (new Rect ((sw * 0.25f), (sh * 0.35f), (sw * 0.5f), (sh * 0.18f)), TextureTextGamePaused, ScaleMode.StretchToFill, true, 0);
		// Pause
		ButtonPauseWidth = 0.08f;
		ButtonPauseHeight = 0.15f;
		if (GUI.Button (new Rect ((sw * 0.91f), (sh * 0.01f), (sw * ButtonPauseWidth), (sh * ButtonPauseHeight)), TextureButtonPause, StyleButtonPause)) {}
		// Quit
		ButtonBackWidth = 0.08f;
		ButtonBackHeight = 0.15f;
		// Quits in both states; when paused the saved time scale is put back first.
		if (GUI.Button (new Rect ((sw * 0.82f), (sh * 0.01f), (sw * ButtonBackWidth), (sh * ButtonBackHeight)), TextureButtonBack, StyleButtonBack)) if (GamePaused) {
			Time.timeScale = DefaultTimeScale;
			Application.Quit ();
		} else if (!GamePaused) Application.Quit ();
		// Music
		ButtonMusicWidth = 0.08f;
		ButtonMusicHeight = 0.15f;
		// AudioListener.pause pauses all audio heard through the listener, not just music, and
		// MusicOn records the state so the next press reverses it.
		if (GUI.Button (new Rect ((sw * 0.91f), (sh * 0.16f), (sw * ButtonMusicWidth), (sh * ButtonMusicHeight)), TextureButtonMusic, StyleButtonMusic)) if (MusicOn) {
			AudioListener.pause = true;
			MusicOn = false;
		} else if (!MusicOn) {
			AudioListener.pause = false;
			MusicOn = true;
		}
		// Rate
		ButtonRateWidth = 0.14f;
		ButtonRateHeight = 0.3f;
		if (GUI.Button (new Rect ((sw * 0.665f), (sh * 0.02f), (sw * ButtonRateWidth), (sh * ButtonRateHeight)), TextureButtonRate, StyleButtonRate)) {
			if (GamePaused) return;
			if (!GamePaused) {
			}
		}
	}
	/// <summary>
	/// Starts with music on and the default time scale saved, before any textures or buttons are
	/// set up.
	/// </summary>
	public virtual void  Awake (){
		MusicOn = true;
		LapTimeManager = (LapTimeManagerScript)GameObject.Find ("LapTimeManager").GetComponent (typeof(LapTimeManagerScript));
		DefaultTimeScale = Time.timeScale;
		LoadTextures ();
		// Must run before ScaleGUITextures, which reads the three GUITexture references this call
		// assigns.
		InitializeGUITextures ();
		ScaleGUITextures ();
	}
	/// <summary>
	/// Only on Android are the three flags reset each frame and rebuilt from the current touches,
	/// so a flag is true only while a finger is over its button. On other platforms this method
	/// never writes them.
	/// </summary>
	public virtual void  Update (){
		if (Application.platform == RuntimePlatform.Android) {
			BrakePedalTouched = false;
			ArrowLeftTouched = false;
			ButtonTryAgainTouched = false;
			Touch[] touches = Input.touches;
			foreach (Touch touch in touches) {
				// Once a flag is true, later touches skip that test; HitTest takes the touch's
				// screen position in pixels.
				if (!BrakePedalTouched) BrakePedalTouched = GUITextureButtonBrake.HitTest (touch.position);
				if (!ArrowLeftTouched) ArrowLeftTouched = GUITextureButtonArrowLeft.HitTest (touch.position);
				if (!ButtonTryAgainTouched) ButtonTryAgainTouched = GUITextureButtonTryAgain.HitTest (touch.position);
			}
			if (Input.touchCount == 0) {}
		}
	}
	/// <summary>
	/// Scales button sizes against an 800-pixel-wide reference, so at 1600 wide the factor is 2 and
	/// a 100x80 inset becomes 200x160. The x and y offsets are left unchanged.
	/// </summary>
	public virtual void  ScaleGUITextures (){
		const float NormalWidth = 800; // Normal (Reference) Screen Width
		float ScaleFactor = Screen.width/NormalWidth;
		// ButtonBrake
		float NewButtonWidth = GUITextureButtonBrake.pixelInset.width * ScaleFactor;
		// pixelInset returns a Rect copy, so each change is made on a local copy and assigned
		// back; editing the property's fields directly would not change the texture.
		Rect NewButtonRectWidth = GUITextureButtonBrake.pixelInset;
		NewButtonRectWidth.width = NewButtonWidth;
		GUITextureButtonBrake.pixelInset = NewButtonRectWidth;
		float NewButtonHeight = GUITextureButtonBrake.pixelInset.height * ScaleFactor;
		Rect NewButtonRectHeight = GUITextureButtonBrake.pixelInset;
		NewButtonRectHeight.height = NewButtonHeight;
		GUITextureButtonBrake.pixelInset = NewButtonRectHeight;
		// ButtonArrowLeft
		float NewButtonWidth2 = GUITextureButtonArrowLeft.pixelInset.width * ScaleFactor;
		Rect NewButtonRectWidth2 = GUITextureButtonArrowLeft.pixelInset;
		NewButtonRectWidth2.width = NewButtonWidth2;
		GUITextureButtonArrowLeft.pixelInset = NewButtonRectWidth2;
		float NewButtonHeight2 = GUITextureButtonArrowLeft.pixelInset.height * ScaleFactor;
		Rect NewButtonRectHeight2 = GUITextureButtonArrowLeft.pixelInset;
		NewButtonRectHeight2.height = NewButtonHeight2;
		GUITextureButtonArrowLeft.pixelInset = NewButtonRectHeight2;
		// ButtonTryAgain
		float NewButtonWidth3 = GUITextureButtonTryAgain.pixelInset.width * ScaleFactor;
		Rect NewButtonRectWidth3 = GUITextureButtonTryAgain.pixelInset;
		NewButtonRectWidth3.width = NewButtonWidth3;
		GUITextureButtonTryAgain.pixelInset = NewButtonRectWidth3;
		float NewButtonHeight3 = GUITextureButtonTryAgain.pixelInset.height * ScaleFactor;
		Rect NewButtonRectHeight3 = GUITextureButtonTryAgain.pixelInset;
		NewButtonRectHeight3.height = NewButtonHeight3;
		GUITextureButtonTryAgain.pixelInset = NewButtonRectHeight3;
	}
	/// <summary>
	/// Paths are relative to a Resources folder; a missing asset loads as null and its button draws
	/// without an image.
	/// </summary>
	public virtual void  LoadTextures (){
		TextureTextGamePaused = (Texture2D)Resources.Load ("GamePaused", typeof(Texture2D));
		TextureButtonPause = (Texture2D)Resources.Load ("ButtonPause", typeof(Texture2D));
		TextureButtonBack = (Texture2D)Resources.Load ("ButtonBack", typeof(Texture2D));
		TextureButtonMusic = (Texture2D)Resources.Load ("ButtonMusic", typeof(Texture2D));
		TextureButtonRate = (Texture2D)Resources.Load ("ButtonRate", typeof(Texture2D));
	}
	/// <summary>
	/// GameObject.Find only returns active objects, so each button must be active when Awake runs
	/// or GetComponent fails here.
	/// </summary>
	public virtual void  InitializeGUITextures (){
		// Brake, ArrowLeft, TryAgain
		GUITextureButtonBrake = (GUITexture)GameObject.Find ("ButtonBrake").GetComponent (typeof(GUITexture));
		GUITextureButtonArrowLeft = (GUITexture)GameObject.Find ("ButtonArrowLeft").GetComponent (typeof(GUITexture));
		GUITextureButtonTryAgain = (GUITexture)GameObject.Find ("ButtonTryAgain").GetComponent (typeof(GUITexture));
	}
	public virtual void  Main (){}
}
