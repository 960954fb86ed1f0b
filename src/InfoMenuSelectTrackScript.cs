/*
 * Empty component that declares no fields, methods or behaviour of its own.
 */
using UnityEngine;
public class InfoMenuSelectTrackScript : MonoBehaviour
{
}
