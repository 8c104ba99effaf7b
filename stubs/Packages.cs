// Stand-ins for packages no registry serves; analytics and ads print what was asked and send nothing.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100, maximumHitPoints = 100, hungerPoints, thirstPoints;
}

public class AI : MonoBehaviour {
	public bool huntPlayer;
}

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void LogScreen (string title) => Console.WriteLine ("Analytics: screen " + title);
}

public class UnityAds : MonoBehaviour {
	public void ShowUnityVideo () => Console.WriteLine ("Ads: video asked for");
}

public static class AlternateAdCall {
	public static void CallInterstitialAd (string placement) => Console.WriteLine ("Ads: interstitial asked for at " + placement);
}

namespace UnityStandardAssets.Utility {
	public class FollowTarget2 : MonoBehaviour {}
}
