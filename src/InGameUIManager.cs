using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Scene singleton for the level's HUD and its result pages and pop-ups.
/// </summary>
public class InGameUIManager : MonoBehaviour
{
	public static InGameUIManager Instance;

	public Text txt_Score;
	public Image img_PlayerLife;
	public GameObject obj_ProgressBar;
	public GameObject obj_TopCinematic;
	public GameObject obj_Alert;

	public LevelCompletedAnimationHandler scr_LevelCompleted;
	public LevelFailedAnimationHandler scr_LevelFailed;
	public PopUpAnimation scr_ResumePopUp;
	public InstructionsHandler scr_Instructions;

	private int iInstructionPage;
	private Coroutine mResumeEntry;

	/// <summary>
	/// The level starts in game; a stealth level sets the state again itself when its data starts.
	/// </summary>
	void Awake()
	{
		Instance = this;
		StaticVariables.mPopUpState = ePOPUP_STATE.InGame;
	}

	void OnEnable()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	void OnDisable()
	{
		if (Instance)
		{
			Instance = null;
		}
	}

	public void UpdateScoreForLevel(int iScore)
	{
		StaticVariables._iRewardsInLevel += iScore;
		txt_Score.text = string.Empty + StaticVariables._iRewardsInLevel;
	}

	public void ShowLevelCompletePage()
	{
		scr_LevelCompleted.gameObject.SetActive(true);
		scr_LevelCompleted.StartCoroutine(scr_LevelCompleted.OnEntryAnimation());
	}

	public void ShowLevelFailedPage()
	{
		scr_LevelFailed.gameObject.SetActive(true);
		scr_LevelFailed.StartCoroutine(scr_LevelFailed.OnEntryAnimation());
	}

	/// <summary>
	/// The offer keeps the state None that the detection set, so the level waits while it shows.
	/// </summary>
	public void ShowResumeLevelPopUp()
	{
		scr_ResumePopUp.gameObject.SetActive(true);
		mResumeEntry = scr_ResumePopUp.StartCoroutine(scr_ResumePopUp.OnEntryAnimation(ePOPUP_STATE.None));
	}

	/// <summary>
	/// The resume pop-up's two buttons: true resumes the level, false declines. An answer before
	/// the pop-up has finished its entry ends the entry, so its state None does not overwrite the
	/// answer's state.
	/// </summary>
	public void OnResumeButtonClick(bool isResume)
	{
		scr_ResumePopUp.StopCoroutine(mResumeEntry);
		GamePlayManager.Instance.OnRetriveState(isResume);
		scr_ResumePopUp.StartCoroutine(scr_ResumePopUp.OnExitAnimation());
	}

	public void SetPlayerProgressBar(bool isShow)
	{
		obj_ProgressBar.SetActive(isShow);
	}

	public void SlideTopCinematicOut()
	{
		iTween.MoveTo(obj_TopCinematic, iTween.Hash("y", obj_TopCinematic.transform.localPosition.y + 150f, "time", 0.5f, "easetype", iTween.EaseType.easeInSine, "islocal", true));
	}

	/// <summary>
	/// Shows the player's life as the filled part of the HUD bar, from 0 (none) to 1 (full).
	/// </summary>
	public void SetLifeForMainPlayer(float fLife)
	{
		img_PlayerLife.fillAmount = fLife;
	}

	public IEnumerator OnAlertUI()
	{
		StaticVariables.isPlayerDetected = true;
		obj_Alert.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		obj_Alert.SetActive(false);
	}

	/// <summary>
	/// Shows the stealth instruction pages (topic 3, pages 1 to 3) on the first stealth level only.
	/// </summary>
	public void CheckforShowInstructions()
	{
		if (PlayerPrefs.HasKey("StealthInstructions"))
		{
			return;
		}
		PlayerPrefs.SetInt("StealthInstructions", 1);
		StaticVariables.mPopUpState = ePOPUP_STATE.Instructions;
		iInstructionPage = 1;
		scr_Instructions.gameObject.SetActive(true);
		scr_Instructions.OnSetInstructions(3, iInstructionPage);
	}

	/// <summary>
	/// The instructions' next button: steps to the next page, and after the last one goes back to
	/// the level.
	/// </summary>
	public void OnNextInstruction()
	{
		iInstructionPage++;
		if (iInstructionPage > 3)
		{
			scr_Instructions.gameObject.SetActive(false);
			StaticVariables.mPopUpState = ePOPUP_STATE.InGame;
			return;
		}
		scr_Instructions.OnSetInstructions(3, iInstructionPage);
	}
}
