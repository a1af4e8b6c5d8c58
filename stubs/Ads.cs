// Stand-in for the ad networks (interstitials, rewarded videos and the offer wall): no ad is shown;
// each call prints what it would show, and a rewarded video reports that it was watched.
using System;

public static class Ads
{
	public static void ShowInterstitial (string placement) { Console.WriteLine ("Ad: interstitial " + placement); }

	public static void ShowRewardedVideo (string placement, Action<bool> onClosed)
	{
		Console.WriteLine ("Ad: rewarded video " + placement);
		onClosed (true);
	}

	public static void ShowOfferwall () { Console.WriteLine ("Ad: offer wall"); }
}
