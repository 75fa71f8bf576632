using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Stealth player: walks on the NavMesh from marker to marker and sits wherever it arrives. The
/// marker whose name holds "Destination" ends the level.
/// </summary>
public class StealthNavmeshController : MonoBehaviour {

	NavMeshAgent agent;

	// Set by LevelData when the player spawns; the player walks there first.
	[HideInInspector]
	public Transform _firstPosition;

	Transform mt_TargetPoint;
	bool mb_IsMoving;

	void Awake ()
	{
		agent = GetComponent<NavMeshAgent> ();
	}

	void Start ()
	{
		MoveToPoint (_firstPosition);
	}

	void Update ()
	{
		if (mb_IsMoving && agent.remainingDistance <= agent.stoppingDistance)
		{
			mb_IsMoving = false;
			OnReachedPoint ();
		}
	}

	/// <summary>
	/// A tap on a Stealth_Move_ marker; only a shown marker can be tapped.
	/// </summary>
	public void OnTapMovePoint (GameObject obj_MovePoint)
	{
		if (!obj_MovePoint.activeInHierarchy)
			return;
		MoveToPoint (obj_MovePoint.transform);
	}

	void MoveToPoint (Transform _point)
	{
		mt_TargetPoint = _point;
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Move;
		agent.destination = _point.position;
		agent.Resume ();
		mb_IsMoving = true;
	}

	// The player sits, and the markers within reach of the new place show.
	void OnReachedPoint ()
	{
		agent.Stop ();
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Stop;
		LevelManager.Instance.OnStealthModePlayerSit ();
		if (mt_TargetPoint.name.Contains ("Destination"))
		{
			GamePlayManager.Instance.OnLevelComplete ();
		}
	}
}
