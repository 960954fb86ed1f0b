using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Represents the camera script, managing camera settings and behaviors for different tracks.
/// </summary>
[Serializable]
public class CameraScript : FirstScript
{
    /// <summary>
    /// Manager for lap time.
    /// </summary>
    public LapTimeManagerScript lapTimeManager;

    /// <summary>
    /// The target transform the camera should follow.
    /// </summary>
    public Transform target;

    /// <summary>
    /// Wanted X distance from the target.
    /// </summary>
    public float wantedXDistance;

    /// <summary>
    /// Wanted Y distance from the target.
    /// </summary>
    public float wantedYDistance;

    /// <summary>
    /// Wanted Z distance from the target.
    /// </summary>
    public float wantedZDistance;

    /// <summary>
    /// Wanted rotation of the camera.
    /// </summary>
    public Quaternion wantedRotation;

    private List<float[]> camSettings;

    /// <inheritdoc/>
    public override void Awake()
    {
        base.Awake();
        // Throws if no LapTimeManager object with that component is in the scene.
        lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
    }

    /// <inheritdoc/>
    public virtual void Start()
    {
        // Six values per track: X, Y and Z offsets from the target, then the Euler angles X, Y and
        // Z of a fixed camera rotation.
        camera.nearClipPlane = 5f;
        float num1 = 3f;
        float num2 = 1.75f;
        float officeY = -14f;
        float num3 = 3f;
        float[] numArray1 = new float[6]
           {
                num1,
                num2,
                officeY,
                num3,
                0.0f,
                0.0f
           };
        float[] numArray2 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray3 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray4 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray5 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray6 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        // The seventh track sits further out on X (4.5 in place of 3); all others share the same
        // offsets.
        float[] numArray7 = new float[6]
        {
            4.5f,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray8 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray9 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray10 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        float[] numArray11 = new float[6]
        {
            num1,
            num2,
            officeY,
            num3,
            0.0f,
            0.0f
        };
        // chosenTrackInd indexes this list, so any track index must stay below its eleven entries,
        // and adding a track needs a new row here.
        camSettings = new List<float[]>();
        camSettings.Add(numArray1);
        camSettings.Add(numArray2);
        camSettings.Add(numArray3);
        camSettings.Add(numArray4);
        camSettings.Add(numArray5);
        camSettings.Add(numArray6);
        camSettings.Add(numArray7);
        camSettings.Add(numArray8);
        camSettings.Add(numArray9);
        camSettings.Add(numArray10);
        camSettings.Add(numArray11);
        wantedXDistance = camSettings[chosenTrackInd][0];
        wantedYDistance = camSettings[chosenTrackInd][1];
        wantedZDistance = camSettings[chosenTrackInd][2];
        wantedRotation = Quaternion.Euler(camSettings[chosenTrackInd][3], camSettings[chosenTrackInd][4], camSettings[chosenTrackInd][5]);
    }

    /// <inheritdoc/>
    public virtual void LateUpdate()
    {
        // Does nothing until a target is assigned, or after the target has been destroyed.
        if (!((UnityEngine.Object)target))
            return;
        // The rotation is fixed rather than turning to look at the target, so the view angle stays
        // the same while the camera only moves with the vehicle.
        transform.rotation = wantedRotation;
        // Runs in LateUpdate so the target has already moved this frame; each axis is the target's
        // position plus its offset, e.g. target at z 20 gives camera z 6.
        float num1 = target.position.x + wantedXDistance;
        Vector3 position1 = transform.position;
        float num2 = num1;
        position1.x = num2;
        Vector3 vector3_1 = position1;
        transform.position = vector3_1;
        float num3 = target.position.y + wantedYDistance;
        Vector3 position2 = transform.position;
        float num4 = num3;
        position2.y = num4;
        Vector3 vector3_2 = position2;
        transform.position = vector3_2;
        float num5 = target.position.z + wantedZDistance;
        Vector3 position3 = transform.position;
        float num6 = num5;
        position3.z = num6;
        Vector3 vector3_3 = position3;
        transform.position = vector3_3;
    }
}
