using UnityEngine;

/// <summary>
/// Biker type.
/// </summary>
[System.Serializable]
public enum BikerType : int 
{
   /// <summary>
   /// Stored as an int, so changing these values alters serialized data.
   /// </summary>
   Driver    = 0,
   Passenger = 1
}
