/*
 * Plays the level-failed results screen as one timed coroutine. It fades in the background,
 * mission banner, failed text, stat panels and buttons in turn, each driven by iTween tweens whose
 * per-frame values come back by name to the small callback methods below. The callbacks only set
 * alpha, colour or text, so all timing lives in the coroutine. Along the way it changes shared
 * static state: pop-up state is set to None at the start, the level rewards are adjusted and added
 * to total coins, and pop-up state becomes LevelFail only after the last button appears. Awake
 * must run before the coroutine, because it records the y that all three button slides use.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelFailedAnimationHandler : MonoBehaviour
{
	public GameObject obj_BgParent;
	public GameObject obj_Bg;
	public Image obj_Mission;
	public GameObject obj_Failed;
	public GameObject particle_MissionEffect;

	public CanvasGroup obj_Base;
	public CanvasGroup obj_Time;
	public CanvasGroup obj_HeadShots;
	public CanvasGroup obj_Accuracy;
	public CanvasGroup obj_Rewards;

	public Text txt_TimeVal;
	public Text txt_HeadShotsVal;
	public Text txt_AccuracyVal;
	public Text txt_RewardsVal;

	public GameObject btn_Retry;
	public GameObject btn_Home;
	public GameObject btn_MoreGames;

	float posY;

	public Text txt_FailedReason;

	void Awake ()
	{
		// Recorded once so all three buttons slide to the same target, 104 units below the retry
		// button's starting local y; for example, posY 20 sends each button to -84.
		posY = btn_Retry.transform.localPosition.y;
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.StopLoopEffects ();
		}
	}

	/// <summary>
	/// Must be started with StartCoroutine, since it is a chain of WaitForSeconds steps. delayTime
	/// only adds a pause after the background fade starts; with the default 0 the mission banner
	/// follows immediately.
	/// </summary>
	public IEnumerator OnEntryAnimation (float delayTime = 0.0f)
	{
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.FadeVolumeOfBG (true);
		}


		// Stays None for the whole sequence and is set to LevelFail only on the last line, so code
		// checking the pop-up state sees no pop-up while the screen animates in.
		StaticVariables.mPopUpState = ePOPUP_STATE.None;

		// Starts fully transparent and five times too large, so the later scale and fade tweens
		// shrink it to normal size while it appears.
		obj_Mission.color = new Color (1, 1, 1, 0);
		obj_Mission.transform.localScale = Vector3.one * 5;

		obj_Failed.GetComponent<Text> ().color = new Color (1, 1, 1, 0);

		obj_Base.alpha = 0;
		obj_Time.alpha = 0;

		txt_TimeVal.text = "0";
		if (txt_FailedReason) {
			// Concatenating with string.Empty turns a null reason into an empty string.
			txt_FailedReason.text = string.Empty + StaticVariables.str_LevelFailedReason;
		}

		obj_BgParent.SetActive (true);

		// iTween calls the onupdate method by name on this gameObject, so these strings must
		// exactly match the callback method names below.
		iTween.ValueTo (obj_BgParent.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "FadeBGParentValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (delayTime);

		iTween.ScaleTo (obj_Mission.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ValueTo (obj_Mission.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "FadeMissionValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.15f);
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.LevelFail);
		}

		particle_MissionEffect.SetActive (true);
		iTween.ShakePosition (obj_Bg, Vector3.one * 5, 0.25f);
		yield return new WaitForSeconds (0.2f);

		iTween.ValueTo (obj_Failed, iTween.Hash ("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeFailedValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.35f);

		iTween.ValueTo (obj_Base.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.35f, "easetype", iTween.EaseType.linear, "onupdate", "FadeRewardBaseValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.25f);

		Camera.main.gameObject.SetActive (false);

		// ScaleFrom starts the panel at 0.3 scale and grows it back to its current scale.
		iTween.ScaleFrom (obj_Time.gameObject, iTween.Hash ("scale", Vector3.one * 0.3f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo (obj_Time.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.linear, "onupdate", "FadeTimeValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.25f);
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.LevelFailed);
		// Counts from 0 up to the level time, and TextTimeValue shows each step as minutes and
		// seconds.
		iTween.ValueTo (txt_TimeVal.gameObject, iTween.Hash ("from", 0, "to", GameTimerHandler.Instance.iLevelTime, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "TextTimeValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.15f);

		// The number shown in the second panel: a random bonus in Stealth or RPG mode, otherwise
		// the head-shot count.
		int val = 0;

		if (LevelManager.Instance.mLevelState == eLEVEL_GUN_STATE.Stealth) {
			obj_HeadShots.transform.GetChild (0).GetComponent<Text> ().text = "Stealth Rewards :";
			// With int arguments Random.Range leaves out the upper bound, so the bonus is 100 to
			// 299.
			val = UnityEngine.Random.Range (100, 300);
			StaticVariables._iRewardsInLevel += val;
		} else if (LevelManager.Instance.mLevelState == eLEVEL_GUN_STATE.RPG) {
			obj_HeadShots.transform.GetChild (0).GetComponent<Text> ().text = "RPG Rewards :";
			val = UnityEngine.Random.Range (150, 500);
			StaticVariables._iRewardsInLevel += val;
		} else {
			obj_HeadShots.transform.GetChild (0).GetComponent<Text> ().text = "Head Shots :";
			val = StaticVariables._iHeadShotsCount;
			// In any other mode nothing is added and the level rewards are halved by integer
			// division; for example, 75 becomes 37.
			StaticVariables._iRewardsInLevel /= 2;
		}

		iTween.ScaleFrom (obj_HeadShots.gameObject, iTween.Hash ("scale", Vector3.one * 0.3f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo (obj_HeadShots.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.linear, "onupdate", "FadeHeadShotsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.25f);
		iTween.ValueTo (txt_HeadShotsVal.gameObject, iTween.Hash ("from", 0, "to", val, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "TextHeadShotsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.15f);

		iTween.ScaleFrom (obj_Accuracy.gameObject, iTween.Hash ("scale", Vector3.one * 0.3f, "time", 0.35f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo (obj_Accuracy.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.linear, "onupdate", "FadeAccuracyValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.25f);
		iTween.ValueTo (txt_AccuracyVal.gameObject, iTween.Hash ("from", 0, "to", StaticVariables._iAccuracyInLevel, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "TextAccuracyValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.15f);

		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.LevelFailed);
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnChangeBGSound (eBGSoundSource.Selection);
		}

		// Credited before the rewards counter starts, so the text counts up to an amount already
		// in the total.
		StaticVariables.iTotalCoins += StaticVariables._iRewardsInLevel;
		iTween.ScaleFrom (obj_Rewards.gameObject, iTween.Hash ("scale", Vector3.one * 0.3f, "time", 0.35f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo (obj_Rewards.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.45f, "easetype", iTween.EaseType.linear, "onupdate", "FadeRewardsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.35f);
		iTween.ValueTo (txt_RewardsVal.gameObject, iTween.Hash ("from", 0, "to", StaticVariables._iRewardsInLevel, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "TextRewardsValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.15f);

		// Home, Retry and More Games slide to the same y one after another, 0.075 s apart.
		iTween.MoveTo (btn_Home, iTween.Hash ("y", (posY - 104), "time", 0.25f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		iTween.ValueTo (btn_Home.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "onupdate", "FadeHomeBtnValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.075f);

		iTween.MoveTo (btn_Retry, iTween.Hash ("y", (posY - 104), "time", 0.25f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		iTween.ValueTo (btn_Retry.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "onupdate", "FadeRetryButtonValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.075f);

		iTween.MoveTo (btn_MoreGames, iTween.Hash ("y", (posY - 104), "time", 0.25f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		iTween.ValueTo (btn_MoreGames.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "onupdate", "FadeMoreGamesBtnValue", "onupdatetarget", gameObject));
		yield return new WaitForSeconds (0.075f);

		StaticVariables.mPopUpState = ePOPUP_STATE.LevelFail;
	}

	/// <summary>
	/// Each Fade method takes iTween's current value from 0 to 1 and applies it as alpha. The
	/// panels use CanvasGroup alpha and the banner and text use colour alpha.
	/// </summary>
	void FadeBGParentValue (float val)
	{
		obj_BgParent.GetComponent<CanvasGroup> ().alpha = val;
	}

	void FadeMissionValue (float val)
	{
		obj_Mission.color = new Color (1, 1, 1, val);
	}

	void FadeFailedValue (float val)
	{
		obj_Failed.GetComponent<Text> ().color = new Color (1, 1, 1, val);
	}

	void FadeRewardBaseValue (float val)
	{
		obj_Base.alpha = val;
	}

	void FadeTimeValue (float val)
	{
		obj_Time.alpha = val;
	}

	void TextTimeValue (int val)
	{
		// Example: 135 gives 135 % 60 = 15 seconds and floor(2.25) = 2 minutes, shown as "2:15"; 9
		// shows as "0:09".
		int secs = Mathf.FloorToInt (val % 60f);
		int mins = Mathf.FloorToInt (val / 60f);

		txt_TimeVal.text = string.Empty + (mins) + ":" + secs.ToString ("00");
	}

	void FadeHeadShotsValue (float val)
	{
		obj_HeadShots.alpha = val;
	}

	/// <summary>
	/// Receives the integer steps from 0 up to val, so the panel counts up.
	/// </summary>
	void TextHeadShotsValue (int val)
	{
		txt_HeadShotsVal.text = string.Empty + val;
	}

	void FadeAccuracyValue (float val)
	{
		obj_Accuracy.alpha = val;
	}

	void TextAccuracyValue (int val)
	{
		// Shown as a whole-number percentage; for example, 87 displays "87%".
		txt_AccuracyVal.text = string.Empty + val + "%";
	}

	void FadeRewardsValue (float val)
	{
		obj_Rewards.alpha = val;
	}

	void TextRewardsValue (int val)
	{
		// Counts up to the rewards value in effect after the mode adjustment above.
		txt_RewardsVal.text = string.Empty + val;
	}

	void FadeHomeBtnValue (float val)
	{
		btn_Home.GetComponent<CanvasGroup> ().alpha = val;
	}

	void FadeRetryButtonValue (float val)
	{
		btn_Retry.GetComponent<CanvasGroup> ().alpha = val;
	}

	void FadeMoreGamesBtnValue (float val)
	{
		btn_MoreGames.GetComponent<CanvasGroup> ().alpha = val;
	}

}
