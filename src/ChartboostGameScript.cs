using ChartboostSDK;
using UnityEngine;

/// <summary>
/// Interstitials (shown only while ads are on) and rewarded videos.
/// </summary>
public class ChartboostGameScript : MonoBehaviour
{
	/// <summary>
	/// 1 while a video shows, 2 once it was watched to the end, 3 when it closed without reward.
	/// </summary>
	public int shownRVideo = 0;

	void Start()
	{
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
	}

	public void cacheAdd()
	{
		Chartboost.cacheInterstitial(CBLocation.Default);
	}

	public void showAdd()
	{
		// "adsIsOn" is what the No Ads purchase sets to 0.
		if(CryptoPlayerPrefs.GetInt("adsIsOn", 1) == 1)
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
	}

	public void cacheRVideo()
	{
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}

	public bool hasRewardedVideo()
	{
		return Chartboost.hasRewardedVideo(CBLocation.Default);
	}

	public void showRVideo()
	{
		shownRVideo = 1;
		Chartboost.showRewardedVideo(CBLocation.Default);
	}

	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		shownRVideo = 2;
	}

	void didDismissRewardedVideo(CBLocation location)
	{
		if(shownRVideo != 2)shownRVideo = 3;
	}

	void didFailToLoadRewardedVideo(CBLocation location)
	{
		if(shownRVideo == 1)shownRVideo = 3;
	}
}
