/*
 * Scene UI handler whose only action, BtnBack, loads the "MenuSelectTrack" scene.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UIManagerPlayEngineSound : MonoBehaviour
{
	public UIManagerPlayEngineSound(){}
	
	public virtual void Start()
	{
	}
	
	public virtual void BtnBack()
	{
		Application.LoadLevel("MenuSelectTrack");

	}
	
	public virtual void Main()
	{}
}
