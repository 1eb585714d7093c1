/*
 * Hands out the sources in `collection` round-robin, wrapping to the first after the last.
 */
using UnityEngine;

public class AudioSourceCollection : MonoBehaviour
{
	public AudioSource[] collection;
	private int curr;

	public AudioSource GetNext()
	{
		// The counter advances before the read, so the first call returns element 1, not 0.
		curr++;
		if (curr >= collection.Length)
		{
			curr = 0;
		}

		return collection[curr];
	}
}
