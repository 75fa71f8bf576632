/*
 * Marks a trigger volume that sets the cover posture and difficulty of an AI when it enters, on
 * the AI_BehaviuorScript found in the AI's parents.
 */
using UnityEngine;

public  enum PosState
{
	None,
	LeftStandCover,
	RightStandCover,
	SitLeftCover,
	StandAndShoot,
}

public enum AilevelState
{
	None,
	Easy,
	Medium,
	Hard,
}
public class AI_PositionDetails : MonoBehaviour {
	public PosState ePosState ;
	public AilevelState eAiLevelState;

	// Use this for initialization
	void Start () {

	}


	void OnTriggerEnter(Collider col)
	{
		// Only colliders tagged "AI" are handled, and the behaviour script must be on the collider
		// or one of its parents.
		if(col.gameObject.tag == "AI")
		{
			SettingPlayerState(col.gameObject);
		}
	}
	void SettingPlayerState(GameObject Obj)
	{
		switch(ePosState)
		{
		// None leaves the cover state unchanged, while in the level switch None writes None.
		case PosState.None :
			break;
		// The mapping is crossed as written: left stand cover sets the right-side cover state, and
		// right stand cover sets the left.
		case PosState.LeftStandCover:			
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._Maicoverstate = AICoverState.RightSideCover;
			break;
		case PosState.RightStandCover:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._Maicoverstate = AICoverState.LeftSideCover;
			break;
		case PosState.SitLeftCover:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._Maicoverstate = AICoverState.LeftSitandUpCover;
			break;
		case PosState.StandAndShoot:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._Maicoverstate = AICoverState.StandAndShoot;
			break;
		}
		// Each level maps one-to-one to the AI_LevelState of the same name.
		switch(eAiLevelState)
		{
		case AilevelState.None:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._mAiLevelState =AI_LevelState.None;
			break;
		case AilevelState.Easy:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._mAiLevelState =AI_LevelState.Easy;
			break;
		case AilevelState.Medium:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._mAiLevelState =AI_LevelState.Medium;
			break;
		case AilevelState.Hard:
			Obj.gameObject.GetComponentInParent<AI_BehaviuorScript>()._mAiLevelState =AI_LevelState.Hard;
			break;
		}

	}

}
