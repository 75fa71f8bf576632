/*
 * Runs one guard that walks back and forth between two points on a NavMesh and reacts to alarms
 * passed down by the patrolling manager. A coroutine swaps the destination at each end. Update
 * drives animation, facing and the alert meter, but only while the game is in play or camera mode.
 * On death the guard reports to the manager, which alerts its neighbours. It then leaves the
 * manager, AI and level lists and is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_PatrollingScript : AI_ActionsScript {


	UnityEngine.AI.NavMeshAgent agent;
	public bool MbAlert = false;
	public bool mbNearAlert;
	 public Transform mtStartPos;
	public Transform mtEndPos;
	int PosnO = 1;
	public float mfPatrollingDelay;
	Animator Myanimator ;
	public bool mbAlive;
	public List<GameObject> PatrolingLIst;
	public GameObject _goEyeObj;
	AI_PatrollingManager ParentScript;
	bool MbReached;
	int miBulletNo;
	GameObject bulletShot;
	GameObject NewBullet;
	public GameObject BulletPosition;
	public float mfDealyForDitect;
	float mfVal = 1;



	void OnEnable()
	{
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		Myanimator = GetComponent<Animator>();

	    T_aiTarget=  GameObject.Find("PlayerLookAt").transform;
		// Both lookups need scene objects with exactly these names.
		ParentScript = GameObject.Find("PatrollingManager").gameObject.GetComponent<AI_PatrollingManager>();
		mbAlive = true;

	}

	void Start () {
		float ffDealy = Random.Range(.5f,2.0f);
		StartCoroutine(Movement(ffDealy));
		mbAlive = true;

	}

	// Update is called once per frame
	void Update () {

		if(!mbAlive)
		{
			return;
		}

		AnimatorContoler();
		if( StaticVariables.mPopUpState == ePOPUP_STATE.InGame || StaticVariables.mPopUpState == ePOPUP_STATE.CameraMode)
		{
			ChangeAniamtion();
			SmoothRotation();
			SetValForCover();
		}
	}
	IEnumerator  Movement(float delay =0) 
	{
		yield return new WaitForSeconds(delay);

		// The destination flips only once the agent is within 0.1 of its goal; otherwise the check
		// repeats after mfPatrollingDelay. PosnO starts at 1, so the first leg heads to mtEndPos.
		if (agent.remainingDistance < 0.1f) 
		{
			if(PosnO ==1)
			{
				PosnO =2;
				agent.destination = mtEndPos.position;
			}
			else
			{
				PosnO =1;
				agent.destination = mtStartPos.position;
			}
		}
		yield return new WaitForSeconds(mfPatrollingDelay);
		StartCoroutine(Movement());

	}
	public void AlertFunction()
	{
		if(!mbAlive)
		{
			return;
		}
		if(MbAlert)
		{
			Myanimator.SetBool("Fire",true);
			agent.speed = 0.0f;
		}
	}
	public void SetAlert()
	{
		_goEyeObj.SetActive(false);
		Myanimator.SetBool("Alert",true);


		agent.speed = 0.0f;
	}
	public void FireFunction()
	{
		if(MbAlert)
		{
			Myanimator.SetBool("Fire",true);
			Myanimator.SetBool("Alert",false);
			agent.speed = 0.0f;
		}
	}
	public void ShootMAkeFalse()
	{	
		MbAlert = false;
		agent.speed = 1.0f;
		Myanimator.SetTrigger("Walk");
		Myanimator.SetBool("Fire",false);
	}
	void ChangeAniamtion()
	{
		if(MbAlert)
		{
			return;
		}
		// MbReached makes each trigger fire once per change instead of every frame, with 0.3 as
		// the arrival threshold.
		if(agent.remainingDistance <= 0.3f && !MbReached)
		{
			MbReached = true;
			Myanimator.SetTrigger("Idle");
		}
		else if(agent.remainingDistance >0.3f && MbReached)
		{
			MbReached = false;
			Myanimator.SetTrigger("Walk");
		}
	}
	public void ShootPLAyer()
	{

		if(StaticVariables.mPopUpState == ePOPUP_STATE.InGame || StaticVariables.mPopUpState == ePOPUP_STATE.CameraMode)
		{
			miBulletNo ++;
			// Fires on every miShootingFreaquency-th call: with 3, calls 3, 6 and 9 shoot.
			if(miBulletNo%miShootingFreaquency == 0)
			{
				float Randomhit = Random.Range(-mfGunAccuracy,mfGunAccuracy);
				bulletShot = Instantiate(_bulletShot,BulletPosition.transform.position,Quaternion.identity);
				bulletShot.GetComponent<ParticleSystem>().Play();
				Destroy(bulletShot,0.2f);
				NewBullet = Instantiate(_goBulletPrefab,BulletPosition.transform.position,Quaternion.identity);
				Vector3 Getpos = new Vector3(T_aiTarget.position.x + Randomhit,T_aiTarget.position.y + Randomhit,T_aiTarget.position.z + Randomhit);
				NewBullet.GetComponent<Rigidbody>().AddForce((Getpos - BulletPosition.transform.position).normalized * 0.05f,ForceMode.Impulse);
				Destroy(NewBullet,2.0f);
			}
		}
	}


	void SmoothRotation()
	{
		if(MbAlert)
		{
			Quaternion newRotation = Quaternion.LookRotation(T_aiTarget.position - gameObject.transform.position);
			// Only the yaw is kept, so the guard does not pitch toward the player's height.
			newRotation = Quaternion.Euler(0, newRotation.eulerAngles.y, 0);
			transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, newRotation, 25* Time.deltaTime);
		}
	}

	public override void OnUpdateHealthCount ()
	{
		base.OnUpdateHealthCount ();
	}

	public void HeadShotFunction()
	{

		if(!mbAlive)
		{
			return;
		}
		// The flag is cleared before DeathAnimation, so the dying guard is skipped by the
		// manager's alive checks.
		mbAlive = false;
		if(StarRewardsManager.Instance)
		{
			StarRewardsManager.Instance.OnKillEnemy();
		}
		if(StarRewardsManager.Instance)
		{
			StarRewardsManager.Instance.OnHeadShot();
		}
		DeathAnimation();
	
	}
	public override void DeathAnimation ()
	{
		base.DeathAnimation ();
		int tempKills = 	PlayerPrefs.GetInt("Ach_Kill")+1;
		PlayerPrefs.SetInt("Ach_Kill",tempKills );


		if(AchievmentsHandler.Instance)
		{
			AchievmentsHandler.Instance.CheckForAchievements();
		}

		_goEyeObj.SetActive(false);
		ImLifeBar.fillAmount = 0;
		Myanimator.SetBool("Fire",false);
		Myanimator.SetBool("Alert",false);
		Myanimator.SetTrigger("Dead");
		mbAlive = false;
		agent.Stop();
		// The manager alerts neighbours while this guard is still in its list; mbAlive is already
		// false, so the guard ignores its own alarm.
		ParentScript.GetDiedGameObject(gameObject);

		// The lists are cleared at 2 seconds and the object is destroyed at 3, which leaves time
		// for the death animation.
		Invoke("destroyAfterDelay",2.0f);
		Destroy(gameObject,3.0f);
		ParentScript.PatrolingLIst.Remove(gameObject);
		InGameUIManager.Instance.UpdateScoreForLevel(100 * mi_AILevel);
	}

	void destroyAfterDelay()
	{
		if(AI_managerScripts.Instance)
		{
			AI_managerScripts.Instance.AI_CharactersList.Remove(gameObject);
		}
		if(LevelManager.Instance)
		{
			LevelManager.Instance._StealthAIObjects.Remove(gameObject);
			LevelManager.Instance.CheckIfAllAIKilledForProtectGameplay();
		}

	}


	IEnumerator BulletHitAnimation()
	{
		// On a hit the guard stops firing after one second, plays the hit animation and goes on
		// alert, then resumes firing a second later.
		yield return new WaitForSeconds(1.0f);
		Myanimator.SetBool("Fire",false);
		Myanimator.SetTrigger("HIt");
		MbAlert = true;
		yield return new WaitForSeconds(1.0f);
		Myanimator.SetBool("Fire",true);
	}

	public void AlertTimerSet()
	{
		// An existing iTween component means a countdown is already running, so a second alarm
		// does not restart it.
		if(gameObject.GetComponent<iTween>())
		{
			return;
		}
		// Tweens mfVal linearly from its current value to 0 over mfDealyForDitect seconds, passing
		// each step to getvalFloat.
		iTween.ValueTo(gameObject,iTween.Hash("from",mfVal,"to",0, "time",mfDealyForDitect,"easetype",iTween.EaseType.linear,"onupdate","getvalFloat","onupdatetarget",gameObject ));
	}
	void getvalFloat(float val)
	{
		mfVal = val;
	}
	void SetValForCover()
	{
		if(mbNearAlert)
		{
			// While the guard is near-alert, the life bar shows the alarm countdown instead of
			// health, and the bar hides once the countdown reaches 0.
			ImLifeBar.fillAmount = mfVal;
		}
		CheckForCanvas();
	}
	void CheckForCanvas()
	{
		if(mfVal <= 0 && LifeBar_Canvas != null)
		{
			LifeBar_Canvas.SetActive(false);
		}
	}
	void AnimatorContoler()
	{
		if(Myanimator)
		{
			if(StaticVariables.mPopUpState != ePOPUP_STATE.InGame )
			{
				// The agent halts outside InGame, even in CameraMode, where Update's other steps
				// still run.
				agent.Stop();
			}
			else
			{
				agent.Resume();
			}
		}
	}
	
}
