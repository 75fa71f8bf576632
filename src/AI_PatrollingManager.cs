/*
 * Spreads the alarm among patrolling guards when one of them dies. Guards are collected shortly
 * after start. On each death, living guards within mfAlertRadius of the body are marked near-alert
 * and switched to alert. After mfDealyForDitect, every living guard is told to fire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_PatrollingManager : MonoBehaviour {

	public List<GameObject> PatrolingLIst;
	public float mfAlertRadius;
	GameObject LastDiedObject;
	public float mfDealyForDitect;
	// Use this for initialization
	void Start () {
		// The search is delayed a quarter second so the guards are enabled before it runs.
		Invoke("FindGameObjects",.25f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ChekingRadiousForAlert()
	{
		if(PatrolingLIst.Count == 0)
		{
			return;
		}
		for(int i =0 ; i< PatrolingLIst.Count ; i++)
		{
			float ffDistance = Vector3.Distance(LastDiedObject.transform.position, PatrolingLIst[i].transform.position);
			if(ffDistance < mfAlertRadius)
			{
				if(PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbNearAlert)
				{
					// A nearby guard already on alert is skipped; the scan goes on.
					continue;
				}
				if(PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbAlive)
				{
					PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbNearAlert = true;
					PatrolingLIst[i].GetComponent<AI_PatrollingScript>().AlertTimerSet();
				}
			}
		}
	}
	public void GetDiedGameObject(GameObject obj)
	{
		print (" calling function from parent ");
		LastDiedObject = obj;
		ChekingRadiousForAlert();
		// Order matters: the near-alert flags must be set before ChangeToAlert reads them.
		ChangeToAlert();
	}
	void FindGameObjects()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("AI");
		foreach(GameObject scobj in  objs)
		{
			// Only objects tagged "AI" whose names contain "AIPatrolling" are tracked.
			if(scobj.name.Contains("AIPatrolling"))
			{
				PatrolingLIst.Add(scobj);
			}
		}
	}
	IEnumerator FunctionNearalert()
	{
		yield return new WaitForSeconds(mfDealyForDitect);
		for(int i =0 ; i< PatrolingLIst.Count ; i++)
		{
			if(PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbAlive)
			{
				PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbNearAlert = false;
				PatrolingLIst[i].GetComponent<AI_PatrollingScript>().FireFunction();
			}
		}
	}



	void ChangeToAlert()
	{
		for(int i =0 ; i< PatrolingLIst.Count ; i++)
		{
			if(PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbAlive &&PatrolingLIst[i].GetComponent<AI_PatrollingScript>().mbNearAlert)
			{
				PatrolingLIst[i].GetComponent<AI_PatrollingScript>().MbAlert = true;
				PatrolingLIst[i].GetComponent<AI_PatrollingScript>().SetAlert();
				// One delayed coroutine starts per alerted guard, and each of them later runs over
				// the whole list.
				StartCoroutine(FunctionNearalert());
			}
		}
		
	}

}
