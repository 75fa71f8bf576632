/*
 * Runs a boss that wanders between random BossPath points and stops in cycles to turn toward the
 * player and fire, until its health runs out. MoveBossDelay checks the agent every fDelayToStart
 * seconds and picks a new point on each arrival; the first arrival starts the ShootingFreaquency
 * loop. ShootingAnimation alternates walking with 4 seconds of firing by setting mbShoot, which
 * ShootingFreaquency reads, and posLock, which SmoothLooAtrotation reads. DeathAnimation ends the
 * firing loops through mbAlive and removes the object after 3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.AI;
public class AI_BossScript : AI_ActionsScript {
	
	public	NavMeshAgent agent;
	public	List<Transform>BossPath = new List<Transform>();
	public	GameObject DummyPLayer;	
	
	private	Animator myanimator;
	private	bool mbreached;
	public	bool	mbShoot;
	
	[HideInInspector]public float mfLifeTIme = 500;
	private	bool	posLock;
	private	bool 	mbNorMal;
	public float fDelayToStart = 5.0f;
	private	GameObject NewBullet;
	
	GameObject newBulletShot;
	private float PlayerSpeed = 0.65f;
	int bulletNO;
	private	bool	mbAlive;
	public	float	mfCurrrentLife;

	void OnEnable ()
	{
		agent = GetComponent<NavMeshAgent> ();
		mbAlive = true;
		StartCoroutine (MoveBossDelay (fDelayToStart));
		T_aiTarget = GameObject.Find ("PlayerLookAt").transform;
		myanimator = this.transform.GetComponent<Animator> ();
	}

	void Start ()
	{
		mfCurrrentLife = mfLifeTIme;
		StartCoroutine (ShootingAnimation (2.0f)); 
	}

	public	IEnumerator MoveBossDelay (float delay)
	{
		// When not in game this waits only one frame, not until play resumes.
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			yield return null;
		}
		yield return new WaitForSeconds (delay);
		if (agent.remainingDistance <= agent.stoppingDistance) {
			// Only the first arrival starts the firing loop, which runs until the boss dies.
			if (!mbreached)
				StartCoroutine (ShootingFreaquency (0.1f));
			mbreached = true;
			// BossPath needs at least one point; an empty list makes this index fail.
			SettargetPosition (BossPath [Random.Range (0, BossPath.Count)]);
		}
		// This loop has no end condition and runs until the object is destroyed.
		StartCoroutine (MoveBossDelay (delay));
	}

	private	void MakeNormal ()
	{
		mbreached = false;
	}

	private	void SettargetPosition (Transform Obj)
	{
		if (this.gameObject != null)
			agent.destination = Obj.position;
	}

	void Update ()
	{
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			// On pause the animator freezes and the agent stands still.
			agent.speed = 0;
			this.myanimator.speed = 0;
		} else {
			agent.speed = PlayerSpeed;
			this.myanimator.speed = 1;
		}

		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
			return;

		SmoothLooAtrotation ();
	}

	private	IEnumerator ShootingAnimation (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		// Integer Random.Range excludes 8, so the walk lasts 5, 6 or 7 seconds.
		float _fDelay = Random.Range (5, 8);
		yield return new WaitForSeconds (_fDelay);
		// A boss that died during a wait neither fires nor walks on.
		if (!mbAlive)
			yield break;
		mbShoot = true;
		// posLock false lets SmoothLooAtrotation turn the boss toward the player while it fires.
		posLock = false;
		agent.Stop ();
		FireAnimation ();
		yield return new WaitForSeconds (4);
		if (!mbAlive)
			yield break;
		mbShoot = false; 
		posLock = true;
		WalkAnimation ();
		agent.Resume ();
		// Restarted with no initial delay, so the next cycle begins straight with the 5 to 7
		// second walk.
		StartCoroutine (ShootingAnimation (0.0f));
	}

	private	void SmoothLooAtrotation ()
	{
		if (!posLock) {
			Quaternion _lookOn = Quaternion.LookRotation (T_aiTarget.position - this.gameObject.transform.position);
			_lookOn = Quaternion.Euler (0, _lookOn.eulerAngles.y, 0);
			transform.rotation = Quaternion.Slerp (this.gameObject.transform.rotation, _lookOn, 10 * Time.deltaTime);
		} else if (!mbNorMal) {
			Invoke ("Mbboolnormal", 0.1f);
		
		}
	}

	private void Mbboolnormal ()
	{
		mbNorMal = true;
	}

	public override IEnumerator ShootingFreaquency (float mDelay)
	{
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			yield return null;
		}
		yield return new WaitForSeconds(mDelay);
		// Bullets spawn only during the firing window set by ShootingAnimation; with the 0.1
		// second delay from MoveBossDelay that is up to about ten a second.
		if (mbShoot && StaticVariables.mPopUpState == ePOPUP_STATE.InGame) {
			float _fAccuracy = Random.Range (-mfGunAccuracy, mfGunAccuracy);
			NewBullet = Instantiate (_goBulletPrefab, GunPoint [0].transform.position, Quaternion.identity);

			newBulletShot = Instantiate (_bulletShot, GunPoint [0].transform.position, Quaternion.identity);
			newBulletShot.GetComponent<ParticleSystem> ().Play ();

			Vector3 v_targetPosi = new Vector3 (T_aiTarget.position.x + _fAccuracy, T_aiTarget.position.y + _fAccuracy, T_aiTarget.position.z + _fAccuracy);	
			// Uses the default force mode scaled by pmfBulletSpeed, not an impulse.
			NewBullet.GetComponent<Rigidbody> ().AddForce ((v_targetPosi - GunPoint [0].transform.position).normalized * pmfBulletSpeed);
			NewBullet.GetComponent<AI_bulletScript>().iBulletHitVal = 3;
			Destroy (NewBullet, 1.0f);
			Destroy (newBulletShot,0.5f);
		}
		if (mbAlive) {
			StartCoroutine (ShootingFreaquency (mDelay));
		}
	}

	private	void FireAnimation ()
	{
		myanimator.SetBool ("Fire", true);
		myanimator.SetBool ("Walk", false);
	}

	private	void WalkAnimation ()
	{
		myanimator.SetBool ("Fire", false);
		myanimator.SetBool ("Walk", true);
	}

	public	void HitAnimation ()
	{
		myanimator.SetTrigger ("Hit");
	}

	public	override	void	DeathAnimation ()
	{
		agent.Stop ();
		mbAlive = false;
		ImLifeBar.fillAmount = 0.0f;
		myanimator.SetBool ("Fire", false);
		myanimator.SetBool ("IsDead", true);
		myanimator.SetBool ("Walk", false);
		myanimator.SetTrigger ("Died");
		Destroy (this.gameObject, 3.0f);
		// The score and list removal run at 2 seconds, before the destroy at 3 seconds.
		Invoke("destroyAfterDelay",2.0f);
	}

	private	void	destroyAfterDelay()
	{
		InGameUIManager.Instance.UpdateScoreForLevel (15000);
		if(AI_managerScripts.Instance)
			AI_managerScripts.Instance.AI_CharactersList.Remove(this.gameObject);
	}

	public override void OnUpdateHealthCount ()
	{
		if(!mbAlive)
			return;
		// Every hit stops the agent; ContinueAfterHit resumes it.
		agent.Stop();
		mfCurrrentLife -= StaticVariables.i_Assault_BulletDamage;
		// e.g. 500 life after a 25 damage hit gives 475 / 500 = 0.95 on the bar.
		float _tempCalc = mfCurrrentLife / mfLifeTIme;
		ImLifeBar.fillAmount = _tempCalc;
		if (_tempCalc < 0.001f) {
			mbAlive = false;
			if(StarRewardsManager.Instance)
				StarRewardsManager.Instance.OnKillEnemy();
			DeathAnimation ();
		} 
		else if(mbAlive){
			base.OnUpdateHealthCount ();
		}
		CheckForCanvas ();
	}

	public void	ContinueAfterHit()
	{
		agent.Resume();
	}

	void	CheckForCanvas()
	{
		if(mfCurrrentLife <= 0.0f && LifeBar_Canvas != null)
		{
			LifeBar_Canvas.SetActive(false);
		}
	}

	public void	Headshot()
	{
		if(!mbAlive)
			return;
		DeathAnimation();
	}
}
