/*
 * Adds no behaviour to its object: its constructor and Main are empty.
 */
using UnityEngine;
[System.Serializable]
public class ShockRearScript : MonoBehaviour{
	public ShockRearScript(){}
	public virtual void Main(){}
}
