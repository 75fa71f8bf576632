/*
 * Routes level outcomes and the resume-level prompt to the timer and in-game UI through a static
 * Instance. OnLevelFailed and OnLevelComplete act only when the shared popup state is not unset,
 * paused or already decided. They then stop the timer and show the matching page. ShowRetriveLevel
 * stores a callback that OnRetriveState later invokes with the player's choice, clearing
 * StaticVariables.isRetriveLevel two seconds afterwards.
 */
using UnityEngine;

/// <summary>
/// Singleton class to handle GamePlayManager ()
/// </summary>
public class GamePlayManager : MonoBehaviour
{

    public delegate void RetriveLevelCallback (bool retiveState);
    public RetriveLevelCallback OnRetriveLevelCallback;
    public static GamePlayManager Instance;
    public bool isShowRetriveLevel = true;

    void Awake ()
    {
        StaticVariables.isRetriveLevel = false;
        Instance = this;
    }

    void OnEnable ()
    {
        if (Instance == null) {
            Instance = this;
        }
    }

    void OnDisable ()
    {
        if (Instance) {
            Instance = null;
        }
    }

    public void OnLevelFailed ()
    {
        // These early returns stop a fail and a complete from both firing, and stop either page
        // from being shown twice.
        if (StaticVariables.mPopUpState == ePOPUP_STATE.LevelComplete ||
            StaticVariables.mPopUpState == default(ePOPUP_STATE) ||
            StaticVariables.mPopUpState == ePOPUP_STATE.Pause ||
            StaticVariables.mPopUpState == ePOPUP_STATE.LevelFail) {
            return;
        }
        GameTimerHandler.Instance.SetTimerUpdateValues (false);
        InGameUIManager.Instance.ShowLevelFailedPage ();
    }

    public void OnLevelComplete ()
    {
        if (StaticVariables.mPopUpState == ePOPUP_STATE.LevelFail ||
            StaticVariables.mPopUpState == default(ePOPUP_STATE) ||
            StaticVariables.mPopUpState == ePOPUP_STATE.Pause ||
            StaticVariables.mPopUpState == ePOPUP_STATE.LevelComplete) {
            return;
        }
        if (StarRewardsManager.Instance) {
            StarRewardsManager.Instance.OnLevelComplete ();
        }
        StaticVariables.mPopUpState = ePOPUP_STATE.None;
        GameTimerHandler.Instance.SetTimerUpdateValues (false);
        InGameUIManager.Instance.ShowLevelCompletePage ();
    }

    public void ShowRetriveLevel (RetriveLevelCallback mCallback)
    {
        OnRetriveLevelCallback = mCallback;
        isShowRetriveLevel = false;
        InGameUIManager.Instance.ShowResumeLevelPopUp ();
    }

    public void OnRetriveState (bool isRetrive)
    {
        // ShowRetriveLevel must run first, because the delegate is invoked without a null check.
        OnRetriveLevelCallback.Invoke (isRetrive);
        // The string must match the InvokeAfterDelay method name for the delayed reset to run.
        Invoke ("InvokeAfterDelay", 2f);
    }

    void InvokeAfterDelay ()
    {
        StaticVariables.isRetriveLevel = false;
    }
}
