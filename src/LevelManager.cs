/*
 * Chooses which level object to enable from the selected level number, holds the prefabs that
 * LevelData spawns, and drives progress through a level. OnAllAIKilled moves to the next wave,
 * OnPointAllAIKilled moves to the next point or completes the level, and both return early unless
 * the popup state is InGame. Other scripts reach it through the static Instance.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Index into obj_Levels worked out by SetLevelNo in Start. Any value set in the Inspector is
	/// overwritten.
	/// </summary>
	public int i_DUMMYLEVELNO;

	public bool isTesting = false;
	[Space(10f)]

	public GameObject[] obj_Levels;

	public GameObject obj_EnabledLevel;

	/// <summary>
	/// Indexed 0 to 3 by LevelData.Start, in the order Assault, Stealth, RPG, Sniper.
	/// </summary>
	public GameObject[] player_Prefab;

	public GameObject normalAI_Prefab;
	public GameObject StealthAI_Prefab;
	public GameObject DroneAI_Prefab;
	public GameObject ROBOT_Boss_AI_Prefab;
	public GameObject HumanBoss_AI_Prefab;
	public GameObject HelicopterBoss_AI_Prefab;
	public GameObject Helicopter_AI_Prefab;
	public GameObject Jeep_MoveShoot_AI_Prefab;
	public GameObject Jeep_Move_AI_Prefab;
	public GameObject Jeep_Train_AI_Prefab;
	public GameObject Truck_Move_AI_Prefab;
	public GameObject BodyGurad_Boss_AI_Prefab;
	public GameObject BodyGurad_AI_Prefab;
	public GameObject Civilians_AI_Prefab;


	public static LevelManager Instance;

	public LevelData scr_LvlData;

	public eLEVEL_GUN_STATE mLevelState = eLEVEL_GUN_STATE.Assault;

	public int i_xMaximum;
	public int i_xMinimum;
	public int i_yMaximum;
	public int i_yMinimum;

	/// <summary>
	/// Filled by LevelData.CreatStealthAIObjects. The protect check treats an empty list as all
	/// patrols gone.
	/// </summary>
	public System.Collections.Generic.List<GameObject> _StealthAIObjects = new System.Collections.Generic.List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	 void OnEnable()
	{
		if(Instance == null)
		{
			Instance = this;
		}
	}

	 /// <summary>
	 /// Clears the static reference whenever any enabled instance is disabled. OnEnable only
	 /// restores it while it is null.
	 /// </summary>
	 void OnDisable()
	{
		if (Instance)
		{
			Instance = null;
		}
	}

	// Use this for initialization
	void Start () {

		StaticVariables.isCiviliansKilled = false;
        StaticVariables.isPlayerDetected = false;
		StaticVariables._iHeadShotsCount = 0;
		StaticVariables._iRewardsInLevel = 0;
		StaticVariables._iAccuracyInLevel = 0;

		i_DUMMYLEVELNO = SetLevelNo();

		obj_EnabledLevel = obj_Levels[i_DUMMYLEVELNO];
		obj_EnabledLevel.SetActive(true);

		scr_LvlData = obj_Levels[i_DUMMYLEVELNO].GetComponent<LevelData>();

        if (StarRewardsManager.Instance) {
            StarRewardsManager.Instance.isStartCheckingAchievements = true;
        }
	}

	/// <summary>
	/// Returns the selected level's position inside whichever list contains it. If several lists
	/// contain it, the last check wins; if none do, the result is 0. For example, a level found at
	/// position 2 of _iTrain gives index 2.
	/// </summary>
	int SetLevelNo()
	{
		int i = 0;
		if(StaticVariables._iTheme1Scene1.Contains(StaticVariables.iSelectedLevel))
		{
			i = StaticVariables._iTheme1Scene1.IndexOf(StaticVariables.iSelectedLevel);
		}
		
		if(StaticVariables._iTheme1Scene2.Contains(StaticVariables.iSelectedLevel))
		{
			i = StaticVariables._iTheme1Scene2.IndexOf(StaticVariables.iSelectedLevel);
		}
		
		if(StaticVariables._iTheme1Scene3.Contains(StaticVariables.iSelectedLevel))
		{
			i = StaticVariables._iTheme1Scene3.IndexOf(StaticVariables.iSelectedLevel);
		}
		
		if(StaticVariables._iTrain.Contains(StaticVariables.iSelectedLevel))
		{
			i = StaticVariables._iTrain.IndexOf(StaticVariables.iSelectedLevel);
		}
		
		if(StaticVariables._iTheme2Scene1.Contains(StaticVariables.iSelectedLevel))
		{
			i = StaticVariables._iTheme2Scene1.IndexOf(StaticVariables.iSelectedLevel);
		}
		
		if(StaticVariables._iTheme3Scene1.Contains(StaticVariables.iSelectedLevel))
		{
			i = StaticVariables._iTheme3Scene1.IndexOf(StaticVariables.iSelectedLevel);
		}
		return i;
	}

	public void OnEnableCoverHealth()
	{
		scr_LvlData.levelPtData[scr_LvlData.mi_CharacterPoint].scr_Cover.EnableCoverUI();
	}

	public void OnStealthModePlayerSit()
	{
		if(scr_LvlData.mLevelPlayer == eLEVEL_GUN_STATE.Stealth)
		{
			scr_LvlData.onStealthEnableNextPoint();
		}
	}

	// Based on state create AI 
	// call from all AI destroy function

	public void OnAllAIKilled()
	{

        if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
            return;
        }

		// Moves on to the next create order. If that order is past the point's last wave,
		// CreateAIObjects calls OnPointAllAIKilled.
		scr_LvlData.mi_AIToCreateBasedOnOrder ++;
				scr_LvlData.CreateAIObjects();
	}

	// Based on state create AI 
	// call from all AI destroy function
	public void OnPointAllAIKilled()
	{
        if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
            return;
        }
        scr_LvlData.mi_CharacterPoint ++;
		// With 3 points the index goes 0, 1, 2, and at 3 the level completes instead of moving on.
		if(scr_LvlData.mi_CharacterPoint >= scr_LvlData.levelPtData.Length )
		{
			GamePlayManager.Instance.OnLevelComplete();
			return;
		}
		scr_LvlData.MoveCharacterToNextPoint();
	}

	public void CheckIfAllAIKilledForProtectGameplay(){
	    if (_StealthAIObjects.Count <= 0)
	    {
	        // Once no patrols remain, the protected character is sent to its last position and
	        // starts moving right away.
	        GameObject.FindGameObjectWithTag("PlayerProtect").GetComponent<ProtectPlayerNavmeshHandler>().mb_goToLast =
	            true;
	        StartCoroutine(GameObject.FindGameObjectWithTag("PlayerProtect").GetComponent<ProtectPlayerNavmeshHandler>()
	            .MoveToNextPosition(0.0f));
	    }
	}
}
