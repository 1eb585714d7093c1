using UnityEngine;

// The host: plays Unity's part for one match (see README).
public static class Program
{
	public static void Main()
	{
		Debug.Log("Host: engine stand-in ready");
		StandIn.Engine.Run(1f);
		Debug.Log("Host: time " + Time.time);
	}
}
