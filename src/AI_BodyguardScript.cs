/*
 * Controls a guard who walks beside a boss to a point, idles there, and turns to fire on the
 * player once alerted. Setting mbStart starts the walk to a spot one unit to the side of EndPOs,
 * and ChangeAnimation switches to Idle on arrival. CheckingDistance or AlertFuction put the guard
 * on alert, which stops the agent and makes SmoothRotation face the player; death tells the boss's
 * BossGuardScript to alert the others.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class AI_BodyguardScript : AI_ActionsScript {
	
	public bool	SideLeft;

	private NavMeshAgent agent;
	private	Animator	myAnimator;

	public Transform 	StartPOs,EndPOs;
	public	BossGuardScript	_goBoss;
	public	bool		mbStart;

	public	bool 	_isFollow;
	public	bool 	_isDead;

	private	bool	mbReached;
	int miBulletNo;
	GameObject bulletShot;
	GameObject NewBullet;
	public GameObject BulletPosition;

	private bool	mbAlertAI;

	// Use this for initialization
	void OnEnable ()
	{
		agent = GetComponent<NavMeshAgent> ();
		myAnimator = this.gameObject.GetComponent<Animator> ();
		T_aiTarget = GameObject.Find ("PlayerLookAt").transform;
		myAnimator.SetTrigger ("Idle");
		// The life bar stays hidden until the guard is alerted.
		ImLifeBar.GetComponent<Image> ().enabled = false;
	}

	void Start ()
	{
		_goBoss = GameObject.FindGameObjectWithTag("Boss").gameObject.GetComponent<BossGuardScript>();
	}

	void Update ()
	{
		if(_isDead)
			return;

		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			agent.Stop();
			this.myAnimator.speed = 0;
			return;
		} else {
			// An alerted guard stays stopped; only a guard that is not alerted turns to EndPOs's
			// facing when within one unit of its goal.
			if(!mbAlertAI)
				agent.Resume ();
			this.myAnimator.speed = 1;
		
			if (!mbAlertAI && agent.remainingDistance <= 1)
				this.transform.rotation = Quaternion.Slerp (transform.rotation, EndPOs.rotation, Time.deltaTime * 2);
		}
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
			return;

		ChangeAnimation ();
		SmoothRotation ();
		// mbStart is a one-shot trigger cleared here, and mbReached is reset so ChangeAnimation
		// watches for the new arrival.
		if (mbStart) {
			_isFollow = true;
			mbStart = false;
			MoveMentFunction ();
			myAnimator.SetTrigger ("Walk");
			mbReached = false;
		}
	}

	private void MoveMentFunction ()
	{
		if (SideLeft) {
			// With SideLeft the goal lies one unit along EndPOs's right axis, otherwise one unit
			// the opposite way.
			agent.destination = EndPOs.position + EndPOs.transform.right * 1;
		} else {
			agent.destination = EndPOs.position - EndPOs.transform.right * 1;
		}
	}

	private void ChangeAnimation ()
	{
		if (mbReached)
			return;

		if (!agent.pathPending && agent.remainingDistance < 0.5) {
			mbReached = true;
			myAnimator.SetTrigger ("Idle");
			print ("Reached ");
		}
	}

	public void AlertFuction (bool Alert)
	{
		if (_isDead) {
			Debug.Log("STOP THE DEAD AI");
			this.agent.Stop();
			return;
		}
		// Passing false leaves the guard as it is, so nothing here takes a guard back out of
		// alert.
		if (Alert) {
			ImLifeBar.GetComponent<Image> ().enabled = true;
			mbAlertAI = true;
			agent.Stop ();
			myAnimator.SetBool ("Fire", true);
		}
	}
	
	public void ShootPLAyer ()
	{
		miBulletNo++;
		// Every miShootingFreaquency-th call fires a bullet, which is removed after 0.3 seconds.
		if (miBulletNo % miShootingFreaquency == 0) {
			float _fAccuracy = Random.Range (-mfGunAccuracy, mfGunAccuracy);
			bulletShot = Instantiate (_bulletShot, BulletPosition.transform.position, Quaternion.identity);
			bulletShot.GetComponent<ParticleSystem> ().Play ();
			Destroy (bulletShot,0.2f);
			NewBullet = Instantiate (_goBulletPrefab, BulletPosition.transform.position, Quaternion.identity);
			Vector3 v_targetPosi = new Vector3 (T_aiTarget.position.x + _fAccuracy, T_aiTarget.position.y + _fAccuracy, T_aiTarget.position.z + _fAccuracy);	
			NewBullet.GetComponent<Rigidbody> ().AddForce ((v_targetPosi - BulletPosition.transform.position).normalized * 0.05f, ForceMode.Impulse);
			Destroy (NewBullet, 0.3f);
		}
		print ("Shooting me " + this.gameObject.name + " bullet count=== ");
	}

	private void SmoothRotation ()
	{
		if (mbAlertAI) {
			Quaternion _lookOn = Quaternion.LookRotation (T_aiTarget.position - this.gameObject.transform.position);
			// Only the yaw is kept, so the guard turns upright toward the player.
			_lookOn = Quaternion.Euler (0, _lookOn.eulerAngles.y, 0);
			transform.rotation = Quaternion.Slerp (this.gameObject.transform.rotation, _lookOn, 3f * Time.deltaTime);
		}
	}

	public override void DeathAnimation ()
	{
		base.DeathAnimation ();
		_isDead = true;
		agent.Stop ();
		myAnimator.SetTrigger ("Death");
		myAnimator.SetBool ("Fire", false);
		
		// Each guard death asks the boss to alert all its AI.
		_goBoss.AlertALLAI ();
	}

	public	void CheckingDistance(GameObject obj)
	{
		float _distance = Vector3.Distance (this.transform.position, obj.transform.position);
		// Only a following guard reacts: within 3.5 units of obj it goes on alert, otherwise it
		// only logs.
		if (!_isFollow)
			return;
		if (_distance < 3.5f) {
			AlertFuction (true);
			print ("Level failed");
		} else {
			print ("Level win");
		}
	}
}
