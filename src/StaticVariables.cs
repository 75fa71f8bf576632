using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Which screen or pop-up has the game. None is first so it is the default value GamePlayManager
/// tests for.
/// </summary>
public enum ePOPUP_STATE
{
	None,
	MainMenu,
	LevelSelection,
	GunSelect,
	InGame,
	Pause,
	Instructions,
	CameraMode,
	LevelComplete,
	LevelFail
}

/// <summary>
/// Player mode of a level. The first four follow the order of LevelManager.player_Prefab.
/// </summary>
public enum eLEVEL_GUN_STATE
{
	Assault,
	Stealth,
	RPG,
	Sniper,
	TrainAssault
}

public enum ePLAYER_STATE
{
	Input_Stop,
	Input_Move
}

/// <summary>
/// Game-wide state. The player's progress is kept in PlayerPrefs so it survives a restart; the
/// per-level values are reset by LevelManager when a level starts.
/// </summary>
public static class StaticVariables
{
	public static ePOPUP_STATE mPopUpState;
	public static eLEVEL_GUN_STATE mGunSelectedState;
	public static ePLAYER_STATE enum_playerState;

	public static int iSelectedLevel = 1;
	public static int i_TotalLevels = 54;

	// Total stars needed to go on past the last level of theme 1 (15) and of theme 2 (35).
	public static int i_StarsToUnlockTheme2 = 30;
	public static int i_StarsToUnlockTheme3 = 75;

	// Scene lists: a level's index in its list is its index in that scene's LevelManager.obj_Levels.
	// Theme 1 is levels 1 to 15, theme 2 is 16 to 35, theme 3 is 36 to i_TotalLevels.
	public static List<int> _iTheme1Scene1 = new List<int> { 1, 2, 3, 4, 5 };
	public static List<int> _iTheme1Scene2 = new List<int> { 6, 7, 8, 9 };
	public static List<int> _iTheme1Scene3 = new List<int> { 10, 11, 12, 13 };
	public static List<int> _iTrain = new List<int> { 14, 15 };
	public static List<int> _iTheme2Scene1 = new List<int> { 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35 };
	public static List<int> _iTheme3Scene1 = new List<int> { 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54 };

	// Mode lists: each level stands in one of them.
	public static List<int> _iAssualtLevels = new List<int> { 1, 2, 4, 6, 7, 10, 11, 16, 17, 19, 21, 22, 24, 26, 27, 29, 31, 33, 34, 36, 37, 39, 41, 43, 45, 47, 49, 51, 53 };
	public static List<int> _iTrainLevels = new List<int> { 14, 15 };
	public static List<int> _iStealthLevels = new List<int> { 3, 8, 12, 20, 28, 40, 48 };
	public static List<int> _iSniperLevels = new List<int> { 5, 9, 18, 25, 32, 38, 44, 52 };
	public static List<int> _iRPGLevels = new List<int> { 13, 23, 30, 42, 50 };
	public static List<int> _iBossLevels = new List<int> { 35, 46, 54 };

	public static string[] _StrLevelNames = new string[]
	{
		"Slum Gate", "Back Alleys", "Silent Roofs", "Market Square", "Water Tower",
		"Desert Post", "Old Bazaar", "Night Walk", "Minaret View",
		"Dock Entry", "Cargo Yard", "Crane Shadows", "Tanker Strike",
		"Rail Run", "Last Wagon",
		"Outskirts", "Checkpoint", "Long Watch", "Warehouse", "Quiet Steps",
		"Fuel Depot", "Barracks", "Convoy Break", "Radio Hill", "High Ground",
		"Bridge Hold", "Factory Floor", "Blind Corners", "Power Plant", "Armour Row",
		"Courtyard", "Clock Tower", "Garage", "Command Post", "Warlord",
		"Border Town", "Ruins", "Far Sight", "Tunnels", "Shadow Line",
		"Airstrip", "Hangar Blast", "Control Room", "Cliff Edge", "Supply Lines",
		"Iron Giant", "Harbour Wall", "Ghost Path", "Compound", "Heavy Fire",
		"Main Gate", "Final Watch", "Inner Court", "Last Stand"
	};

	// PlayerPrefs key prefixes: the achievement number, the level number follows.
	public static string str_AchievementStatus = "AchievementStatus";
	public static string str_LevelStarsData = "LevelStars";
	public static string str_TotalStarsData = "TotalStars";

	// Per level
	public static int _iRewardsInLevel;
	public static int _iHeadShotsCount;
	public static int _iAccuracyInLevel;
	public static bool isCiviliansKilled;
	public static bool isPlayerDetected;
	public static bool isLFCalled;
	public static bool isRetriveLevel;
	public static string str_LevelFailedReason = "";
	public static bool sv_levelProtect;

	// Damage of one of the player's bullets.
	public static int i_Assault_BulletDamage = 30;

	// Daily bonus
	public static bool isHalfPricePurchase;
	public static bool isHalfPriceUpgrade;
	public static bool isUnlimitedLife;

	// Progress, kept in PlayerPrefs
	public static int iUnlockedLevel
	{
		get { return PlayerPrefs.GetInt("UnlockedLevel", 1); }
		set { PlayerPrefs.SetInt("UnlockedLevel", value); }
	}

	public static int iTotalCoins
	{
		get { return PlayerPrefs.GetInt("TotalCoins", 0); }
		set { PlayerPrefs.SetInt("TotalCoins", value); }
	}

	public static int iHealth
	{
		get { return PlayerPrefs.GetInt("Health", 10); }
		set { PlayerPrefs.SetInt("Health", value); }
	}

	public static int iCompletedAchievements
	{
		get { return PlayerPrefs.GetInt("CompletedAchievements", 0); }
		set { PlayerPrefs.SetInt("CompletedAchievements", value); }
	}

	// One digit per assault gun, 1 for unlocked; the first gun is unlocked from the start.
	public static string strUnlockedAssaultGun
	{
		get { return PlayerPrefs.GetString("UnlockedAssaultGun", "10000"); }
		set { PlayerPrefs.SetString("UnlockedAssaultGun", value); }
	}

	// 1 sound on, 0 muted; each start begins with sound on.
	public static int iSoundStatus = 1;
}
