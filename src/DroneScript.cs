/*
 * Flies a drone enemy from mtStartPos toward mtEndpos along a straight line bent by two animation
 * curves, then hovers near the end point and fires pairs of bullets at T_aiTarget. DelayOnAlert
 * turns movement on, and LateUpdate then runs MoveDrone and FloatingDrone each frame while the
 * popup state is InGame. Arriving within 2 units starts two self-repeating coroutines.
 * DelayForRando drifts the drone with iTween and toggles mbshoot, and ShootingFreaquency fires
 * only while mbshoot is true. Damage through OnUpdateHealthCount, or a call to TriggerPress, leads
 * to DeathAnimation, which hands the drone and its parts to physics and schedules the blast and
 * removal.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DroneScript : AI_ActionsScript
{
	[Space(10)]
	public Transform		mtStartPos;
	public Transform		mtEndpos;

	[Space(10)]
	private	Vector3			mvCurrentPos;
	/// <summary>
	/// Path parameter from 0 to 1, used both as the factor between start and end and as the sample
	/// time for the curves.
	/// </summary>
	public float			mfTime;
	public float			mfSpeedVal;

	/// <summary>
	/// Needs at least two curves: element 0 is added to y and z, and element 1 is subtracted from
	/// x.
	/// </summary>
	public AnimationCurve[]	MyPathCurve;

	[HideInInspector]
	public bool				mbAlive;

	[Space(10)]
	private Rigidbody		DroneRB;
	private bool			mbshoot;
	private bool			mb_StartMove;

	[HideInInspector]
	public float			mfLifeTIme;
	public GameObject[] DroneParts;

	public ParticleSystem mpart_droneOnFire;

	private bool			isShooting;
	private bool			MbReached;
	private Vector3			mvTempos;
	/// <summary>
	/// Seconds DelayForRando waits before its next cycle; it starts at 0, so the first cycle has no
	/// delay.
	/// </summary>
	private float			Delay;

	public float			mfCurrrentLife;

	void Awake()
	{
	}

	void OnEnable()
	{
		// Kept kinematic during the scripted flight so physics does not move the drone;
		// DeathAnimation turns this off to let it fall.
		DroneRB = this.gameObject.GetComponent<Rigidbody>();

		if (!DroneRB.isKinematic)
			DroneRB.isKinematic = true;

		// Throws an exception if no object named "PlayerLookAt" exists in the scene.
		T_aiTarget = GameObject.Find("PlayerLookAt").transform;

		mbAlive = true;
	}

	void Start()
	{
		mb_StartMove = false;
		mfCurrrentLife = mfLifeTIme;

		txt_AILevel.text = string.Empty + mi_AILevel;
	}

	void LateUpdate()
	{
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
			return;
		

		if (!mb_StartMove)
			return;

		if (!mbAlive)
		{
			// Once the drone is dead, any remaining iTween component is removed so its tweens stop
			// moving the transform.
			if (this.gameObject.GetComponent<iTween>())
			{
				Destroy(this.gameObject.GetComponent<iTween>());
			}
			return;
		}
		MoveDrone();
		FloatingDrone();

	}
	
	public IEnumerator DelayOnAlert(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		mb_StartMove = true;
		
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Drone);
		}
	}
	
	private void MoveDrone()
	{
		// Phase one covers mfTime below 0.9 at full speed, with the drone facing the target
		// directly. Example: start (0,0,0), end (10,0,0) and mfTime 0.5 give (5,0,0) before the
		// curve offsets; with mfSpeedVal 0.5 and 0.02 s frames, mfTime grows by 0.01 per frame and
		// reaches 0.9 in about 90 frames.
		if (mfTime < 0.9f)
		{
			if (MbReached)
			{
				return;
			}

			this.transform.position = LiearMove(mtStartPos.position, mtEndpos.position, mfTime);
			mvCurrentPos = this.transform.position;

			mvCurrentPos.z += MyPathCurve[0].Evaluate(mfTime);
			mvCurrentPos.y += MyPathCurve[0].Evaluate(mfTime);

			mvCurrentPos.x -= MyPathCurve[1].Evaluate(mfTime);

			this.transform.position = mvCurrentPos;

			mfTime += Time.deltaTime * mfSpeedVal;

			this.transform.LookAt(T_aiTarget);
		}
		// The final stretch up to 1.0 advances at half speed and turns gradually toward the
		// target, so the approach slows near the end point.
		if (mfTime > 0.9f && mfTime <= 1.0f)
		{
			if (MbReached)
			{
				return;
			}
			SmoothLooAtrotation();
			this.transform.position = LiearMove(mtStartPos.position, mtEndpos.position, mfTime);

			mvCurrentPos = this.transform.position;

			mvCurrentPos.z += MyPathCurve[0].Evaluate(mfTime);
			mvCurrentPos.y += MyPathCurve[0].Evaluate(mfTime);

			mvCurrentPos.x -= MyPathCurve[1].Evaluate(mfTime);

			this.transform.position = mvCurrentPos;

			mfTime += Time.deltaTime * mfSpeedVal / 2.0f;
		}

	}

	private Vector3 LiearMove(Vector3 pStartpos, Vector3 pEndpos, float pTime)
	{
		return pStartpos + (pEndpos - pStartpos) * pTime;
	}

	private void FloatingDrone()
	{
		// Distance is measured from the curve-offset position, so the drone counts as arrived only
		// if the curve offsets near the end of the path leave it within 2 units of mtEndpos.
		float dist = Vector3.Distance(mvCurrentPos, mtEndpos.transform.position);

		// MbReached lets this block run once, so each coroutine starts a single time; it also
		// stops MoveDrone from moving the drone.
		if (dist < 2.0f && !MbReached)
		{
			MbReached = true;
			mvTempos = mtEndpos.position;

			StartCoroutine(DelayForRando(mvTempos));
			
			StartCoroutine(ShootingFreaquency(mfDelayForShoot));  //starting firing
		}

		if (MbReached)
		{
			mvCurrentPos = Vector3.Lerp(this.transform.position, mvTempos, 10.0f * Time.deltaTime);
		}
	}

	private IEnumerator DelayForRando(Vector3 pos)
	{
		yield return new WaitForSeconds(Delay);

		// The integer overload excludes its maximum, so the next wait is 1 or 2 seconds.
		Delay = UnityEngine.Random.Range(1, 3);

		//Random Shoot

		if (mbshoot)
			mbshoot = false;
		else
			mbshoot = true;

		// Restarts itself, so the drift and the shoot toggle repeat for the life of the object;
		// because each cycle flips mbshoot, firing and quiet periods alternate.
		StartCoroutine(DelayForRando(pos));
		iTween.RotateTo(gameObject,
			iTween.Hash(
				"z", UnityEngine.Random.Range(30, -30),
				"time", 4,
				"easetype", iTween.EaseType.easeInOutSine
			));
		// Drifts within about one unit of the arrival point on x and y over 4 seconds; the pos
		// argument is passed on, but the target comes from mvTempos.
		iTween.MoveTo(gameObject,
			iTween.Hash(
				"y", mvTempos.y + UnityEngine.Random.Range(1f, -1f),
				"x", mvTempos.x + UnityEngine.Random.Range(1f, -1f),
				"time", 4,
				"easetype", iTween.EaseType.easeInOutSine
			));
	}

#region ==DRONE SHOOTING===

	private GameObject NewBullet1;
	private GameObject NewBullet2;

	private GameObject Efx1;
	private GameObject Efx2;
	
	private int miBulletNo;

#endregion

	public override IEnumerator ShootingFreaquency(float Delay)
	{
		if (StaticVariables.mPopUpState == ePOPUP_STATE.InGame && mbshoot)
		{
			SmoothLooAtrotation();

			miBulletNo++;
			// Only every miShootingFreaquency-th tick fires: with 3, ticks 3, 6 and 9 shoot. A
			// value of 0 throws a DivideByZeroException.
			if (miBulletNo % miShootingFreaquency == 0)
			{
				float _fAccuracy = UnityEngine.Random.Range(-mfGunAccuracy, mfGunAccuracy);

				//Instantiate Bullet and Shoot it towards the player with offset
				// Instantiate bullet at gun tip.
				NewBullet1 = Instantiate(_goBulletPrefab, GunPoint[0].transform.position, GunPoint[0].transform.rotation);
				NewBullet2 = Instantiate(_goBulletPrefab, GunPoint[1].transform.position, GunPoint[1].transform.rotation);

				NewBullet1.GetComponent<AI_bulletScript>().iBulletHitVal = 5;
				NewBullet2.GetComponent<AI_bulletScript>().iBulletHitVal = 5;

				Efx1 = Instantiate(_bulletShot, GunPoint[0].transform.position, GunPoint[0].transform.rotation);
				Efx2 = Instantiate(_bulletShot, GunPoint[1].transform.position, GunPoint[1].transform.rotation);

				Efx1.GetComponent<ParticleSystem>().Play();
				Efx2.GetComponent<ParticleSystem>().Play();

				// One random offset is added to all three axes, so shots spread along the diagonal
				// through the target.
				Vector3 tDirVector = new Vector3(T_aiTarget.position.x + _fAccuracy, T_aiTarget.position.y + _fAccuracy, T_aiTarget.position.z + _fAccuracy);

				NewBullet1.GetComponent<Rigidbody>().AddForce(
					(tDirVector - GunPoint[0].transform.position).normalized * pmfBulletSpeed);
				NewBullet2.GetComponent<Rigidbody>().AddForce(
					(tDirVector - GunPoint[1].transform.position).normalized * pmfBulletSpeed);

				// Bullets live for one second and muzzle effects for 0.3 seconds.
				Destroy(NewBullet1, 1.0f);
				Destroy(NewBullet2, 1.0f);

				Destroy(Efx1, 0.3f);
				Destroy(Efx2, 0.3f);
			}

		}

		// The wait comes before the alive check, so one more delay passes after death before the
		// loop stops; while the state is not InGame, ticks continue but nothing fires.
		yield return new WaitForSeconds(Delay);
		if (mbAlive)
			StartCoroutine(ShootingFreaquency(Delay));
	}

#region ====DEATH ANIMATION FUNC====

	private GameObject Explosion;

#endregion

	public override void DeathAnimation()
	{
		// Stops repeat kills, so score and achievements are awarded only once.
		if (!mbAlive)
			return;

		base.DeathAnimation();

		mpart_droneOnFire.Play();

		mbAlive = false;

		mfLifeTIme = 0;
		ImLifeBar.fillAmount = 0;

		// Lets gravity take the drone, which OnEnable held kinematic.
		DroneRB.isKinematic = false;

		if (this.gameObject.GetComponent<iTween>())
		{
			Destroy(this.gameObject.GetComponent<iTween>());
		}

		Explosion = Instantiate(_DroneExplossion, this.gameObject.transform.position, Quaternion.identity);

		// Parenting the explosion makes it follow the falling drone.
		Explosion.transform.parent = this.gameObject.transform;
		
		ExplossionParts();

		if (LifeBar_Canvas)
		{
			LifeBar_Canvas.SetActive(false);
		}

		// Timeline after death: at 1 s BlastEffect counts the kill and schedules destruction 2 s
		// later; at 2 s destroyAfterDelay removes the drone from the AI list.
		this.Invoke("BlastEffect", 1.0f);
		this.Invoke("destroyAfterDelay", 2.0f);

		CheckForCanvas();
		// Score scales with level; for example, level 3 gives 270.
		InGameUIManager.Instance.UpdateScoreForLevel(90 * mi_AILevel);
	}

	private void destroyAfterDelay()
	{
		if (AI_managerScripts.Instance) 
		{
			AI_managerScripts.Instance.AI_CharactersList.Remove(this.gameObject);
		}
	}

	private void CheckForCanvas()
	{
		if (mfCurrrentLife <= 0 && LifeBar_Canvas != null)
		{
			LifeBar_Canvas.SetActive(false);
		}
	}
	
	private void BlastEffect()
	{
		if (this.gameObject != null)
		{
			// Drone kill counter kept in PlayerPrefs, so it persists between sessions; the
			// achievement check reads it.
			int tempKills = PlayerPrefs.GetInt("Ach_Drone") + 1;
			PlayerPrefs.SetInt("Ach_Drone", tempKills);

			if (AchievmentsHandler.Instance)
			{
				AchievmentsHandler.Instance.CheckForAchievements();
			}

			if (SoundsHandler.Instance)
			{
				SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.DroneBlast);
			}

			Destroy(Explosion, 3.0f);
			Destroy(this.gameObject, 2.0f);
		}
	}

	private void ExplossionParts()
	{
		if (this.gameObject == null)
			return;

		for (var i = 0; i < DroneParts.Length; i++)
		{
			// Each entry of DroneParts needs a Rigidbody; every part gets a random horizontal
			// impulse and a random spin.
			DroneParts[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;

			DroneParts[i].gameObject.GetComponent<Rigidbody>().AddForce(
				UnityEngine.Random.Range(2, -2), 0, UnityEngine.Random.Range(2, -2), ForceMode.Impulse);

			DroneParts[i].gameObject.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.Range(5, -5),
				UnityEngine.Random.Range(5, -5), UnityEngine.Random.Range(5, -5), ForceMode.Impulse);
		}
	}

	private void SmoothLooAtrotation()
	{
		Quaternion rotation = Quaternion.LookRotation(T_aiTarget.position - this.gameObject.transform.position);
		// A Slerp factor of 10 × deltaTime turns about a sixth of the remaining angle per frame at
		// 60 fps.
		this.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, rotation, 10 * Time.deltaTime);
	}

	public override void TriggerPress()
	{
		DeathAnimation();
	}

	public override void OnUpdateHealthCount()
	{
		// Example: with mfLifeTIme 100 and damage 25, the first hit leaves 75 and a bar fill of
		// 0.75; the fourth hit reaches 0 and triggers DeathAnimation.
		mfCurrrentLife -= StaticVariables.i_Assault_BulletDamage;
		float fFillValue = mfCurrrentLife / mfLifeTIme;

		ImLifeBar.fillAmount = fFillValue;

		if (fFillValue <= 0.0f)
		{
			DeathAnimation();
		}
		else
		{
			base.OnUpdateHealthCount();
		}
		
		CheckForCanvas();
	}
}
