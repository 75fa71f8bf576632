/*
 * Plays a popup's entry and exit sequences as coroutines built from iTween tweens and fixed waits.
 * Entry fades in the canvas group, drops the center panel to local y 0, then slides the two side
 * pieces apart and widens the scaling object. Exit reverses these steps and then deactivates the
 * object. Both sequences move the top bar and toggle the video-ads button through MenuHandler when
 * it exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopUpAnimation : MonoBehaviour
{
    public GameObject obj_FadeObj;
    public GameObject obj_MoveCenterObject;
    public GameObject obj_Eagle_Left;
    public GameObject obj_Eagle_Right;
    public GameObject obj_ScalingObj;
    public float xEagleMovePos = 230f;
    /// <summary>
    /// Rest height of the center panel, read in Awake before any entry tween moves it to 0, so the
    /// exit tween can return it there.
    /// </summary>
    private float yPosStart;

    private void Awake()
    {
        yPosStart = obj_MoveCenterObject.transform.localPosition.y;
    }

    public IEnumerator OnEntryAnimation(ePOPUP_STATE mState, float delayTime = 0f)
    {
        // Alpha is zeroed before the delay so the popup stays invisible during delayTime.
        obj_FadeObj.GetComponent<CanvasGroup>().alpha = 0f;
        yield return new WaitForSeconds(delayTime);

        if (MenuHandler.Instance)
        {
            MenuHandler.Instance.SlideTopBarOut();
            MenuHandler.Instance.VideoAdsButtonVisibility(false);
        }

        // iTween calls OnValueChangeFillAmount by name on this object on every update, so renaming
        // that method stops the fade.
        iTween.ValueTo(obj_FadeObj, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.15f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnValueChangeFillAmount", "onupdatetarget", gameObject));
        iTween.MoveTo(obj_MoveCenterObject, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        // 0.55 s outlasts the 0.5 s drop, so the side pieces start moving only after the panel has
        // landed.
        yield return new WaitForSeconds(0.55f);

        iTween.MoveTo(obj_Eagle_Left, iTween.Hash("x", -xEagleMovePos, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        iTween.MoveTo(obj_Eagle_Right, iTween.Hash("x", xEagleMovePos, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        iTween.ScaleTo(obj_ScalingObj, iTween.Hash("x", 1, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));

        yield return new WaitForSeconds(0.15f);

        // The state is published only after every entry tween has ended; SoundsHandler checks it
        // for InGame before playing in-game effects.
        StaticVariables.mPopUpState = mState;
    }

    public void OnValueChangeFillAmount(float val)
    {
        obj_FadeObj.GetComponent<CanvasGroup>().alpha = val;
    }

    public IEnumerator OnExitAnimation(float delayTime = 0f)
    {
        yield return new WaitForSeconds(delayTime);
        iTween.MoveTo(obj_Eagle_Left, iTween.Hash("x", 0, "time", 0.15f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        iTween.MoveTo(obj_Eagle_Right, iTween.Hash("x", 0, "time", 0.15f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        iTween.ScaleTo(obj_ScalingObj, iTween.Hash("x", 0, "time", 0.15f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        yield return new WaitForSeconds(0.2f);

        iTween.MoveTo(obj_MoveCenterObject, iTween.Hash("y", yPosStart, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "islocal", true));

        if (MenuHandler.Instance)
        {
            MenuHandler.Instance.SlideTopBarIn();
            MenuHandler.Instance.VideoAdsButtonVisibility(true);
        }
        yield return new WaitForSeconds(0.4f);

        iTween.ValueTo(obj_FadeObj, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.15f, "easetype", iTween.EaseType.easeInSine, "onupdate", "OnValueChangeFillAmount", "onupdatetarget", gameObject));

        yield return new WaitForSeconds(0.15f);

        // Exit leaves StaticVariables.mPopUpState unchanged, and deactivating the object also
        // stops any coroutine running on it.
        gameObject.SetActive(false);
    }
}
