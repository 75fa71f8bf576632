/*
 * Spawns every kind of enemy and keeps the list of live ones so the level knows when all are dead.
 * Each Create method instantiates a prefab, adds it to AI_CharactersList, names it with a running
 * counter, configures the prefab's own script and sets isCallLevelManager. Enemies remove
 * themselves from the list when they die. Once the list is empty after at least one spawn, Update
 * calls LevelManager.OnAllAIKilled a single time and resets the counter. Other scripts reach the
 * manager through the static Instance, which is set while it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_managerScripts : MonoBehaviour {

	/// <summary>
	/// Assigned on enable and cleared on disable, so it is null whenever no enabled manager exists.
	/// </summary>
	public static AI_managerScripts Instance;
	public int createdPlayerCount;
	void OnEnable()
	{
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;
	}

	[Space]
	[Header("AI_ListComponent")]
	public List<GameObject> AI_CharactersList;
	/// <summary>
	/// Set by each spawn and cleared on report, so an empty list before any spawn, or after the
	/// report, triggers nothing.
	/// </summary>
	bool isCallLevelManager;
	void Update ()
	{
		if (AI_CharactersList.Count == 0 && isCallLevelManager) {
			isCallLevelManager = false;
			createdPlayerCount = 0;
			// The counter resets here, so names restart from 0 for the next wave.
			LevelManager.Instance.OnAllAIKilled ();
		}
	}

	// This will spawn AI with COver Point
	public void CreateAIFunction(GameObject AIPrefab, Transform _stPos, Transform coverPoint, int AiLevel, AICoverState eCoverState)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, Quaternion.identity);
		AI_CharactersList.Add (AI_Player);
        // Soldiers are scaled to 1.2 times the prefab size; no other spawn changes scale.
        AI_Player.transform.localScale = Vector3.one * 1.2f;
		AI_Player.name  = "AI_Soldier"+createdPlayerCount;
		AI_Player.GetComponent<AI_BehaviuorScript> ().mi_AILevel = AiLevel;
		AI_Player.GetComponent<AI_BehaviuorScript> ().txt_AILevel.text  = "" + AiLevel;
		AI_Player.GetComponent<AI_BehaviuorScript> ()._Maicoverstate = eCoverState;
		// The alert coroutine runs on the manager, with a random start delay between 0.5 and 2
		// seconds.
		StartCoroutine(AI_Player.GetComponent<AI_BehaviuorScript> ().DelayOnAlert(Random.Range(0.5f,2f),coverPoint));
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	// This is for drone machines
	public void CreateDroneAIFunction(GameObject AIPrefab, Transform _stPos, Transform _endPoint, int AiLevel, float delayToStartMovement)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, Quaternion.identity);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "Drone"+createdPlayerCount;
		AI_Player.GetComponent<DroneScript> ().mi_AILevel = AiLevel;
		// Drone life grows with level: level 3 gives 300.
		AI_Player.GetComponent<DroneScript> ().mfLifeTIme = 100 * AiLevel;
		AI_Player.GetComponent<DroneScript> ().mtStartPos = _stPos;
		AI_Player.GetComponent<DroneScript> ().mtEndpos =  _endPoint;
		StartCoroutine(AI_Player.GetComponent<DroneScript> ().DelayOnAlert(delayToStartMovement));
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreatePatrollingAI(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, Quaternion.identity);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIPatrolling_"+createdPlayerCount;
		AI_Player.GetComponent<AI_PatrollingScript> ().mtStartPos = _stPos.transform;
		AI_Player.GetComponent<AI_PatrollingScript> ().mtEndPos   = _endPoint.transform;
		AI_Player.GetComponent<AI_PatrollingScript> ().mfPatrollingDelay = delayToStartMovement;
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateTruck(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AITruck_"+createdPlayerCount;
		List<Transform> _TrukMoveList = new List<Transform>();
		// The end point's children become waypoints in hierarchy order, so the jeep visits them as
		// they are ordered in the scene.
		for (int i = 0; i < _endPoint.childCount; i++) {
			_TrukMoveList.Add (_endPoint.GetChild (i));
		}
		AI_Player.GetComponent<JeepMovement_Script> ().m_TargetList = _TrukMoveList;
		AI_Player.GetComponent<JeepMovement_Script> ().f_StartDelay = delayToStartMovement;
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateJeep(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIJeep_"+createdPlayerCount;
		List<Transform> _TrukMoveList = new List<Transform>();
		for (int i = 0; i < _endPoint.childCount; i++) {
			_TrukMoveList.Add (_endPoint.GetChild (i));
		}
		AI_Player.GetComponent<JeepMovement_Script> ().m_TargetList = _TrukMoveList;
		AI_Player.GetComponent<JeepMovement_Script> ().f_StartDelay = delayToStartMovement;
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateJeepMoveShoot(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement, int level)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIJeep_"+createdPlayerCount;
		List<Transform> _TrukMoveList = new List<Transform>();
		for (int i = 0; i < _endPoint.childCount; i++) {
			_TrukMoveList.Add (_endPoint.GetChild (i));
		}
		AI_Player.GetComponent<JeepMovement_Script> ().m_TargetList = _TrukMoveList;
		AI_Player.GetComponent<JeepMovement_Script> ().f_StartDelay = delayToStartMovement;
		// The level must be set before SetAiConfigurationFunction runs, since the gunner on the
		// jeep's first child is configured from it.
		AI_Player.transform.GetChild (0).gameObject.GetComponent<AI_JeepArmy> ().mi_AILevel = level;
		AI_Player.transform.GetChild (0).gameObject.GetComponent<AI_JeepArmy> ().SetAiConfigurationFunction ();
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateJeepTrain(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement, int level)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIJeep_"+createdPlayerCount;
		List<Transform> _TrukMoveList = new List<Transform>();
		// The train gets the end point itself as its only target, not its children.
		_TrukMoveList.Add (_endPoint );
		AI_Player.GetComponent<JeepMovement_Script> ().m_TargetList = _TrukMoveList;
		AI_Player.GetComponent<JeepMovement_Script> ().f_StartDelay = delayToStartMovement;
		AI_Player.transform.GetChild (0).gameObject.GetComponent<AI_JeepArmy> ().mi_AILevel = level;
		AI_Player.transform.GetChild (0).gameObject.GetComponent<AI_JeepArmy> ().SetAiConfigurationFunction ();
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateAIBossRobot(GameObject AIPrefab, Transform _stPos, Transform _endPointParent, float delayToStartMovement, int lifeLevel)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIPlayer_Boss_Robot_"+createdPlayerCount;
		List<Transform> _myPath = new List<Transform>();
		for (int i = 0; i < _endPointParent.childCount; i++) {
			_myPath.Add (_endPointParent.GetChild (i));
		}
		AI_Player.GetComponent<AI_RobotScript> ().RobotPath = _myPath;
		AI_Player.GetComponent<AI_RobotScript> ().fDelayToStart = delayToStartMovement;
		print (lifeLevel);
		// Robot life is 500 per level, so level 2 gives 1000, the divisor for AI_RobotScript's
		// life bar.
		AI_Player.GetComponent<AI_RobotScript> ().mfLifeTIme = lifeLevel * 500;
		createdPlayerCount++;
		isCallLevelManager = true;

	}

	public void CreateAIBossHuman(GameObject AIPrefab, Transform _stPos, Transform _endPointParent, float delayToStartMovement, int lifeLevel)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIPlayer_Boss_Human_"+createdPlayerCount;
		List<Transform> _myPath = new List<Transform>();
		for (int i = 0; i < _endPointParent.childCount; i++) {
			_myPath.Add (_endPointParent.GetChild (i));
		}
		AI_Player.GetComponent<AI_BossScript> ().BossPath = _myPath;
		AI_Player.GetComponent<AI_BossScript> ().fDelayToStart = delayToStartMovement;
		AI_Player.GetComponent<AI_BossScript> ().mfLifeTIme = lifeLevel * 500;
		createdPlayerCount++;
		isCallLevelManager = true;

	}

	public void CreateAIHelicopter(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement, int lifeLevel)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIPlayer_Helicopter_"+createdPlayerCount;
		AI_Player.GetComponent<ChopperScript> ().mtStartPos = _stPos;
		AI_Player.GetComponent<ChopperScript> ().mtEndpos = _endPoint;
		AI_Player.GetComponent<ChopperScript> ().fDelayToStart = delayToStartMovement;
		// Helicopter life is 125 per level: level 4 gives 500.
		AI_Player.GetComponent<ChopperScript> ().m_fLife = lifeLevel * 125;
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateAIHelicopterBoss(GameObject AIPrefab, Transform _stPos, Transform _endPoint, float delayToStartMovement, int lifeLevel)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, _stPos.rotation);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIPlayer_Boss_Helicopter_"+createdPlayerCount;
		List<Transform> _myPath = new List<Transform>();
		for (int i = 0; i < _endPoint.childCount; i++) {
			_myPath.Add (_endPoint.GetChild (i));
		}
		AI_Player.GetComponent<testFlight> ().FLightPath = _myPath;
		// The flight start delay is handed to testFlight's own coroutine, started on this manager.
		StartCoroutine(AI_Player.GetComponent<testFlight> ().NextPontCheck(delayToStartMovement));
		// The boss helicopter's life is 100 per level.
		AI_Player.GetComponent<testFlight> ().mfLifeTIme  = lifeLevel * 100;
		createdPlayerCount++;
		isCallLevelManager = true;
	}

	public void CreateAIBodyGuard(GameObject AIPrefab, Transform _stPos, Transform _endPointParent, float delayToStartMovement, int lifeLevel)
	{
		GameObject AI_Player = Instantiate (AIPrefab, _stPos.position, Quaternion.identity);
		AI_CharactersList.Add (AI_Player);
		AI_Player.name  = "AIPlayer_Boss_BodyGuard_"+createdPlayerCount;
		List<Transform> _myPath = new List<Transform>();
		for (int i = 0; i < _endPointParent.childCount; i++) {
			_myPath.Add (_endPointParent.GetChild (i));
		}
		AI_Player.GetComponent<BossGuardScript> ()._myPath = _myPath;
		AI_Player.GetComponent<BossGuardScript> ().fDelayToStart = delayToStartMovement;
		createdPlayerCount++;
		isCallLevelManager = true;

		bool SideLeft = false;
		// Four guards are spawned. _endPointParent needs at least three children, since guards use
		// children 0, 1 and 2.
		for (int i = 0; i < 4; i++) {
			GameObject myGuard = Instantiate (LevelManager.Instance.BodyGurad_AI_Prefab, _stPos.position, Quaternion.identity); 
			myGuard.name  = "AIPlayer_Boss_BodyGuard_"+AI_Player.GetComponent<BossGuardScript> ().myGuards.Count;
			AI_Player.GetComponent<BossGuardScript> ().myGuards.Add(myGuard);
			myGuard.GetComponent<AI_BodyguardScript> ().SideLeft = SideLeft;
			// The first two guards flank the boss's start and walk to child 0. The last two start
			// at child 1, take its rotation and walk to child 2.
			if(AI_Player.GetComponent<BossGuardScript> ().myGuards.Count <= 2)
			{
				if(SideLeft)
				{
				// The offset is one unit along the guard's right axis, so each pair stands on
				// opposite sides of its point.
				myGuard.transform.position = _stPos.position - (myGuard.transform.right * 1);
				}
				else
				{
					myGuard.transform.position = _stPos.position + (myGuard.transform.right * 1);
				}
				myGuard.GetComponent<AI_BodyguardScript>().StartPOs = _stPos;
				myGuard.GetComponent<AI_BodyguardScript>().EndPOs = _endPointParent.GetChild(0);
			}
			else
			{
				if(SideLeft)
				{
					myGuard.transform.position = _endPointParent.GetChild(1).position + myGuard.transform.right;
				}
				else
				{
					myGuard.transform.position = _endPointParent.GetChild(1).position - myGuard.transform.right;
				}
				myGuard.transform.rotation = _endPointParent.GetChild(1).rotation;
				myGuard.GetComponent<AI_BodyguardScript>().StartPOs = _endPointParent.GetChild(1);
				myGuard.GetComponent<AI_BodyguardScript>().EndPOs = _endPointParent.GetChild(2);
			}
			// An odd count sets SideLeft for the next guard, so sides alternate: guard 1 right of
			// the start, guard 2 left, guard 3 on the minus-right side of child 1, guard 4 on the
			// plus-right side.
			if(AI_Player.GetComponent<BossGuardScript> ().myGuards.Count%2 != 0)
			{
				SideLeft = true;
			}
			else
			{
				SideLeft = false;
			}
		}
	}
}
