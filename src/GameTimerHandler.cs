using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene singleton for the level's time limit: counts down on the HUD while the level is in game
/// and fails the level when the time runs out.
/// </summary>
public class GameTimerHandler : MonoBehaviour
{
	public static GameTimerHandler Instance;

	public Text txt_Timer;

	/// <summary>
	/// Whole seconds played in the level; both results screens count up to it.
	/// </summary>
	public int iLevelTime;

	private float fTimeLeft;
	private float fTimePlayed;
	private bool isTimerUpdate;

	void Awake()
	{
		Instance = this;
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

	/// <summary>
	/// Sets the time limit in minutes, e.g. 10 gives 10:00, and restarts the played time.
	/// </summary>
	public void UpdateTime(int iMinutes)
	{
		fTimeLeft = iMinutes * 60f;
		fTimePlayed = 0f;
		iLevelTime = 0;
		ShowTime();
	}

	public void SetTimerUpdateValues(bool isUpdate)
	{
		isTimerUpdate = isUpdate;
	}

	// Time only passes while the level is in game, not behind a pop-up or the instructions.
	void Update()
	{
		if (!isTimerUpdate || StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
		{
			return;
		}
		fTimeLeft -= Time.deltaTime;
		fTimePlayed += Time.deltaTime;
		iLevelTime = Mathf.FloorToInt(fTimePlayed);
		if (fTimeLeft <= 0f)
		{
			fTimeLeft = 0f;
			ShowTime();
			isTimerUpdate = false;
			StaticVariables.str_LevelFailedReason = "Time Up..!!";
			GamePlayManager.Instance.OnLevelFailed();
			return;
		}
		ShowTime();
	}

	/// <summary>
	/// Shows the whole seconds left as m:ss, e.g. 125 gives "2:05".
	/// </summary>
	void ShowTime()
	{
		int iSeconds = Mathf.FloorToInt(fTimeLeft);
		txt_Timer.text = string.Empty + (iSeconds / 60) + ":" + (iSeconds % 60).ToString("00");
	}
}
