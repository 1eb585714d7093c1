/*
 * Keeps an interface-typed item in step with the base's ObjectField. The getter casts the field
 * and caches the result on first use, the setter writes both, and Object refills the field from
 * the cache.
 */
using System;
using UnityEngine;

namespace IUnified
{
	[Serializable]
	public abstract partial class IUnifiedContainer<TResult> : IUnifiedContainerBase.IUnifiedContainerBase where TResult : class
	{
		private TResult _result;
		
		public TResult item
		{
			get
			{
				if (_result == null)
				{
					return _result = ObjectField as TResult;
				}
				
				return _result;
			}
			set
			{
				_result = value;
				ObjectField = _result as UnityEngine.Object;
			}
		}
	
		public UnityEngine.Object Object => ObjectField != null ? ObjectField : ObjectField = _result as UnityEngine.Object;
	}
}
