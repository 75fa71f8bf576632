using UnityEngine;

/// <summary>
/// What a star mission asks for.
/// </summary>
public enum eMISSION_TYPE
{
	KillEnemies,
	HeadShots,
	NoCiviliansKilled,
	NotDetected
}

/// <summary>
/// One star mission of the level: its text, what it counts and the count it needs.
/// </summary>
[System.Serializable]
public class MissionCompletedStatus
{
	public string str_Mission;
	public eMISSION_TYPE mMissionType;
	public int i_Target;
	public bool isCompleted;
}

/// <summary>
/// Scene singleton that follows the level's three star missions; each completed one is a star on
/// the level-complete screen.
/// </summary>
public class StarRewardsManager : MonoBehaviour
{
	public static StarRewardsManager Instance;

	public MissionCompletedStatus[] _MissionCompletedStatus;

	/// <summary>
	/// Set by LevelManager when the level starts; kills and headshots count only from then on.
	/// </summary>
	public bool isStartCheckingAchievements;

	private int iKillCount;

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

	public void OnKillEnemy()
	{
		if (!isStartCheckingAchievements)
		{
			return;
		}
		iKillCount++;
	}

	public void OnHeadShot()
	{
		if (!isStartCheckingAchievements)
		{
			return;
		}
		StaticVariables._iHeadShotsCount++;
		int val = PlayerPrefs.GetInt("Ach_HeadShot") + 1;
		PlayerPrefs.SetInt("Ach_HeadShot", val);
		if (AchievmentsHandler.Instance)
		{
			AchievmentsHandler.Instance.CheckForAchievements();
		}
	}

	/// <summary>
	/// Decides each mission once the level is won, and stops counting.
	/// </summary>
	public void OnLevelComplete()
	{
		isStartCheckingAchievements = false;
		foreach (MissionCompletedStatus mission in _MissionCompletedStatus)
		{
			switch (mission.mMissionType)
			{
			case eMISSION_TYPE.KillEnemies:
				mission.isCompleted = iKillCount >= mission.i_Target;
				break;
			case eMISSION_TYPE.HeadShots:
				mission.isCompleted = StaticVariables._iHeadShotsCount >= mission.i_Target;
				break;
			case eMISSION_TYPE.NoCiviliansKilled:
				mission.isCompleted = !StaticVariables.isCiviliansKilled;
				break;
			case eMISSION_TYPE.NotDetected:
				mission.isCompleted = !StaticVariables.isPlayerDetected;
				break;
			}
		}
	}
}
