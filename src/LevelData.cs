/*
 * Builds one level from Inspector-set point data. On Start it applies the level's gun mode: it
 * sets up the UI and timer, spawns the player prefab for that mode at the first point, and then
 * sets up the current character point. Each LevelPointData point holds a list of AICreatePoints
 * grouped into waves by create order, and CreateAIObjects spawns one wave at a time. LevelManager
 * moves the wave counter and the point index forward and calls back into this class. The mode in
 * mLevelPlayer decides how each point is set up.
 */
using UnityEngine;

using System.Collections.Generic;

public class LevelData : MonoBehaviour {

	/// <summary>
	/// Chooses the player prefab in Start and the setup path in MoveCharacterToNextPoint. It is
	/// also copied into LevelManager.mLevelState.
	/// </summary>
	public eLEVEL_GUN_STATE mLevelPlayer;

	/// <summary>
	/// Ordered character points. Index 0 is both the spawn point and the first point, so the array
	/// must have at least one entry.
	/// </summary>
	public LevelPointData[] levelPtData;

	/// <summary>
	/// In Sniper mode this swaps wave spawning for one patrol per enemy entry, skips the top
	/// cinematic slide and hides the player's PlayerLookAt child.
	/// </summary>
	public bool mb_IsTargetOnlyProtectPlayer;
	public bool mb_IsLevelEntryCinematics;
	public bool mb_IsLevelExitCinematics;

	//Dynamic
	[HideInInspector]
	public GameObject obj_player;
	[HideInInspector]
	public int mi_AIToCreateBasedOnOrder;
	[HideInInspector]
	public int mi_CharacterPoint;
	
	/// <summary>
	/// Passed to GameTimerHandler.UpdateTime when the level starts.
	/// </summary>
	public int mi_TimeForLevel = 10;

	//Stealth Patrol
	List<GameObject> _StealthObjs;

