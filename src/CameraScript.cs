/*
 * Places a camera at a fixed offset and fixed rotation from a target, with the offset and angle
 * picked per track. Awake runs the base setup and looks up the lap time manager by object name.
 * Start builds one six-value entry per track and reads the one at the inherited chosenTrackInd.
 * LateUpdate then positions the camera each frame with no smoothing, so it copies the target's
 * movement exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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

    /// <summary>
    /// One entry per track index 0..10: x, y and z offset from the target, then Euler angles in
    /// degrees about x, y and z.
    /// </summary>
    private List<float[]> camSettings;

    /// <inheritdoc/>
    public override void Awake()
    {
        base.Awake();
        // The scene must contain an object named LapTimeManager carrying this component; otherwise
        // Find returns null and the GetComponent call throws.
        lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
    }

    /// <inheritdoc/>
    public virtual void Start()
    {
        // Geometry closer than 5 units to the camera is clipped; the target sits 14 units away
        // along z, so it stays visible.
        camera.nearClipPlane = 5f;
        // Shared defaults: 3 units along x, 1.75 up, 14 back along z, pitched 3 degrees about x.
        float offsetX = 3f;
        float offsetY = 1.75f;
        float offsetZ = -14f;
        float angleX = 3f;
        float[] track0Settings = new float[6]
           {
                offsetX,
                offsetY,
                offsetZ,
                angleX,
                0.0f,
                0.0f
           };
        float[] track1Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track2Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track3Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track4Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track5Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        // Track 6 differs only in its x offset, 4.5 instead of 3.
        float[] track6Settings = new float[6]
        {
            4.5f,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track7Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track8Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track9Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        float[] track10Settings = new float[6]
        {
            offsetX,
            offsetY,
            offsetZ,
            angleX,
            0.0f,
            0.0f
        };
        camSettings = new List<float[]>();
        camSettings.Add(track0Settings);
        camSettings.Add(track1Settings);
        camSettings.Add(track2Settings);
        camSettings.Add(track3Settings);
        camSettings.Add(track4Settings);
        camSettings.Add(track5Settings);
        camSettings.Add(track6Settings);
        camSettings.Add(track7Settings);
        camSettings.Add(track8Settings);
        camSettings.Add(track9Settings);
        camSettings.Add(track10Settings);
        // chosenTrackInd must be 0..10; any other value throws ArgumentOutOfRangeException from
        // the list indexer.
        wantedXDistance = camSettings[chosenTrackInd][0];
        wantedYDistance = camSettings[chosenTrackInd][1];
        wantedZDistance = camSettings[chosenTrackInd][2];
        wantedRotation = Quaternion.Euler(camSettings[chosenTrackInd][3], camSettings[chosenTrackInd][4], camSettings[chosenTrackInd][5]);
    }

    /// <inheritdoc/>
    public virtual void LateUpdate()
    {
        // Unity's bool conversion treats both an unassigned and a destroyed target as false, so
        // the camera stays where it is.
        if (!target)
            return;
        // LateUpdate runs after every Update in the frame, so the target has already moved. Each
        // axis is the target position plus its offset: on track 0, a target at (10, 0, 5) puts the
        // camera at (13, 1.75, -9).
        transform.rotation = wantedRotation;
        Vector3 position1 = transform.position;
        position1.x = target.position.x + wantedXDistance;
        transform.position = position1;
        Vector3 position2 = transform.position;
        position2.y = target.position.y + wantedYDistance;
        transform.position = position2;
        Vector3 position3 = transform.position;
        position3.z = target.position.z + wantedZDistance;
        transform.position = position3;
    }
}
