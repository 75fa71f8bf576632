/*
 * Loops the canvas group's alpha linearly between its starting alpha and 0.35, 3 s each way.
 * iTween feeds every step to OnFadeValueChange.
 */
using UnityEngine;

public class BGFadeScripts : MonoBehaviour {

	public CanvasGroup _bgCanvasGroup;
	float alphaVal;
	
	// Use this for initialization
	void Awake () {
		ChangeBGValues();
	}
	
	void ChangeBGValues()
	{
		iTween.ValueTo(this.gameObject,iTween.Hash("from",_bgCanvasGroup.alpha,"to",0.35f,
			"time",3f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,
			"onupdate","OnFadeValueChange","onupdatetarget",this.gameObject));
	}
	
	public void OnFadeValueChange(float val)
	{
		_bgCanvasGroup.alpha = val;
	}
}
