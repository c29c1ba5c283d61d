// Stand-in for the ad service: it shows no ad and prints which one was asked for.
using System;

public class AdsCallerManager
{
	public static AdsCallerManager Instance = new AdsCallerManager();
	public void IntestritialAdCall() => Console.WriteLine("Ad asked for: interstitial");
	public void ShowRewardBasedVideo() => Console.WriteLine("Ad asked for: rewarded video");
}
