// Stand-in for the analytics plug-in's component (GoogleAnalyticsV3): it keeps the session and
// screen hits and prints them when they are dispatched.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	/// <summary>Every hit dispatched, in order.</summary>
	public List<string> sent = new List<string>();
	List<string> pending = new List<string>();

	public void StartSession() { pending.Add("session start"); }
	public void LogScreen(string title) { pending.Add("screen " + title); }

	public void DispatchHits()
	{
		foreach (string hit in pending) Console.WriteLine("analytics: " + hit);
		sent.AddRange(pending);
		pending.Clear();
	}
}
