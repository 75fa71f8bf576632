using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu scene singleton. Every menu button calls OnButtonClick with its name: a pop-up's name opens
/// that pop-up and closes the open one, and "Play" on the gun page loads the selected level's scene.
/// </summary>
public class MenuHandler : MonoBehaviour
{
	public static MenuHandler Instance;

	// Menu pop-ups, found by their object names; each sets its state from _PopUpStates, in the same
	// order, once its entry animation ends.
	public PopUpAnimation[] _PopUps;
	public ePOPUP_STATE[] _PopUpStates;

	public GameObject obj_TopBar;
	public GameObject obj_VideoAdsButton;
	public float yTopBarOutPos = 150f;

	private float yTopBarStart;
	private PopUpAnimation mOpenPopUp;

	void Awake()
	{
		Instance = this;
		yTopBarStart = obj_TopBar.transform.localPosition.y;
	}

	void Start()
	{
		StaticVariables.mPopUpState = ePOPUP_STATE.MainMenu;
	}

	public void OnButtonClick(string name)
	{
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		}
		if (name == "Play")
		{
			SceneManager.LoadScene(GetSelectedLevelScene());
			return;
		}
		if (name == "GunSelect")
		{
			SetGunSelectedState();
		}
		// A name that matches no pop-up, such as "Back", only closes the open one. The next entry
		// waits for that exit, so the top bar slides back out after it came in.
		float delay = 0f;
		if (mOpenPopUp)
		{
			StartCoroutine(mOpenPopUp.OnExitAnimation());
			mOpenPopUp = null;
			delay = 0.75f;
			StaticVariables.mPopUpState = ePOPUP_STATE.MainMenu;
		}
		for (int i = 0; i < _PopUps.Length; i++)
		{
			if (_PopUps[i].gameObject.name == name)
			{
				mOpenPopUp = _PopUps[i];
				mOpenPopUp.gameObject.SetActive(true);
				StartCoroutine(mOpenPopUp.OnEntryAnimation(_PopUpStates[i], delay));
			}
		}
	}

	/// <summary>
	/// The selected level's mode is the gun the player takes into it; assault and boss levels use the
	/// assault gun.
	/// </summary>
	void SetGunSelectedState()
	{
		int level = StaticVariables.iSelectedLevel;
		StaticVariables.mGunSelectedState = eLEVEL_GUN_STATE.Assault;
		if (StaticVariables._iStealthLevels.Contains(level))
		{
			StaticVariables.mGunSelectedState = eLEVEL_GUN_STATE.Stealth;
		}
		else if (StaticVariables._iSniperLevels.Contains(level))
		{
			StaticVariables.mGunSelectedState = eLEVEL_GUN_STATE.Sniper;
		}
		else if (StaticVariables._iRPGLevels.Contains(level))
		{
			StaticVariables.mGunSelectedState = eLEVEL_GUN_STATE.RPG;
		}
		else if (StaticVariables._iTrainLevels.Contains(level))
		{
			StaticVariables.mGunSelectedState = eLEVEL_GUN_STATE.TrainAssault;
		}
	}

	/// <summary>
	/// Theme 1 has three slum scenes and the train; themes 2 and 3 are the Arabic and dock scenes.
	/// CoverScript and JeepMovement_Script read these names.
	/// </summary>
	string GetSelectedLevelScene()
	{
		int level = StaticVariables.iSelectedLevel;
		if (StaticVariables._iTheme1Scene2.Contains(level))
		{
			return "Slum city 2";
		}
		if (StaticVariables._iTheme1Scene3.Contains(level))
		{
			return "Slum city 3";
		}
		if (StaticVariables._iTrain.Contains(level))
		{
			return "Train";
		}
		if (StaticVariables._iTheme2Scene1.Contains(level))
		{
			return "Arabic city";
		}
		if (StaticVariables._iTheme3Scene1.Contains(level))
		{
			return "Dock";
		}
		return "Slum city 1";
	}

	public void SlideTopBarOut()
	{
		iTween.MoveTo(obj_TopBar, iTween.Hash("y", yTopBarStart + yTopBarOutPos, "time", 0.25f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
	}

	public void SlideTopBarIn()
	{
		iTween.MoveTo(obj_TopBar, iTween.Hash("y", yTopBarStart, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
	}

	public void VideoAdsButtonVisibility(bool isVisible)
	{
		obj_VideoAdsButton.SetActive(isVisible);
	}
}
