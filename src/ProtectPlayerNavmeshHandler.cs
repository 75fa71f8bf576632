using UnityEngine;
using UnityEngine.AI;
using System.Collections;

/// <summary>
/// The protected character (tag PlayerProtect): walks its positions in order on the NavMesh, and
/// goes on to the last one only once every patrol guard of the level is dead. Arriving there
/// completes the level.
/// </summary>
public class ProtectPlayerNavmeshHandler : MonoBehaviour {

	NavMeshAgent agent;

	public Transform[] mt_Positions;
	public float mf_DelayAtPosition = 2.0f;

	// Set by LevelManager once every patrol guard is dead.
	[HideInInspector]
	public bool mb_goToLast;

	int mi_PositionIndex;
	bool mb_IsMoving;

	// While this character is in the level the patrol eyes watch it instead of the player.
	void OnEnable ()
	{
		agent = GetComponent<NavMeshAgent> ();
		StaticVariables.sv_levelProtect = true;
	}

	void OnDisable ()
	{
		StaticVariables.sv_levelProtect = false;
	}

	void Start ()
	{
		StartCoroutine (MoveToNextPosition (mf_DelayAtPosition));
	}

	void Update ()
	{
		if (mb_IsMoving && agent.remainingDistance <= agent.stoppingDistance)
		{
			mb_IsMoving = false;
			OnReachedPosition ();
		}
	}

	public IEnumerator MoveToNextPosition (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		if (mb_goToLast)
		{
			mi_PositionIndex = mt_Positions.Length - 1;
		}
		agent.destination = mt_Positions [mi_PositionIndex].position;
		agent.Resume ();
		mb_IsMoving = true;
	}

	/// <summary>
	/// The last position completes the level. Before it the character goes on to the next
	/// position, but waits at the one before the last until mb_goToLast sends it on.
	/// </summary>
	void OnReachedPosition ()
	{
		if (mi_PositionIndex == mt_Positions.Length - 1)
		{
			agent.Stop ();
			GamePlayManager.Instance.OnLevelComplete ();
			return;
		}
		if (mi_PositionIndex < mt_Positions.Length - 2)
		{
			mi_PositionIndex ++;
			StartCoroutine (MoveToNextPosition (mf_DelayAtPosition));
		}
	}
}
