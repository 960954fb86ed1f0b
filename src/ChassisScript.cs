/*
 * Component exposing a serialized list of chassis objects, with an empty Main.
 */
using UnityEngine ;
using System.Collections.Generic ;
using UnityEngine.UI ;

[System.Serializable]
public class ChassisScript : MonoBehaviour {
	public List<GameObject> listChassis ;

	public virtual void Main (){}
}
