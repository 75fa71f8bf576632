/*
 * Flickers a canvas group's alpha at short random intervals, then tweens it from 0.3 to 1 over 0.1
 * s. If isRepeat is set, the whole sequence starts again after 3–5 s.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {

	public CanvasGroup _blinkObj;
	float alphaVal = 0.3f;
	float minDelay = 0.035f;
	float maxDelay = 0.085f;
	public bool isCallStart;
	public bool isRepeat;
	int _conditionCheck;
	// Use this for initialization
	void Start () {
		if(isCallStart) StartCoroutine(Blink());
	}
	
	public IEnumerator Blink(float delayTime = 0)
	{
		// Counter and delays are reset on every run. alphaVal needs no reset because the loop only
		// exits right after setting it back to 0.3.
		_conditionCheck = 0;
		minDelay = 0.035f;
		maxDelay = 0.085f;
		// Four rounds of dim (0.3) then brighter. Each round adds 5 ms to both waits, so the
		// flicker slows.
		while(_conditionCheck < 4)
		{
			yield return new WaitForSeconds(Random.Range(minDelay,maxDelay));
			_blinkObj.alpha = alphaVal;
			alphaVal += 0.7f;
			if(alphaVal > 1)
			{
				alphaVal = 0.3f;
				_conditionCheck++;
				minDelay += 0.005f;
				maxDelay += 0.005f;
			}
		}
			iTween.ValueTo(_blinkObj.gameObject,iTween.Hash("from",0.3f,"to",1f,"onupdate","SetAlphaValue","onupdatetarget",this.gameObject,"time",0.1f));
		if(isRepeat)
		{
			yield return new WaitForSeconds(Random.Range(3f,5f));
			// isRepeat is checked again on each run, so clearing it stops the chain after the
			// current blink.
			StartCoroutine(Blink(1));
		}
	}
	
	public void SetAlphaValue(float val)
	{
		_blinkObj.alpha = val;
	}
}
