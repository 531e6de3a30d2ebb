// Stand-in for the ad network's interstitial that AdsManager shows: it loads at once, prints when
// it shows, and closes on the next frame.
using System;
using UnityEngine;

namespace Ads
{
	public class Interstitial
	{
		public bool IsLoaded { get; private set; }
		public event Action Closed;

		public void Load() { IsLoaded = true; Console.WriteLine("ads: interstitial loaded"); }

		public void Show()
		{
			IsLoaded = false;
			Console.WriteLine("ads: interstitial shown");
			EngineHost.later(() => Closed?.Invoke());
		}
	}
}
