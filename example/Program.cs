using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine host's part for one Assault level. It builds the level scene in code
/// (two character points: a soldier wave then a drone wave, then one soldier), stands in for the
/// player's gun and the fire animation's events, runs the frame loop and prints what the game does
/// until the results screen has finished.
/// </summary>
public static class Program
{
	const float Step = 0.02f;
	const float TimeLimit = 300f;

	public static int Main(string[] args)
	{
		int level = 1;
		if (args.Length > 0)
		{
			// An argument that is not a number reads as 0, which is out of range.
			int.TryParse(args[0], out level);
		}
		if (level < 1 || level > StaticVariables.i_TotalLevels)
		{
			Console.WriteLine("Levels are 1 to " + StaticVariables.i_TotalLevels + ".");
			return 2;
		}
		EngineHost.PrefsFolder = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs");
		Console.WriteLine("Progress: level " + StaticVariables.iUnlockedLevel + " unlocked, " + StaticVariables.iTotalCoins + " coins. Playing level " + level + ".");

		LevelScene s = LevelScene.Build(level, eLEVEL_GUN_STATE.Assault, 2, 1);
		s.Level.levelPtData[0].obj_enemyPoints[1].m_AI_Type = e_AI_TYPE.AI_Drone;
		s.Manager.DroneAI_Prefab = LevelScene.Drone(s.Bullet, s.Fx);
		// A drone reports no kill, so the kill mission asks for the two soldiers.
		s.Stars._MissionCompletedStatus[0].i_Target = 2;

		Dictionary<GameObject, string> spawned = new Dictionary<GameObject, string>();
		int score = 0;
		ePLAYER_STATE playerState = ePLAYER_STATE.Input_Stop;
		bool completed = false;
		float nextHit = 1f, nextFire = 0.5f;
		while (Time.time < TimeLimit && StaticVariables.mPopUpState != ePOPUP_STATE.LevelComplete && StaticVariables.mPopUpState != ePOPUP_STATE.LevelFail)
		{
			EngineHost.Step(Step);
			List<GameObject> alive = AI_managerScripts.Instance.AI_CharactersList;
			foreach (GameObject ai in alive)
			{
				if (!spawned.ContainsKey(ai))
				{
					spawned[ai] = ai.name.Replace("(Clone)", "");
					Say("point " + (s.Level.mi_CharacterPoint + 1) + ", wave " + s.Level.mi_AIToCreateBasedOnOrder + ": " + spawned[ai] + " spawned");
				}
			}
			foreach (GameObject ai in new List<GameObject>(spawned.Keys))
			{
				if (!alive.Contains(ai))
				{
					Say(spawned[ai] + " killed");
					spawned.Remove(ai);
				}
			}
			if (StaticVariables._iRewardsInLevel != score)
			{
				score = StaticVariables._iRewardsInLevel;
				Say("score " + score);
			}
			if (StaticVariables.enum_playerState != playerState)
			{
				playerState = StaticVariables.enum_playerState;
				Say(playerState == ePLAYER_STATE.Input_Move ? "player moves to point " + (s.Level.mi_CharacterPoint + 1) : "player in cover at point " + (s.Level.mi_CharacterPoint + 1));
			}
			if (!completed && s.UI.scr_LevelCompleted.gameObject.activeSelf)
			{
				completed = true;
				Say("level complete");
			}
			if (Time.time >= nextFire)
			{
				nextFire += 0.3f;
				Fire(alive);
			}
			if (Time.time >= nextHit)
			{
				nextHit += 1f;
				Hit(alive);
			}
		}

		if (StaticVariables.mPopUpState == ePOPUP_STATE.LevelFail)
		{
			Console.WriteLine("Level failed: " + StaticVariables.str_LevelFailedReason);
		}
		else if (StaticVariables.mPopUpState != ePOPUP_STATE.LevelComplete)
		{
			Console.WriteLine("Stopped after " + TimeLimit + " s at point " + (s.Level.mi_CharacterPoint + 1) + ", wave " + s.Level.mi_AIToCreateBasedOnOrder + ", with " + AI_managerScripts.Instance.AI_CharactersList.Count + " enemies left.");
			return 1;
		}
		Console.WriteLine("Stars: " + PlayerPrefs.GetInt(StaticVariables.str_LevelStarsData + level));
		Console.WriteLine("Unlocked level: " + StaticVariables.iUnlockedLevel);
		Console.WriteLine("Coins: " + StaticVariables.iTotalCoins);
		Console.WriteLine("Achievements sent to the game service: " + List(GameServices.UnlockedAchievements));
		Console.WriteLine("Scores sent to the game service: " + List(GameServices.PostedScores));
		return 0;
	}

	/// <summary>
	/// The fire animation's event: a soldier whose Animator is firing shoots.
	/// </summary>
	static void Fire(List<GameObject> alive)
	{
		foreach (GameObject ai in alive.ToArray())
		{
			AI_BehaviuorScript soldier = ai.GetComponent<AI_BehaviuorScript>();
			if (soldier != null && ai.GetComponent<Animator>().GetBool("Fire"))
			{
				soldier.ShootPLAyer();
			}
		}
	}

	/// <summary>
	/// The player's gun: one body hit on each enemy alive.
	/// </summary>
	static void Hit(List<GameObject> alive)
	{
		foreach (GameObject ai in alive.ToArray())
		{
			ai.GetComponent<AI_ActionsScript>().OnUpdateHealthCount();
		}
	}

	static string List(List<int> sent)
	{
		return sent.Count == 0 ? "none" : string.Join(", ", sent);
	}

	static void Say(string what)
	{
		Console.WriteLine(Time.time.ToString("0.00").PadLeft(7) + " s  " + what);
	}
}
