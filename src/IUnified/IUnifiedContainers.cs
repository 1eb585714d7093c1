/*
 * Shows a list of containers as a list of their interface items. Each member fetches the list
 * again through the delegate, so every call acts on whatever list the delegate returns at that
 * moment. Writes wrap each item in a new container. Reads turn null containers into null items,
 * and lookups compare items by reference.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.IUnified;

namespace IUnified
{
	public class IUnifiedContainers<TContainer, TInterface> : IList<TInterface> where TContainer : IUnifiedContainer<TInterface>, new() where TInterface : class
	{
		/// <summary>
		/// This is called on each access; the list itself is never stored.
		/// </summary>
		private readonly System.Func<IList<TContainer>> _getList;
	
		public IUnifiedContainers(System.Func<IList<TContainer>> getList)
		{
			_getList = getList;
		}
	
		public int Count => _getList().Count;
		public bool IsReadOnly => _getList().IsReadOnly;
	
		/// <summary>
		/// A null container yields null and is not skipped, so the enumeration lines up with Count
		/// and with indexes.
		/// </summary>
		public IEnumerator<TInterface> GetEnumerator() => _getList().Select(c => c != null ? c.item : default(TInterface)).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator()        => GetEnumerator();
	
		public void Add(TInterface item)
		{
			var list = _getList();
			var container = new TContainer();
			container.item = item;
			list.Add(container);
		}
	
		public void Clear()
		{
			_getList().Clear();
		}
	
		public bool Contains(TInterface item)
		{
			return IndexOf(_getList(), item) >= 0;
		}
	
		public void CopyTo(TInterface[] array, int arrayIndex)
		{
			var objects = _getList().Select(c => c != null ? c.item : default(TInterface)).ToList();
			// Copies Count items starting at arrayIndex, and throws as Array.Copy does if the
			// target is too short.
			System.Array.Copy(objects.ToArray(), 0, array, arrayIndex, objects.Count);
		}
	
		public bool Remove(TInterface item)
		{
			var list = _getList();
			var index = IndexOf(list, item);
			if (index < 0)
			{
				return false;
			}
	
			// Only the first match is removed.
			list.RemoveAt(index);
			return true;
		}
	
		public int IndexOf(TInterface item)
		{
			return IndexOf(_getList(), item);
		}
	
		public void Insert(int index, TInterface item)
		{
			var list = _getList();
			var container = new TContainer();
			container.item = item;
			list.Insert(index, container);
		}
	
		public void RemoveAt(int index)
		{
			_getList().RemoveAt(index);
		}
	
		public TInterface this[int index]
		{
			get
			{
				var container = _getList()[index];
				return container != null ? container.item : default(TInterface);
			}
			set 
			{
				var list = _getList();
				var container = new TContainer();
				container.item = value;
				// The old container is replaced and not edited, so any other holder of it keeps
				// its old item.
				list[index] = container; 
			}
		}
	
		private static int IndexOf(IList<TContainer> list, TInterface item)
		{
			// For a class constraint, == compares references. A null item matches the first null
			// container or the first container that holds null.
			return list.FirstIndexWhere(c => 
			{ 
				if (item != null) return c != null && c.item == item;
				return c == null || c.item == null;
			});
		}
	}
}
