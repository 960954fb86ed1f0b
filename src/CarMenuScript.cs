using System;

/// <summary>
/// Represents the car menu script, managing car menu-related behaviors and settings.
/// </summary>
[Serializable]
public class CarMenuScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The type of the vehicle.
    /// </summary>
    public VehicleType vehicleType;

    /// <inheritdoc/>
    public virtual void Start()
    {
    }

    /// <inheritdoc/>
    public virtual void Update()
    {
    }

    /// <inheritdoc/>
    public virtual void Main()
    {
    }
}