	/// <summary>
	/// TrainAssault picks no prefab, so no player is instantiated here and the train script enables
	/// the player instead. The rotation limits of point 0 are copied now and copied again by
	/// MoveCharacterToNextPoint.
	/// </summary>
	void Start () {
		StaticVariables.isLFCalled = false;
        if (GameTimerHandler.Instance != null) {
			GameTimerHandler.Instance.UpdateTime(mi_TimeForLevel);
			GameTimerHandler.Instance.SetTimerUpdateValues(true);
		}
		GameObject prefab = LevelManager.Instance.player_Prefab[0];
		prefab = null; 
		LevelManager.Instance.mLevelState = mLevelPlayer;
		// Prefab indices 0 to 3 map to Assault, Stealth, RPG and Sniper, so player_Prefab needs at
		// least four entries.
		switch(mLevelPlayer)
		{
			case eLEVEL_GUN_STATE.Assault:	
                prefab = LevelManager.Instance.player_Prefab[0];
                if (InGameUIManager.Instance != null)
                {
                    InGameUIManager.Instance.SetPlayerProgressBar(true);
                }
                break;
			case eLEVEL_GUN_STATE.Stealth:	
                prefab = LevelManager.Instance.player_Prefab[1];
				OnStealthModeMovePoints();
				StaticVariables.mPopUpState = ePOPUP_STATE.InGame;
                if (InGameUIManager.Instance != null)
                {
                    InGameUIManager.Instance.SetPlayerProgressBar(true);
                    InGameUIManager.Instance.CheckforShowInstructions();
                }
				break;
			case eLEVEL_GUN_STATE.RPG:
                if (InGameUIManager.Instance != null && !mb_IsTargetOnlyProtectPlayer)
                {
                    InGameUIManager.Instance.SlideTopCinematicOut();
                }
                prefab = LevelManager.Instance.player_Prefab[2];
                if (InGameUIManager.Instance != null)
                {
                    InGameUIManager.Instance.SetPlayerProgressBar(false);
                }
				break;
			case eLEVEL_GUN_STATE.Sniper:
                if (InGameUIManager.Instance != null && !mb_IsTargetOnlyProtectPlayer)
                {
                    InGameUIManager.Instance.SlideTopCinematicOut();
                }
                if (InGameUIManager.Instance != null)
                {
                    InGameUIManager.Instance.SetPlayerProgressBar(false);
                }
                prefab = LevelManager.Instance.player_Prefab[3];
				break;
            case eLEVEL_GUN_STATE.TrainAssault:
                if (InGameUIManager.Instance != null)
                {
                    InGameUIManager.Instance.SetPlayerProgressBar(true);
                }
                if (InGameUIManager.Instance != null)
                {
                    InGameUIManager.Instance.SlideTopCinematicOut();
                }
                TrainMovement_Script.Instance.EnablePlayer();
                break;

        }

		if(prefab != null)
		{
			// Sets the position and then the rotation of point 0's create point. Instantiate
			// itself uses Quaternion.identity.
			obj_player = Instantiate(prefab,levelPtData[0].obj_CharacterCreatePoint.transform.position,Quaternion.identity);
			obj_player.transform.position = levelPtData[0].obj_CharacterCreatePoint.transform.position;
			obj_player.transform.rotation = levelPtData[0].obj_CharacterCreatePoint.transform.rotation;
		}
		LevelManager.Instance.i_xMinimum = levelPtData[0].xRotationMinimum;
		LevelManager.Instance.i_xMaximum = levelPtData[0].xRotationMaximum;
		LevelManager.Instance.i_yMinimum = levelPtData[0].yRotationMinimum;
		LevelManager.Instance.i_yMaximum = levelPtData[0].yRotationMaximum;
		if(mb_IsTargetOnlyProtectPlayer && obj_player.transform.Find("PlayerLookAt"))
		{
			obj_player.transform.Find("PlayerLookAt").gameObject.SetActive(false);
		}

		// mi_CharacterPoint is still 0 here, so this sets up the first point and spawns its
		// enemies.
		MoveCharacterToNextPoint();
	}
	/// <summary>
	/// Collects every active GameObject whose name contains "Stealth_Move_" and hides it. Unity's
	/// FindObjectsOfType skips inactive objects, so markers that are already inactive are not
	/// collected.
	/// </summary>
	void OnStealthModeMovePoints()
	{
		_StealthObjs = new List<GameObject>();
		GameObject[] tempGameObject = FindObjectsOfType<GameObject>();
		for(int i=0; i<tempGameObject.Length;i++)
		{
			if(tempGameObject[i].name.Contains("Stealth_Move_"))
			{
				tempGameObject[i].SetActive(false); // Disable All First 
				_StealthObjs.Add(tempGameObject[i]);
			}
		}
	
	}
	/// <summary>
	/// Distances are measured on the ground plane with y zeroed. A marker whose name contains
	/// "Destination" shows within 20 units. Any other marker shows only between 1.5 and 11 units.
	/// For example, a plain marker 15 away is hidden, while a Destination marker 15 away is shown.
	/// A plain marker 1 away is also hidden.
	/// </summary>
	public void onStealthEnableNextPoint()
	{
		Vector3 playerPos = obj_player.transform.position;
			playerPos.y = 0;
		Vector3 _tempPos = Vector3.zero;
		foreach(GameObject obj in _StealthObjs)
		{
			_tempPos = obj.transform.position;
			_tempPos.y = 0;
			float _dis = Vector3.Distance(playerPos,_tempPos);
			if(_dis < 20 && obj.name.Contains("Destination"))
			{
				obj.SetActive(true);
			}else if(_dis < 11 && _dis > 1.5f)
			{
				obj.SetActive(true);
			}else {
				obj.SetActive(false);
			}
		}
	}

