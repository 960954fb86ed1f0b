/*
 * Turns its object about its own vertical axis at 60 degrees per second, independent of frame
 * rate.
 */
using UnityEngine;
[System.Serializable]
public class RotatingScript : MonoBehaviour{
	public RotatingScript(){}
	public virtual void Update (){
		transform.Rotate(-Vector3.up * 60 * Time.deltaTime);
	}
	public virtual void Main(){}
}
