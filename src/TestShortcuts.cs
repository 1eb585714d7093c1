/*
 * Has empty Start and Update callbacks, so attaching it does nothing.
 */
using UnityEngine;

public class TestShortcuts : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
