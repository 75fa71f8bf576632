using UnityEngine;
using UnityEngine.AI;
using System.Collections;

/// <summary>
/// Assault player: walks on the NavMesh to each character point's shoot position that LevelData
/// gives it, and once in place stands facing the way that position faces while the point's cover
/// shows its health.
/// </summary>
public class PlayerNavmeshController : MonoBehaviour {

	NavMeshAgent agent;

	[HideInInspector]
	public Transform _targetPosi;
	// Set at point 0, where the player already stands at _targetPosi.
	[HideInInspector]
	public bool _isFirstPosition;

	bool mb_IsMoving;

	void Awake ()
	{
		agent = GetComponent<NavMeshAgent> ();
	}

	void Update ()
	{
		if (_isFirstPosition)
		{
			_isFirstPosition = false;
			OnReachedPosition ();
		}
		else if (mb_IsMoving && agent.remainingDistance <= agent.stoppingDistance)
		{
			mb_IsMoving = false;
			OnReachedPosition ();
		}
	}

	/// <summary>
	/// The player leaves its place for the next point.
	/// </summary>
	public void ChangePositionIndex ()
	{
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Move;
	}

	public IEnumerator MoveToNextPosition (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		agent.destination = _targetPosi.position;
		agent.Resume ();
		mb_IsMoving = true;
	}

	void OnReachedPosition ()
	{
		agent.Stop ();
		transform.rotation = _targetPosi.rotation;
		StaticVariables.enum_playerState = ePLAYER_STATE.Input_Stop;
		LevelManager.Instance.OnEnableCoverHealth ();
	}
}
