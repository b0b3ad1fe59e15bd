/*
 * Writes a message to the Unity log wrapped in a rich-text color tag.
 */
using UnityEngine;

namespace LHUnityLogger
{
	public static class LHDebug
	{
		public static void LogC(string message, string color)
		{
			Debug.Log("<color=" + color + ">" + message + "</color>");
		}
	}
}
