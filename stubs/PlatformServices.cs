// A plain stand-in for the phone's game service (achievements and leaderboard), its ad network
// and its toast: not a real service. It records what it is sent in public lists and logs each
// call through Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public static class GameServices
{
	public static List<int> UnlockedAchievements = new List<int>();
	public static List<int> PostedScores = new List<int>();
	public static List<string> AdsShown = new List<string>();
	public static List<string> Toasts = new List<string>();

	public static void UnlockAchievement(int index)
	{
		UnlockedAchievements.Add(index);
		Debug.Log("GameServices: achievement " + index + " unlocked");
	}

	public static void PostScore(int score)
	{
		PostedScores.Add(score);
		Debug.Log("GameServices: score " + score + " posted");
	}

	public static void ShowInterstitialAd(string placement)
	{
		AdsShown.Add(placement);
		Debug.Log("GameServices: interstitial ad shown (" + placement + ")");
	}

	public static void ShowToast(string msg)
	{
		Toasts.Add(msg);
		Debug.Log("GameServices: toast \"" + msg + "\"");
	}
}
