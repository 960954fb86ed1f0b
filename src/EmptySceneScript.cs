/*
 * As soon as Start runs, loads the scene named MenuSelectTrack.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class EmptySceneScript : MonoBehaviour {
	public virtual void Start (){ Application.LoadLevel("MenuSelectTrack"); }
	public virtual void Main (){}
}
