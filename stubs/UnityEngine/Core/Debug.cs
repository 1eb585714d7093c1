// Stand-in for UnityEngine's Debug and Gizmos (Unity is not available here): logs go to the console (errors
// are also kept in StandIn.Engine.Errors); drawing is a no-op.
using System;
using StandIn;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogError(object message)
		{
			Engine.errors.Add(message?.ToString());
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Engine.errors.Add(exception.ToString());
			Console.Error.WriteLine("Exception: " + exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
