using UnityEngine;

/// <summary>
/// Character type.
/// </summary>
[System.Serializable]
public enum CharacterType : int 
{
   /// <summary>
   /// Stored as an int, so changing these values alters saved or serialized data.
   /// </summary>
   Female = 0,
   Male   = 1
}
