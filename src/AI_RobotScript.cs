/*
 * Drives a boss robot that walks between random points on a NavMesh path and shoots at the player
 * from up to two gun points. OnEnable starts two self-restarting coroutines: MoveBossDelay picks a
 * new destination whenever the agent has arrived, and on the first arrival it starts
 * ShootingFreaquency. Update reads arrival each frame to set mbShoot, switch the walk and fire
 * animations, and turn toward the target. The robot can only die once GunPointList is empty; then
 * OnUpdateHealthCount drains health, and DestroyingGun blows the robot apart and removes it from
 * the manager's list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AI_RobotScript : AI_ActionsScript {

	NavMeshAgent agent;
	bool mbAlive;
	/// <summary>
	/// Copied from GunPoint on enable. Its count decides how many barrels fire in a volley (index
	/// 0, then index 1) and whether DestroyingGun and RobortLifeReduce act, since both require it
	/// to be empty.
	/// </summary>
	public List<Transform> GunPointList;
	Animator anim_Character;
	[HideInInspector]
	public float mfLifeTIme;
	public GameObject leftSideEffect;
	public GameObject RightSideEffect;
	bool mbwalk;
	bool mbIdle;
	GameObject NewBullet;
	GameObject NewBullet2;
	int bulletNO;
	bool mbShoot;
	bool mbreached;
	int miBulletNo;
	public GameObject _bulletSpark;
	GameObject bulletsparkExf;

	void OnEnable()
	{
		agent =GetComponent<NavMeshAgent>();
		mbAlive = true; 
		// The aim point is looked up by scene object name, so a scene without an object named
		// PlayerLookAt fails here.
		T_aiTarget =  GameObject.Find("PlayerLookAt").transform;
		anim_Character =gameObject.GetComponent<Animator>();
		for(int i = 0;i<GunPoint.Length;i++)
		{
			GunPointList.Add(GunPoint[i]);  
		}
		print(mfCurrrentLife+ " my life ");
		StartCoroutine(MoveBossDelay(fDelayToStart));
	}

	public List<Transform> RobotPath = new List<Transform>();
	public float fDelayToStart = 5;
	public IEnumerator MoveBossDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		// Arrival is read as remaining distance within stopping distance; the robot only gets a
		// new path point while it stands at its last one.
		if (agent.remainingDistance <= agent.stoppingDistance)
		{
			SettargetPosition (RobotPath [Random.Range (0, RobotPath.Count)]);			
			// Only the first arrival starts the firing loop, which runs while mbAlive is true.
			if(!mbreached)
				StartCoroutine(ShootingFreaquency(0.3f));
			mbreached = true;
		}
		// The coroutine restarts itself after every wait, so this check repeats every delay
		// seconds for as long as the component runs.
		StartCoroutine(MoveBossDelay (delay));
	}

	void SettargetPosition(Transform Obj)
	{		
		if (gameObject != null) {
			agent.destination = Obj.position;
		} 
	}

	void Update ()
	{
		// The agent is halted whenever the game is not in play or the robot is dead, and moves
		// only in play while alive.
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			agent.Stop ();
		} else if( mbAlive ) {
			agent.Resume ();
		} else {
			agent.Stop ();
		}

		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			return;
		}
		// Standing at the destination is the shooting state: mbShoot lets ShootingFreaquency fire,
		// and the robot turns toward the target.
		if (agent.remainingDistance <= agent.stoppingDistance)
		{			
			mbShoot = true;
			ChangeAnimation ();
			SmoothLooAtrotation ();
		}
		else
		{			
			mbShoot = false;
			ChangeAnimationTowalk ();
		}
	}

	void SmoothLooAtrotation()
	{
		Quaternion targetRotation = Quaternion.LookRotation(T_aiTarget.position - gameObject.transform.position);
		// Only the yaw is kept, so the robot stays upright when the target sits higher or lower.
		targetRotation = Quaternion.Euler(0f, targetRotation.eulerAngles.y, 0f);
		// A factor of 10 times deltaTime closes about a sixth of the remaining angle per frame at
		// 60 fps.
		transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, targetRotation, 10 * Time.deltaTime);
	}

	public void ChangeAnimation()
	{
		// The mbIdle and mbwalk flags let each animation change be sent once per state switch
		// rather than every frame.
		if(!mbIdle)
		{
			anim_Character.SetBool("Fire", true);
			mbIdle = true;
			mbwalk = false;
		}
	}
	public void ChangeAnimationTowalk()
	{
		if(!mbwalk)
		{
			anim_Character.SetTrigger ("Walk");
			anim_Character.SetBool("Fire", false);
			mbIdle = false;
			mbwalk = true;
		}
	}

	public override IEnumerator ShootingFreaquency(float mDelay)
	{	
		// Outside play this waits one extra frame; the delay and the InGame check below still
		// apply.
		if( StaticVariables.mPopUpState != ePOPUP_STATE.InGame )
		{
			yield return null;
		}
		yield return new WaitForSeconds (mDelay);
		if (mbShoot && StaticVariables.mPopUpState == ePOPUP_STATE.InGame) {		
			miBulletNo = miBulletNo + 1;
			// Only every miShootingFreaquency-th tick fires; with the 0.3 s delay and a value of
			// 3, a volley leaves every 0.9 s.
			if (miBulletNo % miShootingFreaquency == 0) {
				float RandomValue = Random.Range(-1f, 1f);
				if(GunPointList.Count!=0){
					NewBullet = Instantiate (_goBulletPrefab, GunPointList[0].transform.position, Quaternion.identity);
					bulletsparkExf = Instantiate(_bulletSpark,GunPointList[0].transform.position, Quaternion.identity);
					bulletsparkExf.GetComponent<ParticleSystem>().Play();
					Destroy(bulletsparkExf, 0.3f);
					// One random value in [-1, 1] shifts x, y and z alike, so shots scatter along
					// a diagonal around the target.
					Vector3 goVector3 = new Vector3(T_aiTarget.position.x + RandomValue, T_aiTarget.position.y + RandomValue, T_aiTarget.position.z + RandomValue);
					NewBullet.GetComponent<Rigidbody>().AddForce( (goVector3 - GunPointList[0].transform.position).normalized * pmfBulletSpeed);
					Destroy(NewBullet, 1f);
				}

				if(GunPointList.Count>1){
					NewBullet2 = Instantiate (_goBulletPrefab, GunPointList[1].transform.position, Quaternion.identity);
					bulletsparkExf = Instantiate(_bulletSpark,GunPointList[1].transform.position, Quaternion.identity);
					bulletsparkExf.GetComponent<ParticleSystem>().Play();
					Destroy(bulletsparkExf, 0.3f);
					Vector3 goVector3 = new Vector3(T_aiTarget.position.x + RandomValue, T_aiTarget.position.y + RandomValue, T_aiTarget.position.z + RandomValue);
					NewBullet2.GetComponent<Rigidbody>().AddForce( (goVector3 - GunPointList[1].transform.position).normalized * pmfBulletSpeed);
					Destroy(NewBullet2, 1f);
				}


			}
		}
		// Death clears mbAlive, which ends the loop.
		if( mbAlive )
		{
			StartCoroutine(ShootingFreaquency (mDelay));
		}
	}

	public override void TriggerPress ()
	{
		DestroyingGun ();
	}

	/// <summary>
	/// Acts only when no gun points remain: it stops the agent, schedules destruction in 3 s,
	/// scatters the parts, adds 3500 points and spawns an explosion 2 units above the robot.
	/// </summary>
	public void DestroyingGun()
	{
		if(GunPointList.Count == 0)
		{
			
			agent.Stop ();
			Destroy (gameObject, 3);
			BlastingEffect ();
			InGameUIManager.Instance.UpdateScoreForLevel (3500);
            if (StarRewardsManager.Instance)
            {
                StarRewardsManager.Instance.OnKillEnemy();
            }

			GameObject _explossion = Instantiate (_DroneExplossion, transform.position + new Vector3(0f,2f,0f), Quaternion.identity);
			Destroy (_explossion, 1f);
			// Removal from AI_CharactersList waits 0.5 s; an empty list makes the manager report
			// all AI killed.
			Invoke ("DelayForGameOver", 0.5f);
		}
	}

	void DelayForGameOver()
	{
		AI_managerScripts.Instance.AI_CharactersList.Remove (gameObject);
	}

	[HideInInspector]
	public bool mbalive;
	public float mfCurrrentLife;
	public override void OnUpdateHealthCount()
	{		
		// A dead robot takes no more hits, so it dies only once.
		if(!mbAlive)
			return;
		mfCurrrentLife -= StaticVariables.i_Assault_BulletDamage;
		// With mfLifeTIme 1000 and 50 damage per hit, one hit leaves 950/1000 = 0.95; a fill under
		// 0.001 counts as death.
		float fFillValue = mfCurrrentLife/mfLifeTIme;
		ImLifeBar.fillAmount = fFillValue;
		
		if(fFillValue < 0.001f)
		{
			mbAlive =false;
			DestroyingGun ();
		}
		CheckForCanvas ();
	}

	void CheckForCanvas()
	{
		if ((mfCurrrentLife <= 0) && (LifeBar_Canvas != null)) {
			LifeBar_Canvas.SetActive (false);
		}
	}

	/// <summary>
	/// Health drops only after every gun point is gone.
	/// </summary>
	public void RobortLifeReduce()
	{
		if(GunPointList.Count == 0)
		{
			OnUpdateHealthCount ();
		}
	}

	public GameObject[] RobotParts;
	/// <summary>
	/// Each part becomes non-kinematic and gets a random horizontal impulse and a random spin.
	/// </summary>
	void BlastingEffect()
	{
		print (" blasting effect");
		for (int i = 0; i < RobotParts.Length; i++) {			
			RobotParts[i].GetComponent<Rigidbody> ().isKinematic = false;
			RobotParts[i].gameObject.GetComponent<Rigidbody> ().AddForce (Random.Range (2, -2), 0, Random.Range (2, -2), ForceMode.Impulse);
			RobotParts[i].gameObject.GetComponent<Rigidbody> ().AddTorque (Random.Range (5, -5), Random.Range (5, -5), Random.Range (5, -5), ForceMode.Impulse);
		}
	}
}
