using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// A level scene built in code as the editor lays it out: the managers, the HUD with its result
/// pages and pop-ups, the main camera, the player and enemy prefabs, and the roots of the levels of
/// the selected level's scene. The selected level gets one character point per entry of waves;
/// waves[p] is how many waves point p sends, one soldier each. Build clears the scene first; every
/// Start waits for the first EngineHost.Step, so the caller can still change the level (Level,
/// Manager, the prefabs) before it begins.
/// </summary>
public class LevelScene
{
	public LevelManager Manager;
	public LevelData Level;
	public GameObject[] Levels;
	public InGameUIManager UI;
	public GameTimerHandler Timer;
	public StarRewardsManager Stars;
	public SoundsHandler Sounds;
	public TrainMovement_Script Train;
	public GameObject Fx;
	public GameObject Bullet;

	public static LevelScene Build(int level, eLEVEL_GUN_STATE mode, params int[] waves)
	{
		EngineHost.Clear();
		StaticVariables.iSelectedLevel = level;
		StaticVariables.mGunSelectedState = mode;
		StaticVariables.mPopUpState = ePOPUP_STATE.None;
		StaticVariables.sv_levelProtect = false;
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Stop;
		LevelScene s = new LevelScene();

		Go("Main Camera", null).AddComponent<Camera>().gameObject.tag = "MainCamera";
		Go("ExternalInterface", null).AddComponent<ExternalInterfaceHandler>();
		Go("Achievements", null).AddComponent<AchievmentsHandler>();
		Go("AI_Manager", null).AddComponent<AI_managerScripts>();
		Go("PatrollingManager", null).AddComponent<AI_PatrollingManager>().mfAlertRadius = 10f;
		Go("GamePlayManager", null).AddComponent<GamePlayManager>();
		s.Sounds = Editor<SoundsHandler>("Sounds", null);
		s.Timer = Editor<GameTimerHandler>("GameTimer", null);
		s.Stars = Editor<StarRewardsManager>("StarRewards", null);
		s.Stars._MissionCompletedStatus = new MissionCompletedStatus[]
		{
			new MissionCompletedStatus { str_Mission = "Kill every enemy", mMissionType = eMISSION_TYPE.KillEnemies, i_Target = waves.Sum() },
			new MissionCompletedStatus { str_Mission = "One headshot", mMissionType = eMISSION_TYPE.HeadShots, i_Target = 1 },
			new MissionCompletedStatus { str_Mission = "Stay unseen", mMissionType = eMISSION_TYPE.NotDetected }
		};

		GameObject canvas = Go("Canvas", null);
		s.UI = Editor<InGameUIManager>("HUD", canvas);
		s.UI.scr_LevelCompleted = Editor<LevelCompletedAnimationHandler>("LevelCompleted", canvas);
		s.UI.scr_LevelFailed = Editor<LevelFailedAnimationHandler>("LevelFailed", canvas);
		s.UI.scr_ResumePopUp = Editor<PopUpAnimation>("ResumePopUp", canvas);
		s.UI.scr_Instructions = Editor<InstructionsHandler>("Instructions", canvas);

		GameObject manager = Go("LevelManager", null);
		manager.SetActive(false);
		s.Manager = manager.AddComponent<LevelManager>();
		s.Manager.player_Prefab = new GameObject[] { Player("AssaultPlayer", eLEVEL_GUN_STATE.Assault), Player("StealthPlayer", eLEVEL_GUN_STATE.Stealth), Player("RPGPlayer", eLEVEL_GUN_STATE.RPG), Player("SniperPlayer", eLEVEL_GUN_STATE.Sniper) };
		s.Fx = EngineHost.CreatePrefab("Fx");
		s.Fx.AddComponent<ParticleSystem>();
		s.Bullet = EngineHost.CreatePrefab("Bullet");
		s.Bullet.AddComponent<Rigidbody>();
		s.Bullet.AddComponent<AI_bulletScript>();
		s.Manager.normalAI_Prefab = Soldier(s.Bullet, s.Fx);
		s.Manager.StealthAI_Prefab = Guard();

		List<int> scene = new List<List<int>> { StaticVariables._iTheme1Scene1, StaticVariables._iTheme1Scene2, StaticVariables._iTheme1Scene3, StaticVariables._iTrain, StaticVariables._iTheme2Scene1, StaticVariables._iTheme3Scene1 }.Find(l => l.Contains(level));
		s.Levels = new GameObject[scene.Count];
		for (int i = 0; i < scene.Count; i++)
		{
			s.Levels[i] = Go("Level" + scene[i], null);
			s.Levels[i].SetActive(false);
		}
		s.Manager.obj_Levels = s.Levels;
		GameObject root = s.Levels[scene.IndexOf(level)];
		s.Level = root.AddComponent<LevelData>();
		s.Level.mLevelPlayer = mode;
		s.Level.levelPtData = new LevelPointData[waves.Length];
		for (int p = 0; p < waves.Length; p++)
		{
			LevelPointData pt = new LevelPointData();
			pt.obj_CharacterCreatePoint = Go("CreatePoint" + p, root, new Vector3(1, 0, 10 * p));
			pt.obj_CharacterShootPoint = Go("ShootPoint" + p, root, new Vector3(1, 0, 10 * p + 2));
			pt.scr_Cover = Editor<CoverScript>("Cover" + p, root);
			pt.scr_Cover.f_CoverMaxHealth = 100f;
			pt.scr_Cover.obj_CoverNormal.AddComponent<MeshRenderer>();
			pt.scr_Cover.obj_CoverHit.AddComponent<MeshRenderer>();
			pt.scr_Cover.gameObject.SetActive(true);
			pt.mi_TotalDifferentAIInterval = waves[p];
			pt.obj_enemyPoints = new AICreatePoints[waves[p]];
			for (int w = 0; w < waves[p]; w++)
			{
				AICreatePoints e = new AICreatePoints();
				e.i_AILevel = 1;
				e.i_CreateOrder = w + 1;
				e.m_AI_Type = e_AI_TYPE.AI_Normal;
				e.eCoverState = AICoverState.StandAndShoot;
				e.obj_AiCreatePoint = Go("AIPoint" + p + "_" + w, root, new Vector3(4 * w, 0, 10 * p + 20));
				e.obj_AiMoveToPoint = Go("AIMovePoint" + p + "_" + w, root, new Vector3(4 * w, 0, 10 * p + 16));
				pt.obj_enemyPoints[w] = e;
			}
			s.Level.levelPtData[p] = pt;
		}

		if (mode == eLEVEL_GUN_STATE.TrainAssault)
		{
			s.Train = Editor<TrainMovement_Script>("Train", null);
			s.Train._Player = Player("TrainPlayer", eLEVEL_GUN_STATE.TrainAssault);
			s.Train._ParentPlayer = s.Train.transform;
			s.Train._CreatePoint = s.Train.TrainPart;
			s.Train.SpawnPos = s.Train.TrainPart.transform;
			s.Train.targetPoint = s.Train.TrainPart.transform;
			s.Train.gameObject.SetActive(true);
		}
		foreach (MonoBehaviour c in new MonoBehaviour[] { s.Sounds, s.Timer, s.Stars, s.UI, s.Manager })
		{
			c.gameObject.SetActive(true);
		}
		return s;
	}

