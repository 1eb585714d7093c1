// Stand-in for Steamworks.NET's callback registration (the Steam client is not available here): a
// created callback receives what the stand-in dispatches (see SteamManager.StandInSetOverlay).
using System.Collections.Generic;

namespace Steamworks
{
	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> created = new List<Callback<T>>();

		static Callback()
		{
			StandIn.Engine.Resetting += () => created.Clear();
		}

		readonly DispatchDelegate func;

		Callback(DispatchDelegate func)
		{
			this.func = func;
		}

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> callback = new Callback<T>(func);
			created.Add(callback);
			return callback;
		}

		internal static void Dispatch(T param)
		{
			foreach (Callback<T> callback in created.ToArray())
			{
				callback.func(param);
			}
		}
	}
}
