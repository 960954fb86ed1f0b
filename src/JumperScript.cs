/*
 * Launches this object upward once, on the first frame the chosen car's x passes its own x, by
 * adding a velocity change of 25 straight up.
 */
using UnityEngine;

public class JumperScript : MonoBehaviour
{
	public LapTimeManagerScript LapTimeManager;
	public bool ExecuteThisOnlyOnce1;

	public virtual void Awake()
	{
		// Needs a scene object named LapTimeManager, whose chosen car Update reads.
		LapTimeManager = (LapTimeManagerScript) GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
	}

	public virtual void Start()
	{	
	}
	
	public virtual void FixedUpdate()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (!ExecuteThisOnlyOnce1)
			if (LapTimeManager.chosenCarObject.rigidbody.position.x > transform.position.x) 
			{	
				ExecuteThisOnlyOnce1 = true;
				rigidbody.AddForce(Vector3.up * 25, ForceMode.VelocityChange);
			}

	}

}
