// Plain stand-ins for the LeadBolt and AdMob ad plugins: showing an interstitial prints it.
using System;

/// <summary>
/// LeadBolt's interstitial, shown on the iPhone build.
/// </summary>
public static class LeadBoltWrapper {
	public static void LoadInterstitial() {
		Console.WriteLine("LeadBolt interstitial shows");
	}
}

/// <summary>
/// AdMob's interstitial, shown on the iPhone build.
/// </summary>
public static class AdMob {
	public static void showInterstitial() {
		Console.WriteLine("AdMob interstitial shows");
	}
}