	/// <summary>
	/// The level's first frames: LevelManager enables the level, whose LevelData starts (player,
	/// first wave, timer) a frame later.
	/// </summary>
	public static void Begin(float deltaTime = 0.02f)
	{
		EngineHost.Step(deltaTime);
		EngineHost.Step(deltaTime);
	}

	/// <summary>
	/// The live enemies the waves have spawned so far.
	/// </summary>
	public static List<GameObject> Enemies
	{
		get { return AI_managerScripts.Instance.AI_CharactersList; }
	}

	/// <summary>
	/// Headshots every live soldier and waits until they are gone and the next wave is in.
	/// </summary>
	public static void KillWave()
	{
		foreach (GameObject ai in Enemies.ToArray())
		{
			ai.GetComponent<AI_BehaviuorScript>().HeadShotFunction();
		}
		EngineHost.Run(3f);
	}

	public static GameObject Go(string name, GameObject parent, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
		}
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// An inactive object with the component T, its references filled; the caller activates it.
	/// </summary>
	public static T Editor<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Go(name, parent);
		go.SetActive(false);
		return Fill(go.AddComponent<T>());
	}

	/// <summary>
	/// Gives each empty UI, object or audio reference of c a new child object (or clip), as the
	/// editor's references would.
	/// </summary>
	public static T Fill<T>(T c) where T : Component
	{
		GameObject go = c.gameObject;
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
			{
				continue;
			}
			object v = f.GetValue(c);
			System.Array a = v as System.Array;
			if (v != null && (a == null || a.Length > 0))
			{
				continue;
			}
			System.Type t = f.FieldType;
			if (t == typeof(GameObject)) v = Widget(f.Name, go);
			else if (t == typeof(Text)) v = Widget(f.Name, go).GetComponent<Text>();
			else if (t == typeof(Image)) v = Widget(f.Name, go).GetComponent<Image>();
			else if (t == typeof(CanvasGroup)) v = Widget(f.Name, go).GetComponent<CanvasGroup>();
			else if (t == typeof(AudioSource)) v = Widget(f.Name, go).AddComponent<AudioSource>();
			else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name };
			else if (t == typeof(GameObject[])) v = new GameObject[] { Widget(f.Name + "0", go), Widget(f.Name + "1", go), Widget(f.Name + "2", go) };
			else if (t == typeof(AudioClip[])) v = System.Array.ConvertAll(System.Enum.GetNames(typeof(eBGSoundSource)), n => new AudioClip { name = n });
			else continue;
			f.SetValue(c, v);
		}
		return c;
	}

	/// <summary>
	/// A UI element as the result pages use them: a faded, text and image object whose first child
	/// has two children of its own and whose second child is a label.
	/// </summary>
	static GameObject Widget(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<CanvasGroup>();
		go.AddComponent<Text>();
		go.AddComponent<Image>();
		GameObject first = Go("0", go);
		first.AddComponent<Text>();
		Go("0", first);
		Go("1", first);
		Go("1", go).AddComponent<Text>();
		return go;
	}

	/// <summary>
	/// A player prefab of that mode: tagged Player, with a collider and its PlayerLookAt child.
	/// </summary>
	public static GameObject Player(string name, eLEVEL_GUN_STATE mode)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		go.tag = "Player";
		Go("PlayerLookAt", go, new Vector3(0, 1.5f, 0));
		go.AddComponent<Collider>();
		go.AddComponent<Animator>();
		if (mode == eLEVEL_GUN_STATE.Assault || mode == eLEVEL_GUN_STATE.Stealth)
		{
			go.AddComponent<NavMeshAgent>();
		}
		go.AddComponent<PlayerBehaviour>();
		if (mode == eLEVEL_GUN_STATE.Assault)
		{
			go.AddComponent<PlayerNavmeshController>();
		}
		if (mode == eLEVEL_GUN_STATE.Stealth)
		{
			go.AddComponent<StealthNavmeshController>();
		}
		return go;
	}

	/// <summary>
	/// The soldier prefab that AI_Normal points spawn, firing that bullet with that shot effect.
	/// </summary>
	public static GameObject Soldier(GameObject bullet, GameObject fx)
	{
		GameObject go = Enemy("AI_Soldier");
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Animator>();
		go.AddComponent<IKHandler>();
		AI_BehaviuorScript ai = Fill(go.AddComponent<AI_BehaviuorScript>());
		ai._bodyParts.AddComponent<SkinnedMeshRenderer>();
		ai._BodyMaterial = new Material[] { new Material() };
		ai.BulletPrefab = bullet;
		ai._bulletShot = fx;
		return go;
	}

	/// <summary>
	/// An enemy prefab, tagged AI.
	/// </summary>
	public static GameObject Enemy(string name)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		go.tag = "AI";
		return go;
	}

	/// <summary>
	/// The enemy script on go with its references filled, two gun points, that bullet and effect.
	/// </summary>
	public static T Armed<T>(GameObject go, GameObject bullet, GameObject fx) where T : AI_ActionsScript
	{
		T ai = Fill(go.AddComponent<T>());
		ai._goBulletPrefab = bullet;
		ai._bulletShot = fx;
		ai._DroneExplossion = fx;
		ai.GunPoint = new Transform[] { Go("Gun1", go).transform, Go("Gun2", go).transform };
		ai.pmfBulletSpeed = 10f;
		return ai;
	}

	/// <summary>
	/// The drone prefab that AI_Drone points spawn: its parts loose on a blast.
	/// </summary>
	public static GameObject Drone(GameObject bullet, GameObject fx)
	{
		GameObject go = Enemy("AI_Drone");
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody>();
		DroneScript d = Armed<DroneScript>(go, bullet, fx);
		d.MyPathCurve = new AnimationCurve[] { new AnimationCurve(), new AnimationCurve() };
		d.mfSpeedVal = 1f;
		d.mfDelayForShoot = 0.1f;
		d.mpart_droneOnFire = go.AddComponent<ParticleSystem>();
		foreach (GameObject part in d.DroneParts)
		{
			part.AddComponent<Rigidbody>();
		}
		return go;
	}

	/// <summary>
	/// The patrol guard prefab that stealth points spawn, with its eye trigger.
	/// </summary>
	public static GameObject Guard()
	{
		GameObject go = Enemy("AIPatrolling");
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Animator>();
		AI_PatrollingScript ai = Fill(go.AddComponent<AI_PatrollingScript>());
		TriggerDitectionFOrEYE eye = ai._goEyeObj.AddComponent<TriggerDitectionFOrEYE>();
		eye.Eye = ai._goEyeObj;
		eye.Eye.AddComponent<MeshRenderer>();
		return go;
	}
}
