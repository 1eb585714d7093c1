/*
 * Checks object helpers and the IUnified containers. Three small types stand in for an interface
 * that a component and a plain class both implement. A single container holds either kind. The
 * list view maps a list of containers onto their items and creates containers on writes. The view
 * reads its list through a delegate, so it always sees the list's current contents.
 */
using System.Collections.Generic;
using IUnified;
using UnityEngine;
using Xunit;

namespace Library
{
	public interface IThing { }
	public class ThingComponent : MonoBehaviour, IThing { }
	public class PlainThing : IThing { }
	/// <summary>
	/// It declares nothing of its own, so the tests use only the item and Object members of
	/// IUnifiedContainer.
	/// </summary>
	public class ThingBox : IUnifiedContainer<IThing> { }

	// The helper library's object helpers and the IUnified containers, where no game job calls them.
	public class ObjectLibraryTests : World
	{
		[Fact]
		public void FullDebugNameIsThePathFromTheRoot()
		{
			var root = new GameObject("Root");
			var child = new GameObject("Child");
			var obj = new GameObject("Obj");
			child.transform.SetParent(root.transform);
			obj.transform.SetParent(child.transform);
			// Names are joined with '/' from the topmost parent down. An object without a parent
			// gives just its own name.
			Assert.Equal("Root/Child/Obj", obj.GetFullDebugName());
			Assert.Equal("Root", root.GetFullDebugName());
		}

		[Fact]
		public void GetIndexOfFindsTheSameObjectOrMinusOne()
		{
			GameObject a = new GameObject("a"), b = new GameObject("b"), other = new GameObject("b");
			var array = new[] { a, b };
			Assert.Equal(1, array.GetIndexOf(b));
			// The lookup compares identity, not name: other is also called "b" but is not found.
			Assert.Equal(-1, array.GetIndexOf(other));
		}

		[Theory]
		[InlineData(true, false)]
		[InlineData(false, true)]
		public void ContactFilterTakesTheLayersCollisionRow(bool useTriggers, bool useLayerMask)
		{
			Physics2D.IgnoreLayerCollision(12, 9);
			var ball = new GameObject("ball") { layer = 12 };
			ContactFilter2D filter = ball.GetContactFilter2D(useTriggers, useLayerMask);
			// The filter's mask is layer 12's row of the collision matrix. After the ignore call,
			// bit 9 (value 512) is cleared in it.
			Assert.Equal(Physics2D.GetLayerCollisionMask(12), (int)filter.layerMask);
			Assert.Equal(0, filter.layerMask & (1 << 9));
			// The two flags pass straight into the filter.
			Assert.Equal(useTriggers, filter.useTriggers);
			Assert.Equal(useLayerMask, filter.useLayerMask);
		}

		[Fact]
		public void GamepadCountSkipsEmptyNames()
		{
			Input.StandInJoysticks("Pad A", "", " ", "Pad B");
			// Of four joystick names, the empty one and the one holding only a space are not
			// counted.
			Assert.Equal(2, InputExt.GetGamepadCount());
		}

		[Fact]
		public void ContainerKeepsAnItemThatIsNotAUnityObject()
		{
			var component = new GameObject("thing").AddComponent<ThingComponent>();
			var plain = new PlainThing();
			var box = new ThingBox { item = component };
			// Object gives the held item only while it is a Unity object. For a plain class, item
			// keeps it and Object reads null.
			Assert.Same(component, box.Object);
			box.item = plain;
			Assert.Same(plain, box.item);
			Assert.Null(box.Object);
		}

		// The view keeps the backing list's count and positions; null containers read as null items.
		[Fact]
		public void ContainersKeepPositionsAndNullItems()
		{
			IThing a = new PlainThing(), b = new PlainThing();
			var list = new List<ThingBox> { new ThingBox { item = a }, null, new ThingBox { item = b } };
			// The lambda captures the variable, not the list, so the reassignment below is seen by
			// the view.
			var view = new IUnifiedContainers<ThingBox, IThing>(() => list);

			Assert.Equal(3, view.Count);
			Assert.Equal(new[] { a, null, b }, view);
			Assert.Null(view[1]);
			Assert.Equal(1, view.IndexOf(null));
			Assert.Equal(2, view.IndexOf(b));
			// Contains matches identity: an equal-looking new instance is not found.
			bool found = view.Contains(new PlainThing());
			Assert.False(found);
			var array = new IThing[5];
			// Copying starts at index 1, so the items fill slots 1 to 3 and slots 0 and 4 stay
			// null.
			view.CopyTo(array, 1);
			Assert.Equal(new[] { null, a, null, b, null }, array);

			list = new List<ThingBox> { new ThingBox() };
			// A container whose item was never set also reads as a null item.
			Assert.Equal(0, view.IndexOf(null));
		}

		[Fact]
		public void ContainersWriteNewContainersAtTheirPositions()
		{
			IThing a = new PlainThing(), b = new PlainThing(), c = new PlainThing();
			var list = new List<ThingBox>();
			var view = new IUnifiedContainers<ThingBox, IThing>(() => list);
			view.Add(a);
			view.Add(c);
			// Add appends a new container each time, and Insert(1, b) puts one between a and c.
			view.Insert(1, b);
			Assert.Equal(new[] { a, b, c }, view);

			ThingBox old = list[0];
			// Setting an index puts a new container in that list slot and leaves the old one
			// holding a.
			view[0] = c;
			Assert.Same(a, old.item);
			Assert.NotSame(old, list[0]);
			// The list is now c, b, c, and Remove drops only the first c. A, no longer in the
			// view, is not found.
			Assert.True(view.Remove(c));
			Assert.Equal(new[] { b, c }, view);
			Assert.False(view.Remove(a));
		}
	}
}
