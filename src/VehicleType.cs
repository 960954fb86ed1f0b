using UnityEngine;

/// <summary>
/// Vehicle type.
/// </summary>
[System.Serializable]
public enum VehicleType : int 
{
   /// <summary>
   /// Rear wheel spin rates are chosen by these values. Any other type gets no spin.
   /// </summary>
   Bicycle   = 0,
   Motorbike = 1
}
