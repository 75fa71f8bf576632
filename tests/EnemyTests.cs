using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// The enemies of jobs 8-19, spawned by a level's first wave from their prefabs through
/// AI_managerScripts, hit through their own hit methods and fired through their fire events.
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so achievement counters such as Ach_Kill read
	/// zero at the start of every test.
	/// </summary>
	public EnemyTests()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Set by each call of Level; the helpers below read it, so they only work after Level has run
	/// in the current test.
	/// </summary>
	static LevelScene s;
	/// <summary>
	/// Bullet is the enemy bullet prefab that Shoot instantiates and Add arms enemies with; Fx is
	/// the one effect prefab handed to guns, sparks and Add.
	/// </summary>
	static GameObject Fx, Bullet;

	/// <summary>
	/// An Assault level whose point 0 sends first an enemy of that type (its move point's children
	/// are its path) and then a soldier; bullets and shot effects are prefabs of their own.
	/// </summary>
	static AICreatePoints Level(e_AI_TYPE type = e_AI_TYPE.AI_Normal, int level = 1, params Vector3[] path)
	{
		s = LevelScene.Build(1, eLEVEL_GUN_STATE.Assault, 2);
		// Fixes the player's bullet damage at 50 for the hit counts below; Robot and the human
		// boss test raise it to 100 after this call.
		StaticVariables.i_Assault_BulletDamage = 50;
		Fx = s.Fx;
		Bullet = s.Bullet;
		AICreatePoints p = s.Level.levelPtData[0].obj_enemyPoints[0];
		p.m_AI_Type = type;
		p.i_AILevel = level;
		p.f_DelayTime = 0.1f;
		foreach (Vector3 at in path)
		{
			LevelScene.Go("Path", p.obj_AiMoveToPoint, at);
		}
		return p;
	}

	static GameObject Root(string name)
	{
		// Enemy roots start with an Animator because the tests read its parameters, such as
		// CoverSide, Fire, IsDead and Dead.
		GameObject go = LevelScene.Enemy(name);
		go.AddComponent<Animator>();
		return go;
	}

	static T Add<T>(GameObject go) where T : AI_ActionsScript
	{
		return LevelScene.Armed<T>(go, Bullet, Fx);
	}

	/// <summary>
	/// A destructible gun on each gun point, as the bosses carry them.
	/// </summary>
	static AI_GunScripts[] Guns(AI_ActionsScript ai, bool robot)
	{
		// One gun per entry in GunPoint, in the same order; GunNo is 1-based, so the gun on
		// GunPoint[0] is number 1.
		AI_GunScripts[] guns = new AI_GunScripts[ai.GunPoint.Length];
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i] = ai.GunPoint[i].gameObject.AddComponent<AI_GunScripts>();
			guns[i].mbRobot = robot;
			guns[i].GunNo = i + 1;
			guns[i]._goGun = LevelScene.Go("Mesh", guns[i].gameObject);
			guns[i]._goParticle = Fx;
			guns[i]._goExlp = Fx;
		}
		return guns;
	}

	static T First<T>()
	{
		// The first enemy the wave spawned; tests read it again after Begin because the prefab set
		// up beforehand is not the spawned copy.
		return LevelScene.Enemies[0].GetComponent<T>();
	}

	static void Repeat(System.Action call, int times)
	{
		for (int i = 0; i < times; i++)
		{
			call();
		}
	}

	static AI_bulletScript[] Bullets()
	{
		// All enemy bullets currently in the scene, so the count rises as enemies fire and falls
		// as bullets expire or hit something.
		return Object.FindObjectsOfType<AI_bulletScript>();
	}

	static AI_bulletScript Shoot(int damage)
	{
		// A bullet made straight from the prefab at the origin with its damage set, for tests that
		// hit targets without an enemy firing.
		AI_bulletScript b = Object.Instantiate(Bullet, Vector3.zero, Quaternion.identity).GetComponent<AI_bulletScript>();
		b.iBulletHitVal = damage;
		return b;
	}

	static AudioSource Effects()
	{
		// The effects source under the sounds object; its lastOneShot is the clip it played last,
		// which the hit tests match by name.
		return s.Sounds.transform.Find("_EffectsSoundssource").GetComponent<AudioSource>();
	}

	static int Score
	{
		get { return StaticVariables._iRewardsInLevel; }
	}

	/// <summary>
	/// Turned about the vertical axis alone, toward the target's spot on its own level.
	/// </summary>
	static void FacesUpright(Component c, Transform target)
	{
		Vector3 to = target.position - c.transform.position;
		// The flattened direction and forward must agree to two decimal places, so any pitch
		// toward a target above or below the enemy fails; the second check rules out tilt and
		// roll.
		Assert.Equal(0f, Vector3.Distance(new Vector3(to.x, 0f, to.z).normalized, c.transform.forward), 2);
		Assert.Equal(0f, Vector3.Distance(Vector3.up, c.transform.up), 2);
	}

	[Fact]
	public void SoldierTakesCoverFiresByLevelAndDiesByHitsOrHeadshot()
	{
		Level(e_AI_TYPE.AI_Normal, 2);
		// The prefab gets a collider before spawning so that the spawned soldier has one to pass
		// into the cover spot's trigger.
		s.Manager.normalAI_Prefab.AddComponent<Collider>();
		// A hard, left-standing cover spot; once the soldier enters its trigger it takes cover at
		// hard level with CoverSide 1, as checked below.
		AI_PositionDetails spot = LevelScene.Go("CoverSpot", null).AddComponent<AI_PositionDetails>();
		spot.ePosState = PosState.LeftStandCover;
		spot.eAiLevelState = AilevelState.Hard;
		LevelScene.Begin();
		AI_BehaviuorScript ai = First<AI_BehaviuorScript>();
		spot.SendMessage("OnTriggerEnter", ai.GetComponent<Collider>());
		EngineHost.Run(4f);
		Assert.Equal(AIState.Cover, ai._mAiState);
		Assert.Equal(AI_LevelState.Hard, ai._mAiLevelState);
		Assert.InRange(Vector3.Distance(new Vector3(0, 0, 16), ai.transform.position), 0f, 0.6f);
		Assert.Equal(1, ai.GetComponent<Animator>().GetInteger("CoverSide"));

		// At level 2 the first four calls fire nothing and the fifth fires one bullet of 6 damage.
		Repeat(ai.ShootPLAyer, 4);
		Assert.Empty(Bullets());
		ai.ShootPLAyer();
		Assert.Equal(6, Assert.Single(Bullets()).iBulletHitVal);

		// Each hit takes a quarter of the bar here: three hits leave 1 - 3 × 0.25 = 0.25, and the
		// fourth kills the soldier and clears its AI state.
		Repeat(ai.OnUpdateHealthCount, 3);
		Assert.Equal(0.25f, ai.ImLifeBar.fillAmount);
		ai.OnUpdateHealthCount();
		Assert.False(ai.mbalive);
		Assert.Equal(AIState.None, ai._mAiState);
		// The score reads 100 after the kill and this headshot call on the dead soldier; the
		// headshot count of 1 at the end shows that only the later headshot on a living soldier
		// counted.
		ai.HeadShotFunction();
		Assert.Equal(100, Score);
		// 2.6 s is enough for the body to be destroyed; == null holds for a destroyed object
		// through the engine's equality, as in Unity.
		EngineHost.Run(2.6f);
		Assert.True(ai == null);
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_Kill"));

		// The point's second enemy, the soldier, is then the only one left; a headshot kill raises
		// the score by 75 (from 100 to 175) and the kill counter to 2.
		AI_BehaviuorScript next = Assert.Single(LevelScene.Enemies).GetComponent<AI_BehaviuorScript>();
		next.HeadShotFunction();
		EngineHost.Run(0.2f);
		Assert.Equal(175, Score);
		Assert.Equal(1, StaticVariables._iHeadShotsCount);
		Assert.Equal(2, PlayerPrefs.GetInt("Ach_Kill"));
	}

	[Fact]
	public void SoldierDamageIsCappedAt12AndOneKilledFromTheTestMenuFiresNoMore()
	{
		Level(e_AI_TYPE.AI_Normal, 5);
		LevelScene.Begin();
		EngineHost.Step(0.02f);
		AI_BehaviuorScript ai = First<AI_BehaviuorScript>();
		// At level 5, three calls already fire a bullet, and its damage is 12, the cap named in
		// the test.
		Repeat(ai.ShootPLAyer, 3);
		Assert.Equal(12, Assert.Single(Bullets()).iBulletHitVal);

		// TriggerPress kills the soldier outright; the three calls after it add no bullet, so the
		// single bullet is still the earlier shot.
		ai.TriggerPress();
		Assert.False(ai.mbalive);
		Repeat(ai.ShootPLAyer, 3);
		Assert.Single(Bullets());
	}

	[Fact]
	public void DroneFliesInFiresPairsAndDies()
	{
		AICreatePoints p = Level(e_AI_TYPE.AI_Drone);
		// The drone prefab replaces the manager's default before Begin so that the wave spawns it.
		s.Manager.DroneAI_Prefab = LevelScene.Drone(Bullet, Fx);
		LevelScene.Begin();
		DroneScript d = First<DroneScript>();
		int most = 0;
		// 200 steps of 0.02 s make 4 s; at every step the live bullets come in pairs of 5 damage
		// each, and at least one pair appears.
		for (int frame = 0; frame < 200; frame++)
		{
			EngineHost.Step(0.02f);
			AI_bulletScript[] shots = Bullets();
			Assert.Equal(0, shots.Length % 2);
			Assert.All(shots, b => Assert.Equal(5, b.iBulletHitVal));
			most = System.Math.Max(most, shots.Length);
		}
		Assert.True(most >= 2);
		// By then the drone has flown to within 3 units of its move point.
		Assert.InRange(Vector3.Distance(p.obj_AiMoveToPoint.transform.position, d.transform.position), 0f, 3f);

		// One hit halves the bar; two more set the drone on fire and bring the score to 90.
		d.OnUpdateHealthCount();
		Assert.Equal(0.5f, d.ImLifeBar.fillAmount);
		Repeat(d.OnUpdateHealthCount, 2);
		Assert.True(d.mpart_droneOnFire.isPlaying);
		Assert.Equal(90, Score);
		// 2.1 s later the drone has left the enemy list and counted Ach_Drone, but its object
		// lasts until about a second after that.
		EngineHost.Run(2.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_Drone"));
		Assert.DoesNotContain(d.gameObject, LevelScene.Enemies);
		EngineHost.Run(1f);
		Assert.True(d == null);
	}

	[Fact]
	public void HelicopterGunnerFiresOnceTheDoorOpensAndItsDeathBreaksTheHelicopterUp()
	{
		Level(e_AI_TYPE.AI_Helicopter);
		GameObject heli = Root("Helicopter");
		// The gunner sits on a child of the helicopter, which is why it is read back as child 0 of
		// the spawned copy.
		GameObject seat = LevelScene.Go("Gunner", heli);
		seat.AddComponent<Animator>();
		seat.AddComponent<IKHandler>();
		Add<AI_ChopperScripts>(seat)._mAiLevelState = AI_LevelState.Easy;
		ChopperScript c = Add<ChopperScript>(heli);
		c.mpart_onFire = heli.AddComponent<ParticleSystem>();
		c.MyPathCurve = new AnimationCurve[] { new AnimationCurve() };
		c.mfSpeedVal = 1f;
		s.Manager.Helicopter_AI_Prefab = heli;
		LevelScene.Begin();
		c = First<ChopperScript>();
		AI_ChopperScripts gunner = c.transform.GetChild(0).GetComponent<AI_ChopperScripts>();
		// The gunner's shots wait on the helicopter's mbshoot, which is set within 1.5 s of
		// flight: seven calls fire nothing before it and exactly one bullet after it.
		Repeat(gunner.ChopperShootPLAyer, 7);
		Assert.Empty(Bullets());
		EngineHost.Run(1.5f);
		Assert.True(c.mbshoot);
		Repeat(gunner.ChopperShootPLAyer, 7);
		Assert.Single(Bullets());

		// Two hits kill the gunner; one step later the helicopter burns, leaves the enemy list,
		// gives each part a Rigidbody and counts Ach_Chopper.
		Repeat(gunner.OnUpdateHealthCount, 2);
		EngineHost.Step(0.02f);
		Assert.True(c.mpart_onFire.isPlaying);
		Assert.DoesNotContain(c.gameObject, LevelScene.Enemies);
		Assert.All(c.ChopperParts, part => Assert.NotNull(part.GetComponent<Rigidbody>()));
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_Chopper"));
		// The 250 reward arrives within 2.1 s while the wreck remains; the wreck is destroyed
		// within the following second.
		EngineHost.Run(2.1f);
		Assert.Equal(250, Score);
		Assert.False(c == null);
		EngineHost.Run(1f);
		Assert.True(c == null);
	}

	[Fact]
	public void HelicopterBossLosesItsGunsOneByOneAndDies()
	{
		// Level 2, with one path point 5 units up at z 16 for the boss to fly to.
		Level(e_AI_TYPE.AI_HelicopterBoss, 2, new Vector3(0, 5, 16));
		GameObject go = Root("HelicopterBoss");
		testFlight f = Add<testFlight>(go);
		f.mfDelayForShoot = 0.1f;
		Guns(f, false);
		s.Manager.HelicopterBoss_AI_Prefab = go;
		LevelScene.Begin();
		EngineHost.Step(0.02f);
		f = First<testFlight>();
		// It fires only once it has turned to face the player, from one loop: a shot every ten
		// ticks of 0.1 s.
		EngineHost.Run(8f);
		Assert.Empty(Bullets());
		EngineHost.Run(6f);
		Assert.InRange(Bullets().Length, 4, 7);
		AI_GunScripts first = f.GunPoint[0].GetComponent<AI_GunScripts>(), second = f.GunPoint[1].GetComponent<AI_GunScripts>();
		// The third hit finds the gun spent and counts for nothing.
		Repeat(first.ChopperBossGunDIstroying, 3);
		// Two hits destroy the first gun, remove it from GunPointList and leave 0.8 of the boss's
		// bar.
		Assert.Single(f.GunPointList);
		Assert.Equal(0.8f, f.ImLifeBar.fillAmount, 3);
		// Destroying the second gun the same way empties the list and kills the boss: 7500 is paid
		// within 2.2 s, its parts get Rigidbodies, and it is destroyed a second later.
		Repeat(second.ChopperBossGunDIstroying, 2);
		Assert.Empty(f.GunPointList);
		EngineHost.Run(2.2f);
		Assert.Equal(7500, Score);
		Assert.DoesNotContain(f.gameObject, LevelScene.Enemies);
		Assert.All(f.ChopperParts, part => Assert.NotNull(part.GetComponent<Rigidbody>()));
		EngineHost.Run(1f);
		Assert.True(f == null);
	}

	[Fact]
	public void BossChopperLosesLifeAndDies()
	{
		Level();
		GameObject go = Root("BossChopper");
		// A Rigidbody on the prefab lets the test see the boss turn non-kinematic when it dies.
		go.AddComponent<Rigidbody>();
		BossChopper_Script b = Add<BossChopper_Script>(go);
		b.MyPathCurve = new AnimationCurve[] { new AnimationCurve() };
		b.mfSpeedVal = 1f;
		// Starts at 500 life, with its gun list filled by hand from its gun points.
		b.mfCurrrentLife = 500f;
		b.GunPointList = new List<Transform>(b.GunPoint);
		LevelScene.Begin();
		Transform start = LevelScene.Go("Start", null, new Vector3(0, 5, 30)).transform;
		Transform end = LevelScene.Go("End", null, new Vector3(0, 5, 16)).transform;
		// This boss is not taken from the wave: it is instantiated at Start and given its start,
		// end and single path point by hand.
		b = Object.Instantiate(go, start.position, start.rotation).GetComponent<BossChopper_Script>();
		b.mtStartPos = start;
		b.mtEndpos = end;
		b.PathPoint = new Transform[] { end };
		// Hovering, it locks on once: its two loops fire a bullet every 12 s.
		EngineHost.Run(6f);
		Assert.InRange(Bullets().Length, 0, 1);
		// Two hits leave 0.8 of the bar; eight more, ten in all, kill the boss, a step later its
		// body is under physics, and it is destroyed within 1.6 s.
		Repeat(b.OnUpdateHealthCount, 2);
		Assert.Equal(0.8f, b.ImLifeBar.fillAmount, 3);

		Repeat(b.OnUpdateHealthCount, 8);
		EngineHost.Step(0.02f);
		Assert.False(b.GetComponent<Rigidbody>().isKinematic);
		EngineHost.Run(1.6f);
		Assert.True(b == null);
	}

	/// <summary>
	/// A robot boss with two guns, spawned and started, whose path is one point 4 units ahead.
	/// </summary>
	static AI_RobotScript Robot()
	{
		Level(e_AI_TYPE.AI_RobotBoss, 1, new Vector3(0, 0, 16));
		// The robot tests hit with 100 damage instead of the 50 set by Level.
		StaticVariables.i_Assault_BulletDamage = 100;
		GameObject go = Root("Robot");
		go.AddComponent<NavMeshAgent>();
		AI_RobotScript r = Add<AI_RobotScript>(go);
		r._bulletSpark = Fx;
		// Both side effects start hidden so that the test can see each one switch on when its gun
		// is destroyed.
		r.leftSideEffect.SetActive(false);
		r.RightSideEffect.SetActive(false);
		Guns(r, true);
		foreach (GameObject part in r.RobotParts)
		{
			part.AddComponent<Rigidbody>();
		}
		s.Manager.ROBOT_Boss_AI_Prefab = go;
		LevelScene.Begin();
		EngineHost.Step(0.02f);
		return First<AI_RobotScript>();
	}

	[Fact]
	public void RobotBossLosesItsGunsOneByOneThenItsBodyAndDies()
	{
		AI_RobotScript r = Robot();
		AI_GunScripts first = r.GunPoint[0].GetComponent<AI_GunScripts>(), second = r.GunPoint[1].GetComponent<AI_GunScripts>();
		// The body takes no damage while a gun is left.
		r.RobortLifeReduce();
		Assert.Equal(500f, r.mfCurrrentLife);
		// Two hits destroy each gun; the first gun lights the left side effect, the second the
		// right, and with both gone the body's life stands at 100.
		Repeat(first.RedusingGunLife, 2);
		Assert.Single(r.GunPointList);
		Assert.True(r.leftSideEffect.activeSelf);
		Repeat(second.RedusingGunLife, 2);
		Assert.Empty(r.GunPointList);
		Assert.True(r.RightSideEffect.activeSelf);
		Assert.Equal(100f, r.mfCurrrentLife, 3);

		// It sets off along its path after 5 s and dies on the way.
		EngineHost.Run(5.2f);
		// No frame passes between the two hits, so died is where the robot is when the second hit
		// kills it; 0.6 s later it has not moved from there.
		r.RobortLifeReduce();
		Vector3 died = r.transform.position;
		r.RobortLifeReduce();
		Assert.Equal(3500, Score);
		EngineHost.Run(0.6f);
		Assert.Equal(died, r.transform.position);
		Assert.DoesNotContain(r.gameObject, LevelScene.Enemies);
		// The robot is destroyed within a further 2.5 s.
		EngineHost.Run(2.5f);
		Assert.True(r == null);
	}

	[Fact]
	public void RobotFiresFromOneLoopTurnsUprightAndHoldsFireInAPause()
	{
		AI_RobotScript r = Robot();
		// The player is moved 10 units aside and 5 up, so facing it upright needs a turn about the
		// vertical axis alone, with no pitch.
		r.T_aiTarget.position = new Vector3(10, 5, 16);
		// Its checks at 5, 10 and 15 s each count as an arrival; it still fires one pair every
		// 0.3 s, each gone after 1 s.
		EngineHost.Run(16f);
		Assert.InRange(Bullets().Length, 2, 8);
		FacesUpright(r, r.T_aiTarget);
		// A pause stops new pairs, and 1.1 s outlasts the 1 s each bullet lives, so the list
		// empties.
		StaticVariables.mPopUpState = ePOPUP_STATE.Pause;
		EngineHost.Run(1.1f);
		Assert.Empty(Bullets());
	}

	[Fact]
	public void HumanBossFiresLosesLifeAndDies()
	{
		Level(e_AI_TYPE.AI_HumanBoss, 1, new Vector3(0, 0, 16));
		StaticVariables.i_Assault_BulletDamage = 100;
		GameObject go = Root("HumanBoss");
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<IK_BossHandler>();
		Add<AI_BossScript>(go);
		s.Manager.HumanBoss_AI_Prefab = go;
		LevelScene.Begin();
		AI_BossScript b = First<AI_BossScript>();
		// A pause holds it still on its way.
		EngineHost.Run(5.5f);
		Vector3 on = b.transform.position;
		StaticVariables.mPopUpState = ePOPUP_STATE.Pause;
		EngineHost.Run(0.5f);
		Assert.Equal(on, b.transform.position);
		StaticVariables.mPopUpState = ePOPUP_STATE.InGame;
		EngineHost.Run(3.5f);
		// By 9.5 s (5.5 + 0.5 paused + 3.5) the boss has arrived and fires bullets of 3 damage.
		Assert.True(b.mbShoot);
		Assert.All(Bullets(), x => Assert.Equal(3, x.iBulletHitVal));
		Assert.NotEmpty(Bullets());

		// Its later arrivals start no second loop of a shot every 0.1 s, each gone after 1 s; it
		// turns upright to a player off to the side and holds fire in a pause.
		b.T_aiTarget.position = b.transform.position + new Vector3(10, 5, 0);
		// One loop firing every 0.1 s, with each bullet gone after 1 s, keeps at most about ten
		// alive, hence the range of 1 to 10.
		EngineHost.Run(12f);
		Assert.True(b.mbShoot);
		Assert.InRange(Bullets().Length, 1, 10);
		FacesUpright(b, b.T_aiTarget);
		StaticVariables.mPopUpState = ePOPUP_STATE.Pause;
		// 1.1 s paused outlasts each bullet's 1 s, so an empty list means the pause stopped new
		// shots.
		EngineHost.Run(1.1f);
		Assert.Empty(Bullets());
		StaticVariables.mPopUpState = ePOPUP_STATE.InGame;

		// Each hit takes a fifth here: four hits leave 1 - 4 × 0.2 = 0.2, the fifth starts the
		// death animation, and after the headshot the score reads 15000 within 2.1 s.
		Repeat(b.OnUpdateHealthCount, 4);
		Assert.Equal(0.2f, b.ImLifeBar.fillAmount, 3);
		b.OnUpdateHealthCount();
		Assert.True(b.GetComponent<Animator>().GetBool("IsDead"));
		b.Headshot();
		EngineHost.Run(2.1f);
		Assert.Equal(15000, Score);
		Assert.DoesNotContain(b.gameObject, LevelScene.Enemies);
		EngineHost.Run(1f);
		Assert.True(b == null);
	}

	[Fact]
	public void GuardDeathAlertsTheBodyguardBossGroup()
	{
		// Three path points; once alerted, the boss runs to the last one, (4, 0, 8).
		Level(e_AI_TYPE.AI_BodyGuard, 1, new Vector3(0, 0, 16), new Vector3(4, 0, 16), new Vector3(4, 0, 8));
		GameObject boss = Root("BodyGuardBoss");
		boss.tag = "Boss";
		boss.AddComponent<NavMeshAgent>();
		boss.AddComponent<BossGuardScript>();
		GameObject guard = Root("BodyGuard");
		guard.AddComponent<NavMeshAgent>();
		Add<AI_BodyguardScript>(guard);
		s.Manager.BodyGurad_Boss_AI_Prefab = boss;
		s.Manager.BodyGurad_AI_Prefab = guard;
		LevelScene.Begin();
		EngineHost.Step(0.02f);
		BossGuardScript b = First<BossGuardScript>();
		// Four guards are spawned with the boss; a guard's life bar stays hidden until the group
		// is alerted.
		List<AI_BodyguardScript> guards = b.myGuards.ConvertAll(g => g.GetComponent<AI_BodyguardScript>());
		Assert.Equal(4, guards.Count);
		Assert.False(guards[1].ImLifeBar.enabled);

		// Killing one guard alerts the other three: their bars show, they fire, and the boss runs
		// at speed 5 to the last path point.
		guards[0].DeathAnimation();
		Assert.True(guards[0]._isDead);
		Assert.False(guards[0].GetComponent<Animator>().GetBool("Fire"));
		for (int i = 1; i < 4; i++)
		{
			Assert.True(guards[i].ImLifeBar.enabled);
			Assert.True(guards[i].GetComponent<Animator>().GetBool("Fire"));
		}
		NavMeshAgent run = b.GetComponent<NavMeshAgent>();
		Assert.Equal(5f, run.speed);
		Assert.Equal(0f, Vector3.Distance(new Vector3(4, 0, 8), run.destination), 3);

		// Alerted, the guards standing at their end markers turn upright to the player, not to
		// the markers' rotation.
		Transform player = guards[1].T_aiTarget;
		// The player is placed 8 up and well to the side, so only a pure turn about the vertical
		// axis passes, checked 3 s after the alert.
		player.position = new Vector3(20, 8, 16);
		EngineHost.Run(3f);
		for (int i = 1; i < 4; i++)
		{
			FacesUpright(guards[i], player);
		}
	}

	[Fact]
	public void JeepDrivesItsWaypointsItsShooterFiresInRangeAndItBlowsUpWhenHeDies()
	{
		// Two waypoints ending at (6, 0, 12), which the jeep reaches within 3 s at speed 8.
		Level(e_AI_TYPE.AI_Jeep_WithPlayerShoot, 1, new Vector3(0, 0, 12), new Vector3(6, 0, 12));
		GameObject go = Root("Jeep");
		go.AddComponent<NavMeshAgent>();
		GameObject seat = LevelScene.Go("AI_JeepArmy", go);
		seat.AddComponent<Animator>();
		seat.AddComponent<IKHandler>();
		AI_JeepArmy army = Add<AI_JeepArmy>(seat);
		army._mAiState = AIState.Cover;
		army.PlayerShootingDistance = 5f;
		JeepMovement_Script j = LevelScene.Fill(go.AddComponent<JeepMovement_Script>());
		j.MfSpeed = 8f;
		foreach (GameObject tyre in j.Tyre)
		{
			tyre.AddComponent<Rigidbody>().isKinematic = true;
		}
		s.Manager.Jeep_MoveShoot_AI_Prefab = go;
		LevelScene.Begin();
		j = First<JeepMovement_Script>();
		army = j.transform.GetChild(0).GetComponent<AI_JeepArmy>();
		EngineHost.Run(3f);
		Assert.InRange(Vector3.Distance(new Vector3(6, 0, 12), j.transform.position), 0f, 0.01f);
		// With a range of 5, seven calls fire nothing; once the range is 20 and a step has passed,
		// seven calls fire one bullet, so firing depends on the player being within
		// PlayerShootingDistance.
		Repeat(army.ChopperShootPLAyer, 7);
		Assert.Empty(Bullets());
		army.PlayerShootingDistance = 20f;
		EngineHost.Step(0.02f);
		Repeat(army.ChopperShootPLAyer, 7);
		Assert.Single(Bullets());

		// Three hits kill the shooter and end the jeep: it stops being alive, pays 200 and counts
		// Ach_Jeep; 1.6 s later the tyres are unparented and the body is under physics, and it is
		// gone 0.5 s after that.
		Repeat(army.OnUpdateHealthCount, 3);
		Assert.False(j.mbAlive);
		Assert.Equal(200, Score);
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_Jeep"));
		EngineHost.Run(1.6f);
		Assert.Null(j.Tyre[0].transform.parent);
		Assert.False(j.GetComponent<Rigidbody>().isKinematic);
		Assert.DoesNotContain(j.gameObject, LevelScene.Enemies);
		EngineHost.Run(0.5f);
		Assert.True(j == null);
	}

	static AICreatePoints Beside(AICreatePoints p, float x)
	{
		// A create point x units across at z 20, whose move point lies 4 units nearer at z 16,
		// with create order 1 and the same type as p.
		AICreatePoints q = new AICreatePoints { m_AI_Type = p.m_AI_Type, i_CreateOrder = 1 };
		q.obj_AiCreatePoint = LevelScene.Go("At", null, new Vector3(x, 0, 20));
		q.obj_AiMoveToPoint = LevelScene.Go("To", null, new Vector3(x, 0, 16));
		return q;
	}

	[Fact]
	public void PatrolEyeSeesAStandingPlayerAndAGuardDeathAlertsItsNeighbours()
	{
		AICreatePoints a = Level(e_AI_TYPE.AI_Patrol);
		s.Manager.StealthAI_Prefab.GetComponent<AI_PatrollingScript>().mi_AILevel = 1;
		LevelPointData pt = s.Level.levelPtData[0];
		// Four points: the patrol, one 3 units to its side, one 30 units away, and the wave's
		// soldier.
		pt.obj_enemyPoints = new AICreatePoints[] { a, Beside(a, 3f), Beside(a, 30f), pt.obj_enemyPoints[1] };
		LevelScene.Begin();
		EngineHost.Run(0.5f);
		AI_PatrollingScript[] g = LevelScene.Enemies.ConvertAll(e => e.GetComponent<AI_PatrollingScript>()).ToArray();
		// A headshot on the first guard pays 100 and alerts only the near neighbour: the guard 3
		// units away is alerted with its eye hidden and fires 0.1 s later, and the one 30 units
		// away is not alerted.
		g[0].HeadShotFunction();
		Assert.Equal(100, Score);
		Assert.True(g[1].MbAlert);
		Assert.False(g[1]._goEyeObj.activeSelf);
		Assert.False(g[2].MbAlert);
		EngineHost.Run(0.1f);
		Assert.True(g[1].GetComponent<Animator>().GetBool("Fire"));

		TriggerDitectionFOrEYE eye = g[2]._goEyeObj.GetComponent<TriggerDitectionFOrEYE>();
		Collider player = s.Level.obj_player.GetComponent<Collider>();
		// The eye ignores a moving player and reacts to one standing still, alerting the guard and
		// flagging the player as detected, while the popup state reads None.
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Move;
		eye.SendMessage("OnTriggerEnter", player);
		Assert.False(g[2].MbAlert);
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Stop;
		eye.SendMessage("OnTriggerEnter", player);
		Assert.True(g[2].MbAlert);
		Assert.True(g[2].GetComponent<Animator>().GetBool("Fire"));
		Assert.True(StaticVariables.isPlayerDetected);
		Assert.Equal(ePOPUP_STATE.None, StaticVariables.mPopUpState);
	}

	[Fact]
	public void InProtectModeTheEyeWatchesTheProtectedCharacterAndOffersNoResume()
	{
		Level(e_AI_TYPE.AI_Patrol);
		LevelScene.Begin();
		// Set after Begin, protect mode makes the eye ignore the player's collider and react to
		// one tagged PlayerProtect, leaving the popup state at InGame.
		StaticVariables.sv_levelProtect = true;
		AI_PatrollingScript g = First<AI_PatrollingScript>();
		TriggerDitectionFOrEYE eye = g._goEyeObj.GetComponent<TriggerDitectionFOrEYE>();
		eye.SendMessage("OnTriggerEnter", s.Level.obj_player.GetComponent<Collider>());
		Assert.False(g.MbAlert);

		GameObject protect = LevelScene.Go("Protect", null);
		protect.tag = "PlayerProtect";
		eye.SendMessage("OnTriggerEnter", protect.AddComponent<Collider>());
		Assert.True(g.MbAlert);
		Assert.Equal(ePOPUP_STATE.InGame, StaticVariables.mPopUpState);
	}

	[Fact]
	public void CivilianWalksDiesInOneHitAndMarksCiviliansKilled()
	{
		Level(e_AI_TYPE.AI_Civilians, 1, new Vector3(0, 0, 16), new Vector3(5, 0, 16));
		GameObject go = Root("Civilian");
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<AI_CivilianScript>();
		s.Manager.Civilians_AI_Prefab = go;
		LevelScene.Begin();
		EngineHost.Run(1f);
		AI_CivilianScript c = Object.FindObjectOfType<AI_CivilianScript>();
		// After 1 s the civilian has walked below z 19.5, and no civilian counts as killed yet.
		Assert.True(c.transform.position.z < 19.5f);
		Assert.False(StaticVariables.isCiviliansKilled);

		// One hit kills it, setting isCiviliansKilled and the Dead flag; it is destroyed within
		// 1.1 s.
		c.OnUpdateHealthCount();
		Assert.True(StaticVariables.isCiviliansKilled);
		Assert.True(c.GetComponent<Animator>().GetBool("Dead"));
		EngineHost.Run(1.1f);
		Assert.True(c == null);
	}

	[Fact]
	public void EnemyBulletsWearTheCoverDownToItsBrokenMesh()
	{
		Level();
		LevelScene.Begin();
		EngineHost.Run(0.1f);
		CoverScript cover = s.Level.levelPtData[0].scr_Cover;
		// The collider goes on the cover's intact mesh, the object the bullets are sent into.
		Collider wall = cover.obj_CoverNormal.AddComponent<Collider>();
		// Each 40-damage hit lowers the shown figure by 40 points, from 60 to 20; the third hit
		// would go below zero and shows 0 %.
		string[] shown = { "60 %", "20 %", "0 %" };
		for (int shot = 0; shot < 3; shot++)
		{
			AI_bulletScript b = Shoot(40);
			b.SendMessage("OnTriggerEnter", wall);
			EngineHost.Step(0.02f);
			Assert.True(b == null);
			Assert.Equal(shown[shot], cover.UI_CoverText.text);
		}
		// At zero the intact mesh is swapped for the broken one, and the hit-cover sound is the
		// last one played.
		Assert.True(cover.obj_CoverHit.activeSelf);
		Assert.False(cover.obj_CoverNormal.activeSelf);
		Assert.Equal("_HitCover", Effects().lastOneShot.name);
	}

	[Fact]
	public void BulletHurtsThePlayerButPassesOtherObjects()
	{
		Level();
		LevelScene.Begin();
		PlayerBehaviour player = s.Level.obj_player.GetComponent<PlayerBehaviour>();
		AI_bulletScript b = Shoot(12);
		// Hitting an enemy's collider leaves the bullet alive a step later; hitting the player's
		// collider destroys it and deals its 12 damage, leaving the player at 88.
		b.SendMessage("OnTriggerEnter", LevelScene.Enemies[0].AddComponent<Collider>());
		EngineHost.Step(0.02f);
		Assert.False(b == null);

		b.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		EngineHost.Step(0.02f);
		Assert.True(b == null);
		Assert.Equal(88f, player.mf_PlayerCurrentLife);
		Assert.Equal("_HitPlayer", Effects().lastOneShot.name);
	}
}
