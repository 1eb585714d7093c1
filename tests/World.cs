using System;
using UnityEngine;

// Base of every test: a fresh stand-in world, nothing saved.
public abstract class World : IDisposable
{
	protected World()
	{
		StandIn.Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	public virtual void Dispose()
	{
		StandIn.Engine.Reset();
	}
}
