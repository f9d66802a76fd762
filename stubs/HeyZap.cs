// Stand-in for the HeyZap ad SDK, not HeyZap itself: it shows no ad, prints each ask and counts it.

public static class HZInterstitialAd {
	public static int asked;

	/** Asks for an interstitial ad */
	public static void show(string tag){
		asked++;
		System.Console.WriteLine("HeyZap: interstitial ad asked for");
	}
}

public static class HZVideoAd {
	public static int asked;

	/** Asks for a video ad */
	public static void show(string tag){
		asked++;
		System.Console.WriteLine("HeyZap: video ad asked for");
	}
}
