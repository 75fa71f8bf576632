using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletedAnimationHandler : MonoBehaviour
{
	public GameObject obj_BgParent;
	public GameObject obj_Bg;
	public Image obj_Mission;
	public GameObject obj_Completed;
	public GameObject particle_MissionEffect;
	public CanvasGroup obj_Mission1;
	public CanvasGroup obj_Mission2;
	public CanvasGroup obj_Mission3;
	public CanvasGroup obj_Base;
	public GameObject obj_BaseToMove;
	public CanvasGroup obj_Time;
	public CanvasGroup obj_HeadShots;
	public CanvasGroup obj_Accuracy;
	public CanvasGroup obj_Rewards;
	public Text txt_TimeVal;
	public Text txt_HeadShotsVal;
	public Text txt_AccuracyVal;
	public Text txt_RewardsVal;
	public GameObject btn_Next;
	public GameObject btn_Home;
	public GameObject btn_Retry;
	public GameObject btn_DoubleReward;
	/// <summary>
	/// Resting local Y of the Retry button, read in Awake; all three buttons end up at this value
	/// minus 104.
	/// </summary>
	private float posY;
	public GameObject[] _Stars;
	public GameObject[] _BottomBarSliderAnimation;
	public GameObject obj_BottomBar;
	private float _fDownBarAnimationTime = 0.2f;
	/// <summary>
	/// The initializer is overwritten in Awake by the first slider element's Y, so every slider
	/// element bobs around that one height.
	/// </summary>
	private float _yPosBottomBar = -24f;
	private float _bottomBarPosY;
	/// <summary>
	/// Which page of the sliding base is showing: 0 is at x 0 and 1 is at x -532;
	/// MoveBaseToNextPage toggles it.
	/// </summary>
	private int pageNo;
	/// <summary>
	/// Stars earned this level (0 to 3), set by SetMissionText and used to time the star animation;
	/// it stays 0 if no StarRewardsManager exists.
	/// </summary>
	private int starCount;

	/// <summary>
	/// Captures the layout positions before any tween moves them, so later targets are computed
	/// from the original spots.
	/// </summary>
	private void Awake()
	{
		posY = btn_Retry.transform.localPosition.y;
		_yPosBottomBar = _BottomBarSliderAnimation[0].transform.localPosition.y;
		_bottomBarPosY = obj_BottomBar.transform.localPosition.y;
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.FadeVolumeOfBG(true);
		}
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.StopLoopEffects();
		}
	}

	/// <summary>
	/// At levels 15 and 35 the next level opens only once the saved total of stars reaches the
	/// theme threshold, whatever level was played; otherwise replaying the newest unlocked level
	/// advances the unlock by one, clamped to i_TotalLevels. Example: with 15 unlocked and too few
	/// stars, nothing changes.
	/// </summary>
	private void UnlockLevels()
	{
		if (StaticVariables.iUnlockedLevel == 15)
		{
			if (PlayerPrefs.GetInt(StaticVariables.str_TotalStarsData) >= StaticVariables.i_StarsToUnlockTheme2)
			{
				StaticVariables.iUnlockedLevel++;
			}
		}
		else if (StaticVariables.iUnlockedLevel == 35)
		{
			if (PlayerPrefs.GetInt(StaticVariables.str_TotalStarsData) >= StaticVariables.i_StarsToUnlockTheme3)
			{
				StaticVariables.iUnlockedLevel++;
			}
		}
		else if (StaticVariables.iSelectedLevel == StaticVariables.iUnlockedLevel)
		{
			StaticVariables.iUnlockedLevel++;
			if (StaticVariables.iUnlockedLevel > StaticVariables.i_TotalLevels)
			{
				StaticVariables.iUnlockedLevel = StaticVariables.i_TotalLevels;
			}
		}
		if (AchievmentsHandler.Instance)
		{
			AchievmentsHandler.Instance.CheckForAchievements();
		}
	}

	/// <summary>
	/// Callers start this as a coroutine; delayTime only stretches the gap between the background
	/// fade and the mission banner.
	/// </summary>
	public IEnumerator OnEntryAnimation(float delayTime = 0f)
	{
		// Must run first: it sets starCount, which the wait after StartCoroutine(StarAnimation())
		// depends on.
		SetMissionText();
		// Hides the elements that are tweened in later, so they don't flash at full opacity before
		// their fade starts.
		obj_Mission.color = new Color(1f, 1f, 1f, 0f);
		obj_Mission.transform.localScale = Vector3.one * 5f;
		obj_Completed.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
		obj_Base.alpha = 0f;
		obj_Time.alpha = 0f;
		txt_TimeVal.text = "0";
		btn_DoubleReward.transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.1f);
		obj_BgParent.SetActive(true);
		iTween.ValueTo(obj_BgParent.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeBGParentValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(delayTime);
		iTween.ScaleTo(obj_Mission.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo(obj_Mission.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeMissionValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.15f);
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
		}
		particle_MissionEffect.SetActive(true);
		iTween.ShakePosition(obj_Bg, Vector3.one * 5f, 0.25f);
		yield return new WaitForSeconds(0.2f);
		iTween.ValueTo(obj_Completed, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeCompletedValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.35f);
		iTween.ValueTo(obj_Base.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.35f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeRewardBaseValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.25f);
		Camera.main.gameObject.SetActive(false);
		iTween.ScaleFrom(obj_Mission1.gameObject, iTween.Hash("scale", Vector3.one * 0.5f, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(obj_Mission1.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeMission1Value", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleFrom(obj_Mission2.gameObject, iTween.Hash("scale", Vector3.one * 0.5f, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(obj_Mission2.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeMission2Value", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleFrom(obj_Mission3.gameObject, iTween.Hash("scale", Vector3.one * 0.5f, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(obj_Mission3.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeMission3Value", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(StarAnimation());
		// Gives the stars 0.7 s each, which is more than StarAnimation needs (0.05 s plus 0.3 s
		// per star). With 3 stars this waits 2.1 s while the stars finish at 0.95 s.
		yield return new WaitForSeconds(starCount * 0.7f);
		MoveBaseToNextPage();
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleFrom(obj_Time.gameObject, iTween.Hash("scale", Vector3.one * 0.3f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(obj_Time.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeTimeValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.25f);
		iTween.ValueTo(txt_TimeVal.gameObject, iTween.Hash("from", 0, "to", GameTimerHandler.Instance.iLevelTime, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "TextTimeValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.15f);
		// Picks the label and value for the second stat row from the level's gun state.
		// Random.Range on ints excludes the maximum, so Assault adds 250 to 699 coins and RPG adds
		// 500 to 1499 to _iRewardsInLevel. Any other state only displays the head-shot count and
		// adds nothing.
		int val = 0;
		if (LevelManager.Instance.mLevelState == eLEVEL_GUN_STATE.Assault)
		{
			obj_HeadShots.transform.GetChild(0).GetComponent<Text>().text = "Stealth Rewards :";
			val = UnityEngine.Random.Range(250, 700);
			StaticVariables._iRewardsInLevel += val;
		}
		else if (LevelManager.Instance.mLevelState == eLEVEL_GUN_STATE.RPG)
		{
			obj_HeadShots.transform.GetChild(0).GetComponent<Text>().text = "RPG Rewards :";
			val = UnityEngine.Random.Range(500, 1500);
			StaticVariables._iRewardsInLevel += val;
		}
		else
		{
			obj_HeadShots.transform.GetChild(0).GetComponent<Text>().text = "Head Shots :";
			val = StaticVariables._iHeadShotsCount;
		}
		iTween.ScaleFrom(obj_HeadShots.gameObject, iTween.Hash("scale", Vector3.one * 0.3f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(obj_HeadShots.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeHeadShotsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.25f);
		iTween.ValueTo(txt_HeadShotsVal.gameObject, iTween.Hash("from", 0, "to", val, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "TextHeadShotsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.15f);
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Selection);
		}
		// The accuracy row is animated only for states that show head shots; for Assault and RPG
		// its group keeps whatever alpha it already had.
		if (LevelManager.Instance.mLevelState != eLEVEL_GUN_STATE.Assault && LevelManager.Instance.mLevelState != eLEVEL_GUN_STATE.RPG)
		{
			iTween.ScaleFrom(obj_Accuracy.gameObject, iTween.Hash("scale", Vector3.one * 0.3f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce));
			iTween.ValueTo(obj_Accuracy.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeAccuracyValue", "onupdatetarget", gameObject));
			yield return new WaitForSeconds(0.25f);
			iTween.ValueTo(txt_AccuracyVal.gameObject, iTween.Hash("from", 0, "to", StaticVariables._iAccuracyInLevel, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "TextAccuracyValue", "onupdatetarget", gameObject));
			yield return new WaitForSeconds(0.15f);
		}
		// Runs after the Assault/RPG bonus has been added, so the coins credited here include it;
		// the rewards counter below shows the same total.
		StaticVariables.iTotalCoins += StaticVariables._iRewardsInLevel;
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete);
		iTween.ScaleFrom(obj_Rewards.gameObject, iTween.Hash("scale", Vector3.one * 0.3f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(obj_Rewards.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.35f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeRewardsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.25f);
		iTween.ValueTo(txt_RewardsVal.gameObject, iTween.Hash("from", 0, "to", StaticVariables._iRewardsInLevel, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "TextRewardsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.15f);
		// Raises the bottom bar 100 units above its Awake position, then starts the looping slider
		// bob.
		iTween.MoveTo(obj_BottomBar, iTween.Hash("y", _bottomBarPosY + 100f, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(BottomBarAnimation());
		iTween.MoveTo(btn_Home, iTween.Hash("y", posY - 104f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
		iTween.ValueTo(btn_Home.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeHomeBtnValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.075f);
		iTween.MoveTo(btn_Next, iTween.Hash("y", posY - 104f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
		iTween.ValueTo(btn_Next.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeNextButtonValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds(0.075f);
		iTween.MoveTo(btn_Retry, iTween.Hash("y", posY - 104f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
		iTween.ValueTo(btn_Retry.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "FadeRetryButtonValue", "onupdatetarget", gameObject));
		// Set only after all three buttons have begun moving in.
		StaticVariables.mPopUpState = ePOPUP_STATE.LevelComplete;
		yield return new WaitForSeconds(0.075f);
		iTween.ScaleTo(btn_DoubleReward.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "easetype", iTween.EaseType.easeOutBounce));
	}

	/// <summary>
	/// Any running iTween on the base is destroyed first, so the new move does not fight an
	/// unfinished one. Each call flips the page, so calling it twice slides the base back to x 0.
	/// </summary>
	public void MoveBaseToNextPage()
	{
		if (obj_BaseToMove.GetComponent<iTween>())
		{
			Destroy(obj_BaseToMove.GetComponent<iTween>());
		}
		float posX = 0f;
		if (pageNo == 0)
		{
			pageNo = 1;
			posX = -532f;
		}
		else
		{
			pageNo = 0;
			posX = 0f;
		}
		iTween.MoveTo(obj_BaseToMove.gameObject, iTween.Hash("x", posX, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
	}

	private void FadeBGParentValue(float val)
	{
		obj_BgParent.GetComponent<CanvasGroup>().alpha = val;
	}

	private void FadeMissionValue(float val)
	{
		obj_Mission.color = new Color(1f, 1f, 1f, val);
	}

	private void FadeCompletedValue(float val)
	{
		obj_Completed.GetComponent<Text>().color = new Color(1f, 1f, 1f, val);
	}

	private void FadeRewardBaseValue(float val)
	{
		obj_Base.alpha = val;
	}

	private void FadeMission1Value(float val)
	{
		obj_Mission1.alpha = val;
	}

	private void FadeMission2Value(float val)
	{
		obj_Mission2.alpha = val;
	}

	private void FadeMission3Value(float val)
	{
		obj_Mission3.alpha = val;
	}

	private void FadeTimeValue(float val)
	{
		obj_Time.alpha = val;
	}

	/// <summary>
	/// Turns a number of seconds into m:ss. For example 135 gives 135 % 60 = 15 and floor(135 / 60)
	/// = 2, shown as "2:15".
	/// </summary>
	private void TextTimeValue(int val)
	{
		int secs = Mathf.FloorToInt(val % 60f);
		int mins = Mathf.FloorToInt(val / 60f);
		txt_TimeVal.text = string.Empty + mins + ":" + secs.ToString("00");
	}

	private void FadeHeadShotsValue(float val)
	{
		obj_HeadShots.alpha = val;
	}

	private void TextHeadShotsValue(int val)
	{
		txt_HeadShotsVal.text = string.Empty + val;
	}

	private void FadeAccuracyValue(float val)
	{
		obj_Accuracy.alpha = val;
	}

	private void TextAccuracyValue(int val)
	{
		txt_AccuracyVal.text = string.Empty + val + "%";
	}

	private void FadeRewardsValue(float val)
	{
		obj_Rewards.alpha = val;
	}

	private void TextRewardsValue(int val)
	{
		txt_RewardsVal.text = string.Empty + val;
	}

	private void FadeHomeBtnValue(float val)
	{
		btn_Home.GetComponent<CanvasGroup>().alpha = val;
	}

	private void FadeNextButtonValue(float val)
	{
		btn_Next.GetComponent<CanvasGroup>().alpha = val;
	}

	private void FadeRetryButtonValue(float val)
	{
		btn_Retry.GetComponent<CanvasGroup>().alpha = val;
	}

	/// <summary>
	/// Dips each slider element 10 units below the shared height and back, one at a time (0.3 s
	/// each), pauses 1 s, then starts itself again. It loops for as long as Unity keeps running the
	/// coroutine on this object.
	/// </summary>
	private IEnumerator BottomBarAnimation()
	{
		yield return new WaitForSeconds(0.05f);
		for (int i = 0; i < _BottomBarSliderAnimation.Length; i++)
		{
			iTween.MoveTo(_BottomBarSliderAnimation[i], iTween.Hash("y", _yPosBottomBar - 10f, "time", _fDownBarAnimationTime, "easetype", iTween.EaseType.linear, "islocal", true));
			yield return new WaitForSeconds(_fDownBarAnimationTime);
			iTween.MoveTo(_BottomBarSliderAnimation[i], iTween.Hash("y", _yPosBottomBar, "time", _fDownBarAnimationTime, "easetype", iTween.EaseType.linear, "islocal", true));
			yield return new WaitForSeconds(_fDownBarAnimationTime * 0.5f);
		}
		yield return new WaitForSeconds(_fDownBarAnimationTime * 5f);
		StartCoroutine(BottomBarAnimation());
	}

	/// <summary>
	/// Reveals the first starCount entries of _Stars one after another. Each star starts at 8x
	/// scale, shrinks to 1x, and then has its first child switched on 0.2 s later. _Stars needs at
	/// least starCount entries.
	/// </summary>
	private IEnumerator StarAnimation()
	{
		int starShown = 0;
		yield return new WaitForSeconds(0.05f);
		while (starShown < starCount)
		{
			_Stars[starShown].SetActive(true);
			_Stars[starShown].transform.localScale = Vector3.one * 8f;
			iTween.ScaleTo(_Stars[starShown].gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.2f);
			_Stars[starShown].transform.GetChild(0).gameObject.SetActive(true);
			starShown++;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// For each of the three missions, the row shows the mission text on child 1. Under child 0,
	/// the first child is the completed mark and the second the not-completed mark; exactly one of
	/// them is switched on. Each completed mission adds one star.
	/// </summary>
	private void SetMissionText()
	{
		int stars = 0;
		if (StarRewardsManager.Instance == null)
		{
			return;
		}
		obj_Mission1.transform.GetChild(1).GetComponent<Text>().text = StarRewardsManager.Instance._MissionCompletedStatus[0].str_Mission;
		if (StarRewardsManager.Instance._MissionCompletedStatus[0].isCompleted)
		{
			stars++;
			obj_Mission1.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			obj_Mission1.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			obj_Mission1.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			obj_Mission1.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		obj_Mission2.transform.GetChild(1).GetComponent<Text>().text = StarRewardsManager.Instance._MissionCompletedStatus[1].str_Mission;
		if (StarRewardsManager.Instance._MissionCompletedStatus[1].isCompleted)
		{
			stars++;
			obj_Mission2.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			obj_Mission2.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			obj_Mission2.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			obj_Mission2.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		obj_Mission3.transform.GetChild(1).GetComponent<Text>().text = StarRewardsManager.Instance._MissionCompletedStatus[2].str_Mission;
		if (StarRewardsManager.Instance._MissionCompletedStatus[2].isCompleted)
		{
			stars++;
			obj_Mission3.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			obj_Mission3.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			obj_Mission3.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			obj_Mission3.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		starCount = stars;
		// The per-level star record only ever rises; PlayerPrefs.GetInt gives 0 when the key is
		// missing. The total-star update and the 3-star achievement counter run only when a new
		// best is saved, so replaying a level for the same 3 stars does not count again.
		if (PlayerPrefs.GetInt(StaticVariables.str_LevelStarsData + StaticVariables.iSelectedLevel) < starCount)
		{
			PlayerPrefs.SetInt(StaticVariables.str_LevelStarsData + StaticVariables.iSelectedLevel, starCount);
			UpdateTotalStarCount();
			if (starCount == 3)
			{
				int i = PlayerPrefs.GetInt("Ach_3Star") + 1;
				PlayerPrefs.SetInt("Ach_3Star", i);
				if (AchievmentsHandler.Instance)
				{
					AchievmentsHandler.Instance.CheckForAchievements();
				}
			}
		}
		// Runs after the stars are saved, so the theme-gate checks in UnlockLevels see the updated
		// total.
		UnlockLevels();
	}

	/// <summary>
	/// Rebuilds the total from every level's saved stars, starting at level 1. It then submits the
	/// total times 100 as a score, so 20 stars submits 2000.
	/// </summary>
	private void UpdateTotalStarCount()
	{
		int totalStars = 0;
		for (int i = 1; i <= StaticVariables.i_TotalLevels; i++)
		{
			totalStars += PlayerPrefs.GetInt(StaticVariables.str_LevelStarsData + i);
		}
		PlayerPrefs.SetInt(StaticVariables.str_TotalStarsData, totalStars);
		ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, totalStars * 100);
	}

	/// <summary>
	/// Adds _iRewardsInLevel to the coins a second time, which doubles the level's payout, and
	/// counts the text from the reward to twice it. For example, 400 counts up to 800.
	/// </summary>
	public void UpdateRewards()
	{
		StaticVariables.iTotalCoins += StaticVariables._iRewardsInLevel;
		iTween.ValueTo(txt_RewardsVal.gameObject, iTween.Hash("from", StaticVariables._iRewardsInLevel, "to", StaticVariables._iRewardsInLevel * 2, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "TextRewardsValue", "onupdatetarget", gameObject));
	}
}