	// Based on state create AI 
	// get enemy points the Character point index 
	public void CreateAIObjects()
	{
		// With mi_TotalDifferentAIInterval = 2, orders 1 and 2 spawn. When the counter reaches 3,
		// 3 > 2, so the point is treated as cleared and LevelManager moves on to the next point.
		if(mi_AIToCreateBasedOnOrder > levelPtData[mi_CharacterPoint].mi_TotalDifferentAIInterval)
		{
			LevelManager.Instance.OnPointAllAIKilled();
			return;
		}
		// Every entry whose create order equals the counter spawns in this call. If no entry
		// matches, nothing spawns.
		foreach(AICreatePoints tempAIPoint in levelPtData[mi_CharacterPoint].obj_enemyPoints)
		{
			if(tempAIPoint.i_CreateOrder == mi_AIToCreateBasedOnOrder)
			{
				if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Normal)
				{
					AI_managerScripts.Instance.CreateAIFunction(LevelManager.Instance.normalAI_Prefab,tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform, tempAIPoint.i_AILevel, tempAIPoint.eCoverState);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Drone)
				{
					AI_managerScripts.Instance.CreateDroneAIFunction(LevelManager.Instance.DroneAI_Prefab,tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.i_AILevel,tempAIPoint.f_DelayTime);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Patrol)
				{
					AI_managerScripts.Instance.CreatePatrollingAI(LevelManager.Instance.StealthAI_Prefab ,tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.f_DelayTime);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Truck)
				{
					AI_managerScripts.Instance.CreateTruck(LevelManager.Instance.Truck_Move_AI_Prefab,tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform ,tempAIPoint.f_DelayTime);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Jeep_Normal)
				{
					AI_managerScripts.Instance.CreateJeep(LevelManager.Instance.Jeep_Move_AI_Prefab,tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.f_DelayTime);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Jeep_WithPlayerShoot)
				{
					AI_managerScripts.Instance.CreateJeepMoveShoot(LevelManager.Instance.Jeep_MoveShoot_AI_Prefab, tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.f_DelayTime, tempAIPoint.i_AILevel);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_RobotBoss)
				{
					AI_managerScripts.Instance.CreateAIBossRobot(LevelManager.Instance.ROBOT_Boss_AI_Prefab, tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform, tempAIPoint.f_DelayTime ,tempAIPoint.i_AILevel);
                }
                else if (tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Helicopter)
                {
                        AI_managerScripts.Instance.CreateAIHelicopter(LevelManager.Instance.Helicopter_AI_Prefab, tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform, tempAIPoint.f_DelayTime, tempAIPoint.i_AILevel);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_HelicopterBoss)
				{
					AI_managerScripts.Instance.CreateAIHelicopterBoss(LevelManager.Instance.HelicopterBoss_AI_Prefab,tempAIPoint.obj_AiCreatePoint.transform,tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.f_DelayTime, tempAIPoint.i_AILevel);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_HumanBoss)
				{
					AI_managerScripts.Instance.CreateAIBossHuman(LevelManager.Instance.HumanBoss_AI_Prefab, tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.f_DelayTime, tempAIPoint.i_AILevel);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_BodyGuard)
				{
					AI_managerScripts.Instance.CreateAIBodyGuard(LevelManager.Instance.BodyGurad_Boss_AI_Prefab ,tempAIPoint.obj_AiCreatePoint.transform, tempAIPoint.obj_AiMoveToPoint.transform,tempAIPoint.f_DelayTime, tempAIPoint.i_AILevel);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Jeep_Train)
				{
					// Train jeeps ignore the entry's create and move points and use the train's
					// SpawnPos and targetPoint instead.
					AI_managerScripts.Instance.CreateJeepTrain(LevelManager.Instance.Jeep_Train_AI_Prefab, TrainMovement_Script.Instance.SpawnPos, TrainMovement_Script.Instance.targetPoint, tempAIPoint.f_DelayTime, tempAIPoint.i_AILevel);
				}
				else if(tempAIPoint.m_AI_Type == e_AI_TYPE.AI_Civilians)
				{
					// Civilians are instantiated here instead of through AI_managerScripts. The
					// children of the move-to object, in order, become their list of waypoints.
					GameObject tempCivilians = Instantiate(LevelManager.Instance.Civilians_AI_Prefab,tempAIPoint.obj_AiCreatePoint.transform.position,Quaternion.identity);
                    tempCivilians.name = "CIVILIANS";
                    List<Transform> pointList = new List<Transform>();
					for(int i=0; i < tempAIPoint.obj_AiMoveToPoint.transform.childCount;i++)
					{
						pointList.Add(tempAIPoint.obj_AiMoveToPoint.transform.GetChild(i));
					}
					tempCivilians.GetComponent<AI_CivilianScript>()._Civilianpoint = pointList;
					StartCoroutine(tempCivilians.GetComponent<AI_CivilianScript>().DelayOnAlert(0.5f));
                }
			}
		}
	}

	// Stealth mode only for protection state
	public void CreatStealthAIObjects()
	{
		foreach(AICreatePoints tempAIPoint in levelPtData[mi_CharacterPoint].obj_enemyPoints)
		{
			GameObject tempObj = Instantiate(LevelManager.Instance.StealthAI_Prefab ,tempAIPoint.obj_AiCreatePoint.transform.position, Quaternion.identity);
			LevelManager.Instance._StealthAIObjects.Add(tempObj);
			tempObj.GetComponent<AI_PatrollingScript>().mtStartPos = tempAIPoint.obj_AiCreatePoint.transform;
		    tempObj.GetComponent<AI_PatrollingScript>().mtEndPos = tempAIPoint.obj_AiMoveToPoint.transform;
		    tempObj.GetComponent<AI_PatrollingScript>().mfPatrollingDelay = tempAIPoint.f_DelayTime;
		}
	}
	// based on state , call a function from each state script 
	public void MoveCharacterToNextPoint()
	{
		LevelManager.Instance.i_xMinimum = levelPtData[mi_CharacterPoint].xRotationMinimum;
		LevelManager.Instance.i_xMaximum = levelPtData[mi_CharacterPoint].xRotationMaximum;
		LevelManager.Instance.i_yMinimum = levelPtData[mi_CharacterPoint].yRotationMinimum;
		LevelManager.Instance.i_yMaximum = levelPtData[mi_CharacterPoint].yRotationMaximum;
		switch(mLevelPlayer)
		{
		case eLEVEL_GUN_STATE.Assault:
			// Move the Character to first position
			obj_player.GetComponent<PlayerNavmeshController>()._targetPosi =  levelPtData[mi_CharacterPoint].obj_CharacterShootPoint.transform;
			// At point 0 the player is already standing at the spawn, so it is only flagged as
			// being at the first position. Later points advance the navmesh index and start the
			// move coroutine.
			if(mi_CharacterPoint != 0)
			{
				obj_player.GetComponent<PlayerNavmeshController>().ChangePositionIndex();
				StartCoroutine(obj_player.GetComponent<PlayerNavmeshController>().MoveToNextPosition(0.0f));
			}else
			{
				obj_player.GetComponent<PlayerNavmeshController>()._isFirstPosition = true;
			}
			// Create AI based on point Index and order of create
			mi_AIToCreateBasedOnOrder = 1;
			CreateAIObjects();
			
			break;
		case eLEVEL_GUN_STATE.Stealth:
			// Stealth does not reset the wave counter. It spawns patrols instead of waves.
			obj_player.GetComponent<StealthNavmeshController>()._firstPosition = levelPtData[mi_CharacterPoint].obj_CharacterShootPoint.transform;
			CreatStealthAIObjects();
			break;
		case eLEVEL_GUN_STATE.Sniper:
			mi_AIToCreateBasedOnOrder = 1;
			if(mb_IsTargetOnlyProtectPlayer)
			{		
				CreatStealthAIObjects();	
			} else 
			{
				CreateAIObjects();
			}
			break;
		case eLEVEL_GUN_STATE.RPG:
			mi_AIToCreateBasedOnOrder = 1;
			CreateAIObjects();
			break;
        case eLEVEL_GUN_STATE.TrainAssault:
            mi_AIToCreateBasedOnOrder = 1;
            CreateAIObjects();
            break;
        }
	}

}
[System.Serializable]
public class LevelPointData
{
	/// <summary>
	/// One character point: where the player spawns or stands, its look-rotation limits, its cover,
	/// and the enemies spawned there.
	/// </summary>
	public string name = "Character Point";
	
