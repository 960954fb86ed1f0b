using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuSplashScreen : MonoBehaviour {

	// Use this for initialization
	public IEnumerator Start () {
        // Holds the splash for one second before loading the first track page.
        yield return new WaitForSeconds(1);//delay splash screen
        Application.LoadLevel("MenuSelectTrack");
        
	}
}
