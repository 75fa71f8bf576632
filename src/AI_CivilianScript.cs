/*
 * Moves a civilian between random NavMesh points once started, makes it run after a shooting
 * alert, and kills it on any hit. DelayOnAlert enables Update, which each frame resumes the agent,
 * picks a new point when the last one is reached, and switches to Idle once an alerted run ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.AI;

public class AI_CivilianScript : MonoBehaviour {
	
	private NavMeshAgent agent;
	public cType mYtype = cType.None;

	private Animator Myanimator;
	public List<Transform> 	_Civilianpoint= new List<Transform>();
	private bool mbReached;
	private bool mbAlert;

	// Use this for initialization
	void OnEnable () {
		agent = GetComponent<NavMeshAgent>();
		Myanimator = GetComponent<Animator>();
	
	}
	bool mbalive;
	bool mb_StartMove;
	void Start ()
	{
		mbalive = true;
		mb_StartMove = false;
	}

	public IEnumerator DelayOnAlert (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		mb_StartMove = true;
	}

	void Update ()
	{
		// Pause, Instructions, not yet started or dead all hold the agent still.
		if(!mb_StartMove || StaticVariables.mPopUpState == ePOPUP_STATE.Pause
			|| StaticVariables.mPopUpState == ePOPUP_STATE.Instructions 
			|| !mbalive)
		{
			agent.	Stop();
			return;
		}
		agent.	Resume();
		CheckDistance();
		IdleFunction ();
	}
	Vector3 RandomDirection;
	int Nextpoint;

	void MoveMent()
	{
		if(!mbalive && mYtype == cType.Idle)
			return;
		Nextpoint = UnityEngine.Random.Range (0, _Civilianpoint.Count);
		RandomDirection = _Civilianpoint [Nextpoint].position;
		agent.destination = RandomDirection;
	}

	private void	MakembReachedfalse()
	{
		mbReached = false;
	}

	void	CheckDistance()
	{
		// Nextpoint starts at 0, so _Civilianpoint needs at least one point before the first
		// update.
		float _distance = Vector3.Distance (this.transform.position, _Civilianpoint [Nextpoint].position);
		// Once alerted, no new points are chosen, so the civilian finishes its current run.
		if(!mbReached && !mbAlert)
		{
			mbReached = true; 
			MoveMent();
		}
		if(_distance < 0.2f)
		{
			mbReached = false;
		}
	}

	public void	ShootingAlert(bool alert)
	{
		if(alert)
		{
			alert = false;
			mbAlert = true;
			Myanimator.SetTrigger("Run");
			agent.speed 		= 3.0f;
			agent.acceleration 	= 3.0f;
		}
	}
	bool	idleState;
	void	IdleFunction()
	{
		if(!mbalive)
			return;
		if(!idleState && mbAlert && agent.remainingDistance < 1)
		{
			idleState = true;
			Myanimator.SetTrigger("Idle");
		}
	}

	public	void	DeathAnimation()
	{
		if(!mbalive)
			return;
		idleState = true;
		mbalive = false;
		agent.Stop();
		Myanimator.SetTrigger("Dead");
		// Sets a global flag recording that a civilian was killed.
		StaticVariables.isCiviliansKilled = true;
		Destroy(this.gameObject,1.0f);
	}

	public	void	OnUpdateHealthCount()
	{
		// Any hit kills, since damage is not counted.
		if(mbalive)
			DeathAnimation();
	}


}

public enum cType
{
	None,
	Idle,
}
