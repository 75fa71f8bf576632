using UnityEngine;

public enum eBUTTON_CALL_STATE
{
	SubmitAchievement,
	SubmitScore,
}

public enum eADS_STATE
{
	LevelComplete,
	LevelFailed,
}

/// <summary>
/// The game's bridge to the phone's game service, ad network and toast. One copy is kept across
/// scenes; a copy that wakes while another is alive removes itself.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// SubmitAchievement unlocks achievement number val (0 to 24); SubmitScore posts val to the
	/// leaderboard.
	/// </summary>
	public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState, int val)
	{
		switch (mState)
		{
		case eBUTTON_CALL_STATE.SubmitAchievement:
			GameServices.UnlockAchievement(val);
			break;
		case eBUTTON_CALL_STATE.SubmitScore:
			GameServices.PostScore(val);
			break;
		}
	}

	/// <summary>
	/// A completed or failed level each shows an interstitial ad.
	/// </summary>
	public void OnAdsRelatedCalls(eADS_STATE mState)
	{
		GameServices.ShowInterstitialAd(mState.ToString());
	}

	public void ShowToastMsg(string msg)
	{
		GameServices.ShowToast(msg);
	}
}
