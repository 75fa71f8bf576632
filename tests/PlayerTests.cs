/*
 * Checks how the player and a protected character move and take damage in LevelScene levels,
 * advanced with EngineHost.Run without calling Begin. Assault players walk between shoot points as
 * waves die, and stealth players walk to tapped markers within reach. The protected character
 * walks its positions as guards fall. Bullets hit by being sent OnTriggerEnter with the target's
 * collider, and the life bar's fill amount shows the damage left.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PlayerTests
{
	public PlayerTests()
	{
		PlayerPrefs.DeleteAll();
	}

	static GameObject Marker(string name, float z)
	{
		// Names a marker Stealth_Move_ plus the given name and places it on the z axis. Its
		// distance decides whether the test expects it in reach.
		return LevelScene.Go("Stealth_Move_" + name, null, new Vector3(0, 0, z));
	}

	[Fact]
	public void AssaultPlayerMovesToTheNextPointAndItsCoverGetsFullHealth()
	{
		LevelScene s = LevelScene.Build(7, eLEVEL_GUN_STATE.Assault, 1, 1);
		LevelPointData[] pts = s.Level.levelPtData;
		// Turning the second shoot point to 90 degrees lets the test check that the player takes
		// that facing on arrival.
		pts[1].obj_CharacterShootPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
		EngineHost.Run(0.1f);
		Assert.Equal(100f, pts[0].scr_Cover.f_CoverCurrentHealth);
		Assert.True(pts[0].scr_Cover.obj_Canvas.activeSelf);
		Assert.Equal(ePLAYER_STATE.Input_Stop, StaticVariables.enum_playerState);

		// Damaging the next cover to 10 shows that arrival restores it to 100.
		pts[1].scr_Cover.f_CoverCurrentHealth = 10f;
		// The head shot kills the only enemy. Within 3 seconds the character is at point 1 in
		// Input_Move, and that cover's canvas stays hidden until arrival.
		LevelScene.Enemies[0].GetComponent<AI_BehaviuorScript>().HeadShotFunction();
		EngineHost.Run(3f);
		Transform player = s.Level.obj_player.transform;
		Assert.Equal(1, s.Level.mi_CharacterPoint);
		Assert.Equal(ePLAYER_STATE.Input_Move, StaticVariables.enum_playerState);
		Assert.False(pts[1].scr_Cover.obj_Canvas.activeSelf);

		EngineHost.Run(4f);
		Assert.Equal(pts[1].obj_CharacterShootPoint.transform.position, player.position);
		Assert.Equal(90f, player.eulerAngles.y, 2);
		Assert.Equal(ePLAYER_STATE.Input_Stop, StaticVariables.enum_playerState);
		Assert.Equal(100f, pts[1].scr_Cover.f_CoverCurrentHealth);
		Assert.True(pts[1].scr_Cover.obj_Canvas.activeSelf);
	}

	[Fact]
	public void StealthPlayerSitsShowsMarkersInReachAndWalksToTheDestination()
	{
		LevelScene s = LevelScene.Build(12, eLEVEL_GUN_STATE.Stealth, 1);
		// At z 8 the near marker is in reach of the start and shown, while the destination at z 25
		// is not.
		GameObject near = Marker("1", 8), dest = Marker("Destination", 25);
		EngineHost.Run(1f);
		Assert.Equal(s.Level.levelPtData[0].obj_CharacterShootPoint.transform.position, s.Level.obj_player.transform.position);
		Assert.Equal(ePLAYER_STATE.Input_Stop, StaticVariables.enum_playerState);
		Assert.True(near.activeSelf);
		Assert.False(dest.activeSelf);

		StealthNavmeshController player = s.Level.obj_player.GetComponent<StealthNavmeshController>();
		// A tap on a marker out of reach is ignored, leaving Input_Stop.
		player.OnTapMovePoint(dest);
		EngineHost.Step(0.02f);
		Assert.Equal(ePLAYER_STATE.Input_Stop, StaticVariables.enum_playerState);

		player.OnTapMovePoint(near);
		EngineHost.Step(0.02f);
		Assert.Equal(ePLAYER_STATE.Input_Move, StaticVariables.enum_playerState);
		// Once the near marker is reached it hides, and the destination, now in reach, shows.
		// Reaching the destination completes the level.
		EngineHost.Run(2f);
		Assert.False(near.activeSelf);
		Assert.True(dest.activeSelf);
		Assert.False(s.UI.scr_LevelCompleted.gameObject.activeSelf);

		player.OnTapMovePoint(dest);
		EngineHost.Run(6f);
		Assert.True(s.UI.scr_LevelCompleted.gameObject.activeSelf);
	}

	/// <summary>
	/// A protect-only Sniper level of two guards, with the character to protect walking three
	/// positions; it carries a PlayerBehaviour as the player prefabs do.
	/// </summary>
	static LevelScene Protect(out ProtectPlayerNavmeshHandler vip)
	{
		LevelScene s = LevelScene.Build(38, eLEVEL_GUN_STATE.Sniper, 2);
		s.Level.mb_IsTargetOnlyProtectPlayer = true;
		GameObject go = LevelScene.Go("Protected", null, new Vector3(5, 0, -2));
		go.SetActive(false);
		go.tag = "PlayerProtect";
		LevelScene.Go("PlayerLookAt", go, new Vector3(5, 1.5f, -2));
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Collider>();
		go.AddComponent<PlayerBehaviour>();
		vip = go.AddComponent<ProtectPlayerNavmeshHandler>();
		vip.mf_DelayAtPosition = 0.5f;
		vip.mt_Positions = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// The positions sit at z 0, 5 and 20 (i squared times 5).
			vip.mt_Positions[i] = LevelScene.Go("ProtectPos" + i, null, new Vector3(5, 0, i * i * 5)).transform;
		}
		go.SetActive(true);
		return s;
	}

	[Fact]
	public void KillingEveryGuardWalksTheProtectedCharacterToItsLastPositionAndCompletes()
	{
		LevelScene s = Protect(out ProtectPlayerNavmeshHandler vip);
		GameObject go = vip.gameObject;
		Assert.True(StaticVariables.sv_levelProtect);

		// Within 6 seconds the character stops at the middle position while two guards live. It
		// reaches the last position only after both die, and the level completes only then.
		EngineHost.Run(6f);
		Assert.Equal(vip.mt_Positions[1].position, go.transform.position);
		Assert.Equal(2, s.Manager._StealthAIObjects.Count);

		foreach (GameObject guard in s.Manager._StealthAIObjects.ToArray())
		{
			guard.GetComponent<AI_PatrollingScript>().HeadShotFunction();
		}
		EngineHost.Run(2.5f);
		Assert.Empty(s.Manager._StealthAIObjects);
		Assert.False(s.UI.scr_LevelCompleted.gameObject.activeSelf);
		EngineHost.Run(5f);
		Assert.Equal(vip.mt_Positions[2].position, go.transform.position);
		Assert.True(s.UI.scr_LevelCompleted.gameObject.activeSelf);
	}

	[Fact]
	public void GuardBulletsWearTheProtectedCharacterDownUntilTheLevelFails()
	{
		LevelScene s = Protect(out ProtectPlayerNavmeshHandler vip);
		s.Bullet.GetComponent<AI_bulletScript>().iBulletHitVal = 25;
		EngineHost.Run(1f);
		AI_PatrollingScript guard = s.Manager._StealthAIObjects[0].GetComponent<AI_PatrollingScript>();
		guard._goBulletPrefab = s.Bullet;
		guard._bulletShot = s.Fx;
		for (int i = 0; i < 4; i++)
		{
			guard.ShootPLAyer();
			Object.FindObjectOfType<AI_bulletScript>().SendMessage("OnTriggerEnter", vip.GetComponent<Collider>());
			EngineHost.Step(0.02f);
			// Each 25-point hit takes a quarter of the life bar, leaving 0.75, 0.5, 0.25 and then
			// 0. The failed screen follows with the killed reason.
			Assert.Equal(0.75f - 0.25f * i, s.UI.img_PlayerLife.fillAmount, 3);
		}
		EngineHost.Run(2.5f);
		Assert.True(s.UI.scr_LevelFailed.gameObject.activeSelf);
		Assert.Equal("Player got Killed..!!", StaticVariables.str_LevelFailedReason);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BulletsTakingTheLifeToZeroKillThePlayerAndFailTheLevelOnce(bool failedBefore)
	{
		LevelScene s = LevelScene.Build(7, eLEVEL_GUN_STATE.Assault, 1);
		EngineHost.Run(0.1f);
		// With isLFCalled already true, the failed screen is expected to stay hidden after the
		// death.
		StaticVariables.isLFCalled = failedBefore;
		GameObject player = s.Level.obj_player;
		for (int i = 0; i < 3; i++)
		{
			GameObject bullet = new GameObject("Bullet");
			bullet.AddComponent<AI_bulletScript>().iBulletHitVal = 40;
			bullet.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
			// 40-point hits leave 0.6, then 0.2, then 0 rather than -0.2, and only the third sets
			// the Animator's Dead flag.
			Assert.Equal(i < 2 ? 0.6f - 0.4f * i : 0f, s.UI.img_PlayerLife.fillAmount, 3);
			Assert.Equal(i == 2, player.GetComponent<Animator>().GetBool("Dead"));
		}
		EngineHost.Run(2.5f);
		Assert.Equal(!failedBefore, s.UI.scr_LevelFailed.gameObject.activeSelf);
		if (!failedBefore)
		{
			Assert.Equal("Player got Killed..!!", StaticVariables.str_LevelFailedReason);
		}
	}
}
