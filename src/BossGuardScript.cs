/*
 * Walks a boss along the _myPath waypoints on a NavMeshAgent. A coroutine checks every second
 * whether the boss has arrived and then sends it to the next point. Bodyguards in myGuards are
 * started when the boss reaches their start positions. They are also alerted along with the boss
 * and told when it dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossGuardScript : MonoBehaviour {
	Animator Myanimator;
	UnityEngine.AI.NavMeshAgent agent;	
	public List<Transform> _myPath=new List<Transform>();
	bool mbalive;
	bool MbMove;
	int miNextPoint;
	public List<GameObject> myGuards=new List<GameObject>();
	public float  fDelayToStart=5;
	// Use this for initialization
	void OnEnable () {
		agent=gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		Myanimator=gameObject.GetComponent<Animator>();
		StartCoroutine(DistanceCheck(fDelayToStart));
		mbalive=true;
	}
	
	// Update is called once per frame
	void Update () {

		// Outside InGame both the agent and the animation freeze. On return the agent resumes only
		// while alive, but the animator speed is restored either way.
		if(StaticVariables.mPopUpState!=ePOPUP_STATE.InGame)
		{
			agent.Stop();
			Myanimator.speed=0;
		}
		else{
		if(mbalive)
		{
			agent.Resume();
		}
		Myanimator.speed=1;
		}
		
	}

	void NextPoint()
	{	
		if(MbMove)
		{	
			MbMove=false;
			// The index starts at 0 and is advanced before use, so the first waypoint sent is
			// _myPath[1]. Once the last index is reached, no new destination is set.
			if(miNextPoint<	_myPath.Count-1)
			{	
				miNextPoint++;
				agent.destination=_myPath[miNextPoint].position;
				CheckPlayerStatus();
			}
		}
	}

	IEnumerator DistanceCheck(float delay=1)
	{
		// This is an if, not a loop, so a paused state adds only one frame before the wait.
		if(StaticVariables.mPopUpState!=ePOPUP_STATE.InGame)
		{
			yield return null;

		}	
		yield return new WaitForSeconds(delay);
		
		// Arriving within half a unit arms MbMove, which NextPoint consumes and clears, so each
		// arrival advances at most one waypoint.
		if(agent.remainingDistance<0.5)
		{
			if(!MbMove)
			{
				MbMove=true;
			}
		}
		
		NextPoint();		
		// The first check waits fDelayToStart; every later one waits 1 second.
		StartCoroutine(DistanceCheck(1));		
	}

		void CheckPlayerStatus()
	{
		for( int i=0;i<myGuards.Count;i++)
		{
			float dist=Vector3.Distance(myGuards[i].gameObject.GetComponent<AI_BodyguardScript>().StartPOs.position,gameObject.transform.position);
				
			// Guards whose start position lies within 1 unit of the waypoint the boss just reached
			// are told to start.
			if(dist<=1)
			{
				myGuards[i].GetComponent<AI_BodyguardScript>().mbStart=true;
			}
		}
	}
	public void DeathAnimation()
	{
		for(int i=0;i<myGuards.Count;i++)
		{
			myGuards[i].GetComponent<AI_BodyguardScript>().CheckingDistance(gameObject);

		}
		agent.Stop();
		Myanimator.SetTrigger("Death");
		mbalive=false;
		// The boss leaves the manager's character list after 2 seconds, a second before the object
		// is destroyed.
		Invoke ("destroyAfterDelay",2);
		Destroy(gameObject,3);
	}



	void destroyAfterDelay()
	{
		if (AI_managerScripts.Instance) {
			AI_managerScripts.Instance.AI_CharactersList.Remove (gameObject);
		}
	}
	public void AlertALLAI()
	{
		agent.Stop();
		RunToLastPoint();
		for(int i=0;i<myGuards.Count;i++)
		{
			myGuards[i].GetComponent<AI_BodyguardScript>().AlertFuction(true);
		}
	}

	void RunToLastPoint()
	{
		agent.acceleration=5;
		agent.speed=5;
		agent.destination=_myPath[_myPath.Count-1].position;
		Myanimator.SetTrigger("Run");
	}
}