	public GameObject obj_CharacterCreatePoint;
	public GameObject obj_CharacterShootPoint;

	/// <summary>
	/// Rotation limits default to ±45. They are copied into LevelManager's i_x/i_y fields whenever
	/// this point becomes current.
	/// </summary>
	public int xRotationMaximum = 45;
	public int xRotationMinimum = -45;
	public int yRotationMaximum = 45;
	public int yRotationMinimum = -45;
	public CoverScript scr_Cover;
	
	/// <summary>
	/// Highest create order used at this point. CreateAIObjects ends the point once the wave
	/// counter goes past it.
	/// </summary>
	public int mi_TotalDifferentAIInterval = 1;

	public AICreatePoints[] obj_enemyPoints;
}

[System.Serializable]
public class AICreatePoints
{
	public string name = "AI Point";

	public int i_AILevel;
	/// <summary>
	/// Entries that share a value spawn together as one wave. Values should run from 1 up to the
	/// point's mi_TotalDifferentAIInterval.
	/// </summary>
	public int i_CreateOrder;
	public float f_DelayTime = 1.0f;
	public e_AI_TYPE m_AI_Type;
	
	public AICoverState eCoverState;
	
	public GameObject obj_AiCreatePoint;

	public GameObject obj_AiMoveToPoint;
}

/// <summary>
/// CreateAIObjects has a branch for each value. Unity stores enum fields as integers, so reordering
/// the values changes the types already set in the Inspector.
/// </summary>
public enum e_AI_TYPE
{
	AI_Normal,
	AI_Drone,
	AI_Patrol,
	AI_Truck,
	AI_Jeep_Normal,
	AI_Jeep_WithPlayerShoot,
	AI_RobotBoss,
	AI_Helicopter,
	AI_HelicopterBoss,
	AI_HumanBoss,
	AI_BodyGuard,
	AI_Jeep_Train,
	AI_Civilians,
}
