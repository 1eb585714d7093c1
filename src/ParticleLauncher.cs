using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Emits a burst from each of its particle systems whenever OnExplode is raised.
/// </summary>
public class ParticleLauncher : MonoBehaviour
{
	public ParticleLauncherItem[] items;
	public UnityAction OnExplode;

	void OnEnable()
	{
		OnExplode += EmitAll;
	}

	void OnDisable()
	{
		OnExplode -= EmitAll;
	}

	void EmitAll()
	{
		foreach (ParticleLauncherItem item in items)
		{
			item.EmitItem();
		}
	}
}
