using UnityEngine;
using System;
using System.Collections;

public class Invoker : MonoBehaviour
{
	static private Invoker invokerInstance;

	//the singleton Invoker is instantiate on first use
	static public Invoker instance {
		get {
			if(invokerInstance == null)
				invokerInstance = FindObjectOfType<Invoker> ();
			return invokerInstance;
		}
	}

	private Invoker() {}

	/// <summary>
	/// Runs the action after delay seconds of unscaled time, so it also runs while game over holds
	/// timeScale at 0.
	/// </summary>
	public static void InvokeDelayed(Action action, float delay)
	{
		instance.StartCoroutine(invokeDelayedCoroutine(action, delay));
	}

	static IEnumerator invokeDelayedCoroutine(Action action, float delay)
	{
		float timeElapsed = 0f;
		while(timeElapsed < delay) {
			yield return null;
			timeElapsed += Time.unscaledDeltaTime;
		}
		action();
	}
}
