// Stands in for the ad networks' SDKs (video and interstitial providers named by the server's lists):
// no video and no interstitial to show, unless a test's own call offers one.
using System.Collections.Generic;

public static class AdNetworks
{
	// Test-only: interstitials shown.
	public static int InterstitialsShown;

	static Dictionary<string, bool> videos = new Dictionary<string, bool>();
	static HashSet<string> interstitials = new HashSet<string>();

	public static bool HasVideo(string provider)
	{
		return videos.ContainsKey(provider);
	}

	// Plays the offered video (the offer is used up); finished(true) only when it was watched to the end.
	public static void ShowVideo(string provider, System.Action<bool> finished)
	{
		bool watched;
		if (videos.TryGetValue(provider, out watched))
		{
			videos.Remove(provider);
		}
		if (finished != null)
		{
			finished(watched);
		}
	}

	public static bool HasInterstitial(string provider)
	{
		return interstitials.Contains(provider);
	}

	public static void ShowInterstitial(string provider)
	{
		if (interstitials.Remove(provider))
		{
			InterstitialsShown++;
		}
	}

	// Test-only: the provider has one video to show.
	public static void OfferVideo(string provider, bool watchedToEnd = true)
	{
		videos[provider] = watchedToEnd;
	}

	// Test-only: the provider has one interstitial to show.
	public static void OfferInterstitial(string provider)
	{
		interstitials.Add(provider);
	}
}
