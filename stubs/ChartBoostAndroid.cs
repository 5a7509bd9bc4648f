// Stand-in for the ChartBoost ad SDK (not the real thing): it says what was asked and shows no ad.
using System;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Console.WriteLine("ChartBoost: init " + appId);
	}

	public static void onStart()
	{
		Console.WriteLine("ChartBoost: onStart");
	}

	public static void cacheInterstitial(string location)
	{
		Console.WriteLine("ChartBoost: cacheInterstitial");
	}

	public static void showInterstitial(string location)
	{
		Console.WriteLine("ChartBoost: showInterstitial (no ad is shown)");
	}
}
