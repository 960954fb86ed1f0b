/*
 * Keeps the rear shock track sprite on the rear wheel centre and turns it every frame about the z
 * axis so its x axis points from the wheel centre toward the bar end point, working in the XY
 * plane only.
 */
using UnityEngine;

[System.Serializable]
public class ShockRearTrackScript : MonoBehaviour {
	public Transform rearTrackSprite;
	public Transform rearWheelCenterPoint;
	public Transform rearBarEndPoint;
	float kat1, kat2, hypo, angle;
	Quaternion rotation;
	int kat1Sign, kat2Sign;
	float diff1, diff2;

	/// <summary>
	/// Looks up all three transforms by scene object name, replacing any set in the Inspector; each
	/// named object must be active in the scene, or reading .transform throws.
	/// </summary>
	public virtual void  Start (){
		rearTrackSprite = GameObject.Find ("ShockRearTrack").transform;
		rearWheelCenterPoint = GameObject.Find ("SpriteWheelRearA").transform;
		rearBarEndPoint = GameObject.Find ("ShockRearBarEndPoint").transform;
	}
	public virtual void  Update (){
		rearTrackSprite.position = rearWheelCenterPoint.position;
		diff1 = rearBarEndPoint.position.x - rearWheelCenterPoint.position.x;
		diff2 = rearBarEndPoint.position.y - rearWheelCenterPoint.position.y;
		kat1Sign = (int)Mathf.Sign (diff1);
		kat2Sign = (int)Mathf.Sign (diff2);
		kat1 = Mathf.Abs (diff1);
		kat2 = Mathf.Abs (diff2);
		hypo = Mathf.Sqrt (kat1 * kat1 + kat2 * kat2);
		// Asin of |dy| over the hypotenuse gives the angle to the x axis within 0 to 90 degrees,
		// and the sign tests below pick the quadrant; for example dx -3, dy 4 gives hypotenuse 5,
		// asin 0.8 ≈ 53.13°, so the negative-x, non-negative-y branch sets 180 − 53.13 = 126.87°.
		angle = Mathf.Asin (kat2 / hypo);
		if (kat1Sign >= 0) {
			// 57.29578 converts the radian result of Asin to degrees; Mathf.Sign returns 1 for
			// zero, so a zero difference counts as positive.
			if (kat2Sign >= 0) rotation.eulerAngles = new Vector3 (0, 0, angle * 57.29578f); else if (kat2Sign < 0) rotation.eulerAngles = new Vector3 (0, 0, -angle * 57.29578f);
		} else if (kat1Sign < 0) if (kat2Sign >= 0) rotation.eulerAngles = new Vector3 (0, 0, 180 - angle * 57.29578f); else if (kat2Sign < 0) rotation.eulerAngles = new Vector3 (0, 0, 180 + angle * 57.29578f);
		rearTrackSprite.rotation = rotation;
	}
	public virtual void  Main (){}
}
