/*
 * Bobs this object 7 local units down and back in an endless linear ping-pong, 0.35 s each way.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour {
	
	float ypos;
	void Awake()
	{
		ypos = this.transform.localPosition.y;
		iTween.MoveTo(this.gameObject,iTween.Hash("y",ypos - 7.0f,"time",0.35f,"easetype",iTween.EaseType.linear,
								"looptype",iTween.LoopType.pingPong,"islocal",true));
	}
}
