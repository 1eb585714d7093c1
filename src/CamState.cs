/*
 * Serializable snapshot of a camera rig pose, camera pose, field of view and active flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct CamState
{
    public string name;
    public Vector3 rigPosition;
    public Quaternion rigRotation;
    public Vector3 camPosition;
    public Quaternion camRotation;
    public float fov;
    public int active;
}
