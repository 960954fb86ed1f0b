using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents the build base configuration script, managing chassis settings and configurations.
/// </summary>
[Serializable]
public class BuildBaseScript : MonoBehaviour
{
    /// <summary>
    /// A list of float arrays representing the settings for each chassis.
    /// </summary>
    public List<float[]> chassisSettings;

    /// <summary>
    /// The index of the currently selected chassis.
    /// </summary>
    public int currentChassisInd;

    /// <summary>
    /// Initializes a new instance of the <see cref="BuildBaseScript"/> class.
    /// </summary>
    public BuildBaseScript() => chassisSettings = new List<float[]>();

    /// <inheritdoc/>
    public virtual void Start()
    {
        // Six values per chassis; what each slot controls is not used in this file.
        float[] firstChassisSettings = new float[6]
    {
      0.75f,
      2.44f,
      -0.43f,
      0.75f,
      -1.92f,
      -0.43f
    };
        chassisSettings.Add(firstChassisSettings);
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
