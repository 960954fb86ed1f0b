/*
 * Attaches a three-segment hair chain to a head object in the menu. Awake takes the first three
 * children as the segments and keeps their Rigidbodies and SpriteRenderers; SetPosition then
 * parents the chain under the head at an offset chosen by head index and hinges the first segment
 * to the head's Rigidbody.
 */
using System.Collections.Generic;
using UnityEngine;
public class HairDriverMenuScript : MonoBehaviour
{
	public Rigidbody rbHair1;
	public Rigidbody rbHair2;
	public Rigidbody rbHair3;
	public List<SpriteRenderer> listRends;
	public Vector3 ponytailPoint;
	public virtual void Awake()
	{
		// Needs at least three children, each carrying a Rigidbody and a SpriteRenderer, in this
		// order.
		rbHair1 = (Rigidbody)this.transform.GetChild(0).GetComponent(typeof(Rigidbody));
		rbHair2 = (Rigidbody)this.transform.GetChild(1).GetComponent(typeof(Rigidbody));
		rbHair3 = (Rigidbody)this.transform.GetChild(2).GetComponent(typeof(Rigidbody));
		listRends = new List<SpriteRenderer>();
		listRends.Add((SpriteRenderer)this.transform.GetChild(0).GetComponent(typeof(SpriteRenderer)));
		listRends.Add((SpriteRenderer)this.transform.GetChild(1).GetComponent(typeof(SpriteRenderer)));
		listRends.Add((SpriteRenderer)this.transform.GetChild(2).GetComponent(typeof(SpriteRenderer)));
	}
	public virtual void Start()
	{
	}
	public virtual void SetPosition(GameObject goHead, int _chosenHeadInd)
	{
		ponytailPoint = GetHelmetPosition(_chosenHeadInd);
		this.transform.SetParent(goHead.transform);
		this.transform.localPosition = ponytailPoint;
		this.transform.localRotation = Quaternion.identity;
		Rigidbody rb = (Rigidbody)goHead.GetComponent(typeof(Rigidbody));
		HingeJoint hj = (HingeJoint)rbHair1.gameObject.GetComponent(typeof(HingeJoint));
		hj.connectedBody = rb;
	}
	public virtual Vector3 GetHelmetPosition(int _chosenHeadInd)
	{
		// Indices 0 to 4 have their own offsets; any other index falls back to (-0.5, -0.2), with
		// z always 0.
		if (_chosenHeadInd == 0)
			return new Vector3(-0.19f, -0.28f);
		else if (_chosenHeadInd == 1)
			return new Vector3(-0.19f, -0.29f);
		else if (_chosenHeadInd == 2)
			return new Vector3(-0.16f, -0.35f);
		else if (_chosenHeadInd == 3)
			return new Vector3(-0.16f, -0.3f);
		else if (_chosenHeadInd == 4)
			return new Vector3(-0.215f, -0.3f);
		else
			return new Vector3(-0.5f, -0.2f);
	}
	public virtual List<SpriteRenderer> GetRends()
	{
		return listRends;
	}
}
