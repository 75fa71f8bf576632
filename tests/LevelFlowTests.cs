/*
 * Drives whole levels through LevelScene, which builds a level of a given number and mode and
 * starts it with Begin, while EngineHost.Run advances the game clock so coroutines and timed
 * pop-ups can finish. Each test then checks the static game state in StaticVariables, the
 * PlayerPrefs save data and the UI screens held by the scene. Much of that state is static and
 * saved, so the order of steps matters: Build, then any overrides of fields or prefs, then Begin,
 * then kills, clicks or clock runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests
{
	/// <summary>
	/// PlayerPrefs outlives each test instance, so every test starts from empty save data. The
	/// static fields in StaticVariables are not reset here.
	/// </summary>
	public LevelFlowTests()
	{
		PlayerPrefs.DeleteAll();
	}

	[Theory]
	[InlineData(7, eLEVEL_GUN_STATE.Assault, 1)]
	[InlineData(12, eLEVEL_GUN_STATE.Stealth, 2)]
	[InlineData(23, eLEVEL_GUN_STATE.RPG, 7)]
	[InlineData(38, eLEVEL_GUN_STATE.Sniper, 2)]
	[InlineData(15, eLEVEL_GUN_STATE.TrainAssault, 1)]
	public void LevelStartsItsModePlayerAndFirstWave(int level, eLEVEL_GUN_STATE mode, int index)
	{
		LevelScene s = LevelScene.Build(level, mode, 1);
		LevelScene.Begin();

		// The index picks which entry of s.Levels the level number and mode should enable. For
		// example, level 23 in RPG mode expects entry 7.
		Assert.Same(s.Levels[index], s.Manager.obj_EnabledLevel);
		Assert.True(s.Levels[index].activeSelf);
		Assert.Equal(mode, s.Manager.mLevelState);
		GameObject player = GameObject.FindWithTag("Player");
		// Train levels parent the player to the moving train, so only that parent is checked.
		// Every other mode expects the player registered on the level and standing within 0.1 of
		// (1,0,0).
		if (mode == eLEVEL_GUN_STATE.TrainAssault)
		{
			Assert.Same(s.Train.transform, player.transform.parent);
		}
		else
		{
			Assert.Same(player, s.Level.obj_player);
			Assert.InRange(Vector3.Distance(new Vector3(1, 0, 0), player.transform.position), 0f, 0.1f);
		}
		// Stealth guards are counted in the manager's stealth list, and every other mode's enemies
		// in LevelScene.Enemies. Either way exactly one is live at the start. Stealth also opens
		// its instruction pages first, while the other modes go straight to InGame.
		int wave = mode == eLEVEL_GUN_STATE.Stealth ? s.Manager._StealthAIObjects.Count : LevelScene.Enemies.Count;
		Assert.Equal(1, wave);
		Assert.Equal(mode == eLEVEL_GUN_STATE.Stealth ? ePOPUP_STATE.Instructions : ePOPUP_STATE.InGame, StaticVariables.mPopUpState);
	}

	[Fact]
	public void KillingEveryWaveOfTwoPointsCompletesTheLevel()
	{
		LevelScene s = LevelScene.Build(16, eLEVEL_GUN_STATE.Sniper, 2, 1);
		LevelScene.Begin();
		// Each of the first two kills spawns the next enemy of point 0 by create order (1, then 2)
		// and the character stays at point 0. After the second kill it is at point 1 with one
		// enemy live, and the completed screen stays hidden until that enemy dies too.
		for (int kill = 0; kill < 2; kill++)
		{
			Assert.Equal(0, s.Level.mi_CharacterPoint);
			Assert.Equal(kill + 1, s.Level.mi_AIToCreateBasedOnOrder);
			Assert.Single(LevelScene.Enemies);
			LevelScene.KillWave();
		}
		Assert.Equal(1, s.Level.mi_CharacterPoint);
		Assert.Single(LevelScene.Enemies);
		Assert.False(s.UI.scr_LevelCompleted.gameObject.activeSelf);

		LevelScene.KillWave();
		Assert.True(s.UI.scr_LevelCompleted.gameObject.activeSelf);
		// The completed screen shows at once after the last kill, but the LevelComplete pop-up
		// state is only expected after the clock has run.
		EngineHost.Run(8f);
		Assert.Equal(ePOPUP_STATE.LevelComplete, StaticVariables.mPopUpState);
	}

	[Theory]
	[InlineData(4, 0, 5)]
	[InlineData(15, 0, 15)]
	[InlineData(15, 3, 16)]
	[InlineData(35, 3, 35)]
	public void CompleteScreenSavesStarsUnlocksAndBanksCoins(int level, int earlierStars, int unlocked)
	{
		LevelScene s = LevelScene.Build(level, eLEVEL_GUN_STATE.Assault, 1);
		// Cases: level 4 unlocks 5 even with no earlier stars, level 15 unlocks 16 only when
		// levels 1 to 10 hold 3 stars each, and level 35 stays at 35.
		StaticVariables.iUnlockedLevel = level;
		// Only levels 1 to 10 get earlier stars, so the expected total is those ten values plus
		// the 3 just earned. With earlierStars 3 that is 33, and the last posted score is 3300.
		for (int i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt(StaticVariables.str_LevelStarsData + i, earlierStars);
		}
		LevelScene.Begin();
		LevelScene.KillWave();
		EngineHost.Run(8f);

		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables.str_LevelStarsData + level));
		Assert.Equal(3 + 10 * earlierStars, PlayerPrefs.GetInt(StaticVariables.str_TotalStarsData));
		Assert.Equal((3 + 10 * earlierStars) * 100, GameServices.PostedScores[GameServices.PostedScores.Count - 1]);
		Assert.Equal(unlocked, StaticVariables.iUnlockedLevel);
		// The reward lies between 325 and 774 and is the only coin income here, so the bank equals
		// it and the completed screen prints it.
		int rewards = StaticVariables._iRewardsInLevel;
		Assert.InRange(rewards, 75 + 250, 75 + 699);
		Assert.Equal(rewards, StaticVariables.iTotalCoins);
		Assert.Equal("" + rewards, s.UI.scr_LevelCompleted.txt_RewardsVal.text);

		// UpdateRewards pays the same amount again and updates the text, so after a second of
		// clock both coins and text are doubled.
		s.UI.scr_LevelCompleted.UpdateRewards();
		EngineHost.Run(1f);
		Assert.Equal(2 * rewards, StaticVariables.iTotalCoins);
		Assert.Equal("" + 2 * rewards, s.UI.scr_LevelCompleted.txt_RewardsVal.text);
	}

	[Fact]
	public void FailedScreenShowsTheReasonAndHalvesAssaultRewards()
	{
		LevelScene s = LevelScene.Build(1, eLEVEL_GUN_STATE.Assault, 2);
		LevelScene.Begin();
		LevelScene.KillWave();
		// Killing the only wave earns 75. Failing afterwards banks half of it, rounded down to 37,
		// and shows the reason text set beforehand.
		Assert.Equal(75, StaticVariables._iRewardsInLevel);

		StaticVariables.str_LevelFailedReason = "Player got Killed..!!";
		GamePlayManager.Instance.OnLevelFailed();
		EngineHost.Run(6f);
		Assert.Equal("Player got Killed..!!", s.UI.scr_LevelFailed.txt_FailedReason.text);
		Assert.Equal(37, StaticVariables.iTotalCoins);
		Assert.Equal(ePOPUP_STATE.LevelFail, StaticVariables.mPopUpState);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ResumeOfferAfterDetection(bool accept)
	{
		LevelScene s = LevelScene.Build(3, eLEVEL_GUN_STATE.Stealth, 1);
		LevelScene.Begin();
		// Three Next clicks leave the stealth instruction pages, so play is InGame before the
		// detection.
		for (int page = 0; page < 3; page++)
		{
			s.UI.OnNextInstruction();
		}
		GameObject eye = Object.FindObjectOfType<TriggerDitectionFOrEYE>().gameObject;
		// Calls the eye trigger's OnTriggerEnter with the player's collider, as contact with the
		// player would.
		eye.SendMessage("OnTriggerEnter", GameObject.FindWithTag("Player").GetComponent<Collider>());
		Assert.True(StaticVariables.isPlayerDetected);
		EngineHost.Run(0.3f);
		// 0.3 seconds after detection the resume offer is open, and the pop-up state is None while
		// it is up.
		Assert.True(s.UI.scr_ResumePopUp.gameObject.activeSelf);
		Assert.Equal(ePOPUP_STATE.None, StaticVariables.mPopUpState);

		// Answered before the pop-up's entry has ended.
		s.UI.OnResumeButtonClick(accept);
		// Accepting adds level time, so iLevelTime after the clock run is greater than the value
		// taken here. Declining leaves it unchanged and shows the failed screen instead.
		int time = s.Timer.iLevelTime;
		EngineHost.Run(8f);
		Assert.Equal(accept, s.Timer.iLevelTime > time);
		Assert.False(s.UI.scr_ResumePopUp.gameObject.activeSelf);
		Assert.Equal(!accept, s.UI.scr_LevelFailed.gameObject.activeSelf);
		Assert.Equal(accept ? ePOPUP_STATE.InGame : ePOPUP_STATE.LevelFail, StaticVariables.mPopUpState);
		if (!accept)
		{
			// The detection killed the player: a later bullet finds no life left.
			GameObject bullet = new GameObject("Bullet");
			bullet.AddComponent<AI_bulletScript>().iBulletHitVal = 25;
			bullet.SendMessage("OnTriggerEnter", GameObject.FindWithTag("Player").GetComponent<Collider>());
			Assert.Equal(0f, s.UI.img_PlayerLife.fillAmount);
		}
	}

	[Fact]
	public void StealthInstructionsShowOnceAndReturnToTheLevel()
	{
		LevelScene s = LevelScene.Build(3, eLEVEL_GUN_STATE.Stealth, 1);
		// The two instruction strings are set before Begin so the pages can be told apart: page
		// one shows the green-point string and page three the eye string.
		s.UI.scr_Instructions._GreenPoint = "green";
		s.UI.scr_Instructions._WhiteEyeAI = "eye";
		LevelScene.Begin();
		Assert.Equal(ePOPUP_STATE.Instructions, StaticVariables.mPopUpState);
		Assert.Equal("green", s.UI.scr_Instructions.InsText.text);
		s.UI.OnNextInstruction();
		s.UI.OnNextInstruction();
		Assert.Equal("eye", s.UI.scr_Instructions.InsText.text);
		s.UI.OnNextInstruction();
		Assert.Equal(ePOPUP_STATE.InGame, StaticVariables.mPopUpState);
		Assert.False(s.UI.scr_Instructions.gameObject.activeSelf);

		// A second check does not reopen the pages, so the instructions show only once.
		s.UI.CheckforShowInstructions();
		Assert.Equal(ePOPUP_STATE.InGame, StaticVariables.mPopUpState);
	}

	[Fact]
	public void TimerRunningOutFailsTheLevel()
	{
		LevelScene s = LevelScene.Build(1, eLEVEL_GUN_STATE.Sniper, 1);
		// With a limit of 1 the clock shows 0:59 after Begin and 0:09 fifty seconds later. The
		// failed screen opens only within the next ten seconds, with the reason Time Up..!!, and
		// it reports the 60 seconds used as 1:00.
		s.Level.mi_TimeForLevel = 1;
		LevelScene.Begin(0.25f);
		Assert.Equal("0:59", s.Timer.txt_Timer.text);
		EngineHost.Run(50f, 0.25f);
		Assert.Equal("0:09", s.Timer.txt_Timer.text);
		Assert.False(s.UI.scr_LevelFailed.gameObject.activeSelf);

		EngineHost.Run(10f, 0.25f);
		Assert.True(s.UI.scr_LevelFailed.gameObject.activeSelf);
		Assert.Equal("Time Up..!!", StaticVariables.str_LevelFailedReason);
		EngineHost.Run(6f);
		Assert.Equal(60, s.Timer.iLevelTime);
		Assert.Equal("1:00", s.UI.scr_LevelFailed.txt_TimeVal.text);
	}

	[Theory]
	[InlineData(false, true, 3)]
	[InlineData(true, true, 2)]
	[InlineData(true, false, 1)]
	public void MissionsDecideTheStars(bool detected, bool headShot, int stars)
	{
		LevelScene s = LevelScene.Build(16, eLEVEL_GUN_STATE.Sniper, 2);
		// Giving enemy point 1 create order 1 and an interval of 1 puts a second enemy in Enemies
		// alongside the first, so Enemies[1] can take the head shot.
		s.Level.levelPtData[0].obj_enemyPoints[1].i_CreateOrder = 1;
		s.Level.levelPtData[0].mi_TotalDifferentAIInterval = 1;
		LevelScene.Begin();
		if (detected)
		{
			// Running the alert UI coroutine counts as detection for the Stay unseen mission.
			s.UI.StartCoroutine(s.UI.OnAlertUI());
		}
		foreach (GameObject enemy in LevelScene.Enemies.ToArray())
		{
			AI_BehaviuorScript ai = enemy.GetComponent<AI_BehaviuorScript>();
			if (headShot && enemy == LevelScene.Enemies[1])
			{
				ai.HeadShotFunction();
			}
			// Five health updates per enemy are expected to finish it. After 11 seconds the stars
			// follow the cases: 3 when unseen with a head shot, 2 when detected with a head shot,
			// and 1 when detected without one. The head shot is also counted in the Ach_HeadShot
			// pref.
			for (int hit = 0; hit < 5; hit++)
			{
				ai.OnUpdateHealthCount();
			}
		}
		EngineHost.Run(11f);

		Assert.Equal(headShot ? 1 : 0, StaticVariables._iHeadShotsCount);
		Assert.Equal(headShot ? 1 : 0, PlayerPrefs.GetInt("Ach_HeadShot"));
		Assert.Equal(stars, PlayerPrefs.GetInt(StaticVariables.str_LevelStarsData + 16));
		Transform row = s.UI.scr_LevelCompleted.obj_Mission3.transform;
		Assert.Equal("Stay unseen", row.GetChild(1).GetComponent<Text>().text);
		// The object under the row's first child shows only when the player stayed unseen, while
		// child 1 holds the mission text.
		Assert.Equal(!detected, row.GetChild(0).GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void NewMusicFadesInAndARepeatedTrackIsIgnored()
	{
		LevelScene s = LevelScene.Build(1, eLEVEL_GUN_STATE.Sniper, 1);
		LevelScene.Begin();
		AudioSource music = s.Sounds.transform.Find("_BGSoundsource").GetComponent<AudioSource>();
		s.Sounds.OnChangeBGSound(eBGSoundSource.Selection);
		Assert.Equal("Selection", music.clip.name);
		// A new track starts at volume 0 and fades up to 0.5 within about three seconds.
		Assert.Equal(0f, music.volume);
		EngineHost.Run(3.1f);
		Assert.Equal(0.5f, music.volume, 3);

		// Requesting the track that is already playing leaves the volume at 0.5 instead of
		// restarting the fade.
		s.Sounds.OnChangeBGSound(eBGSoundSource.Selection);
		LevelScene.Begin();
		Assert.Equal(0.5f, music.volume, 3);

		s.Sounds.OnPlayEffect(eEffectSoundSource.DroneBlast);
		Assert.Equal("_DroneBlast", s.Sounds.transform.Find("_EffectsSoundssource").GetComponent<AudioSource>().lastOneShot.name);

		// ChangeSoundState toggles the global listener volume between 0 and 1.
		s.Sounds.ChangeSoundState();
		Assert.Equal(0f, AudioListener.volume);
		s.Sounds.ChangeSoundState();
		Assert.Equal(1f, AudioListener.volume);
	}
}
