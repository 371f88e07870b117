// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): its demo script's calls that the
// game makes. It prints what it was asked and shows no ad.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void RequestInterstitial() => Console.WriteLine("ads: interstitial requested");
	public void RequestBanner(AdPosition position) => Console.WriteLine("ads: banner requested at " + position);
	public void ShowInterstitial() => Console.WriteLine("ads: show interstitial (no ad here)");
}
