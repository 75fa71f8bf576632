/*
 * Turns a guard's eye red and alerts its parent patrol script when something with the Player tag
 * enters the eye's trigger while the player state is Input_Stop, or, in protect levels, when
 * something with the PlayerProtect tag enters. The alert UI is shown once, and in the Player case
 * a level-retrieve popup is then offered or the player is killed and the level failed. A
 * successful retrieve resets the eye to white and clears the alert, while a declined one falls
 * through to the failure path. Shared StaticVariables flags gate the detection and keep the
 * failure from running twice.
 */
using UnityEngine;
using System.Collections;

public class TriggerDitectionFOrEYE : MonoBehaviour
{
	public GameObject Eye;
	private bool isShowUI;

	void Start () 
	{
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Player"))
		{
			// Detection needs the Input_Stop state, a guard not yet alerted, a non-protect level
			// and no retrieve already granted; while isRetriveLevel is true, neither branch fires.
			if (StaticVariables.enum_playerState == ePLAYER_STATE.Input_Stop && !gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert && !StaticVariables.sv_levelProtect && !StaticVariables.isRetriveLevel)
			{
				Eye.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1f,5f/255f,0,35f/255f));
				gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert=true;
				gameObject.GetComponentInParent<AI_PatrollingScript>().AlertFunction();
                if (InGameUIManager.Instance != null && !isShowUI)
                {
                    isShowUI = true;
                    StartCoroutine(InGameUIManager.Instance.OnAlertUI());
                }
				// The retrieve or failure step only runs when the root of PlayerLookAt has a
				// PlayerBehaviour; the protect branch below never reaches it.
				if(GameObject.Find("PlayerLookAt").transform.root.gameObject.GetComponent<PlayerBehaviour>())
				CheckForRetriveLevel ();
			}
		}
		else if(col.gameObject.CompareTag ("PlayerProtect") && !gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert && StaticVariables.sv_levelProtect && !StaticVariables.isRetriveLevel)
		{
			Eye.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1f,5f/255f,0,35f/255f));
			gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert=true;
			gameObject.GetComponentInParent<AI_PatrollingScript>().AlertFunction();
			if (InGameUIManager.Instance != null && !isShowUI)
			{
				isShowUI = true;
				StartCoroutine(InGameUIManager.Instance.OnAlertUI());
			}
		}
	}

    public void OnResetResume()
    {
        Eye.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 1f, 1f, 35f / 255f));
        gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert = false;
        gameObject.GetComponentInParent<AI_PatrollingScript>().ShootMAkeFalse();
        if (InGameUIManager.Instance != null && !isShowUI)
        {            
            isShowUI = false;
        }
    }

	public void OnRetriveCallback(bool isRetrive)
	{

		if (isRetrive)
		{
			OnRetriveSuccess ();
		}
		else
		{
			OnRetriveFail ();
		}
	}

	private void OnRetriveSuccess()
	{
		StaticVariables.mPopUpState = ePOPUP_STATE.InGame;

		StaticVariables.isRetriveLevel = true;

		OnResetResume ();
	}

	void InvokeAfterDelay()
	{
		StaticVariables.isRetriveLevel = false;
	}

	private void OnRetriveFail()
	{		
		CheckForRetriveLevel ();
		
	}

	private void CheckForRetriveLevel()
	{
		// With a retrieve offer available, the popup state is cleared and OnRetriveCallback
		// receives the answer; otherwise the camera-mode state is set and the player is killed
		// after 1.5 s.
		if (GamePlayManager.Instance.isShowRetriveLevel)  // Do retriving level else game 
		{
			StaticVariables.mPopUpState = ePOPUP_STATE.None;
			GamePlayManager.Instance.ShowRetriveLevel (OnRetriveCallback);
		}
		else  // level failed - no camera Modee
		{
			StaticVariables.mPopUpState = ePOPUP_STATE.CameraMode ;

			StartCoroutine(PlayerShotDown(1.5f));
		}

	}

	IEnumerator PlayerShotDown(float _delay)
	{
		if (InGameUIManager.Instance != null)
		{
			InGameUIManager.Instance.SetLifeForMainPlayer(0);
		}

		// The life display is zeroed on every call, but only the first caller gets past
		// isLFCalled, so several eyes spotting the player fail the level once.
		if(StaticVariables.isLFCalled)
		yield break;

		StaticVariables.isLFCalled = true;
		yield return new WaitForSeconds(_delay);

		GameObject.Find("PlayerLookAt").transform.root.gameObject.GetComponent<PlayerBehaviour>().Die();
		

		{
			// From the start of this coroutine to OnLevelFailed is the 1.5 s delay plus these 2 s,
			// about 3.5 s.
			yield return new WaitForSeconds (2f);

			StaticVariables.str_LevelFailedReason = "Player got Detected..!!";
			GamePlayManager.Instance.OnLevelFailed ();
		}

	}

}
