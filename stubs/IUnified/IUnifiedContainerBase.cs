// Stand-in for the IUnified plug-in's container base (the plug-in is not available here): holds the
// serialized object reference that the game's IUnifiedContainer<T> casts to its interface.
using System;
using UnityEngine;

namespace IUnifiedContainerBase
{
	[Serializable]
	public abstract class IUnifiedContainerBase
	{
		[SerializeField]
		protected UnityEngine.Object ObjectField;
	}
}
