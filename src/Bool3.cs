/*
 * Three serializable flags, one per axis, with a check that all three are set.
 */
using System;
using UnityEngine;

[Serializable]
public struct Bool3 { 
    public bool x;
    public bool y;
    public bool z;

    public bool AllChecked
    {
        get { return x == true && y == true && z == true; }
    }
}
