using System;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class BitMaskAttribute : PropertyAttribute {
	public Type propType;
	public BitMaskAttribute(Type aType) {
		propType = aType;
	}
}
