using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
	/// <summary>
	/// Shuffles the list in place.
	/// </summary>
	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}
}

public static class DelayToInvoke
{
	/// <summary>
	/// Waits that long on scaled time, then calls the action.
	/// </summary>
	public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		action();
	}
}
