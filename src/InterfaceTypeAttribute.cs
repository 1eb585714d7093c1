using System;
using UnityEngine;

/// <summary>
/// Marks a Component field or array as only meant to hold components implementing that interface.
/// </summary>
public class InterfaceTypeAttribute : PropertyAttribute
{
	public Type type;

	public InterfaceTypeAttribute(Type type)
	{
		this.type = type;
	}
}
