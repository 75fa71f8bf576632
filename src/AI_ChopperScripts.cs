/*
 * Controls the gunner of a helicopter. It sets aim spread, fire rate and life from its difficulty,
 * fires in bursts at the player, and dies together with its parent ChopperScript.
 * AIShootingFUnction faces the target and asks the IKHandler for a 2 to 3 second burst between
 * waits of mfShootingDelay. ChopperShootPLAyer spawns the bullets, but only while the parent's
 * mbshoot is set. Damage lowers a 100 point counter measured against the level's life, and
 * reaching zero kills both gunner and helicopter.
 */
using UnityEngine;
using System.Collections;

public class AI_ChopperScripts : AI_ActionsScript {

	private float mfShootingDelay;

	private float mfLifeTIme;
	public	Transform	mt_playerCharacter;
	public 	IKHandler	script_animIkHandler;
	int miBulletNo;
	GameObject NewBullet;
	public GameObject BulletPosition;
	private	float	mffire = 3.0f;
	private	float	mfCurrrentLife = 100.0f;

	void OnEnable ()
	{
		script_animIkHandler = this.GetComponent<IKHandler> ();
		mt_playerCharacter = GameObject.Find ("PlayerLookAt").transform; 
		// Configured in OnEnable; Start gives a gunner with no level a delay of 1 second, since
		// the int Random.Range(1, 2) can only return 1.
		SetAiConfigurationFunction ();
	}

	void Start ()
	{
		if (_mAiLevelState == AI_LevelState.None)
			mfShootingDelay = Random.Range (1, 2);
	}

	void SetAiConfigurationFunction ()
	{
		// Levels other than Easy, Medium and Hard leave delay, spread, life and fire rate
		// unchanged.
		if (_mAiLevelState == AI_LevelState.Easy) {
			mfShootingDelay = Random.Range (7, 11);
			mfGunAccuracy = 0.5f;
			mfLifeTIme = 30;
			miShootingFreaquency = 7;
		} else if (_mAiLevelState == AI_LevelState.Medium) {
			mfShootingDelay = Random.Range (5, 9);
			mfGunAccuracy = 0.2f;
			mfLifeTIme = 60;
			miShootingFreaquency = 5;
		} else if (_mAiLevelState == AI_LevelState.Hard) {
			mfShootingDelay = Random.Range (4, 5);
			mfGunAccuracy = 0.1f;
			mfLifeTIme = 90;
			miShootingFreaquency = 3;
		}
		T_aiTarget = mt_playerCharacter;
	}

	public	IEnumerator AIShootingFUnction ()
	{
		// Off game this waits a single frame, not until play resumes.
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
			yield return null;
		}
		
		mffire =  Random.Range(2f,3f);
		this.transform.LookAt(T_aiTarget);
		//this is chopper fire shoot..
		print ("reached pos get position ");
		StartCoroutine (script_animIkHandler.CallShootingFunction (mffire));
		yield return new WaitForSeconds (mfShootingDelay);
		// Each pass restarts itself with no exit, so the bursts continue until the object is
		// destroyed.
		StartCoroutine (AIShootingFUnction ());
		 
	}

	private void	RotationLookAt ()
	{
		Quaternion _lookOn = Quaternion.LookRotation (T_aiTarget.position - this.gameObject.transform.position);
		_lookOn = Quaternion.Euler (0, _lookOn.eulerAngles.y, 0);
		transform.rotation = Quaternion.Slerp (this.gameObject.transform.rotation, _lookOn, 10 * Time.deltaTime);
	}

	public void ChopperShootPLAyer ()
	{
		if (!gameObject.GetComponentInParent<ChopperScript> ().mbshoot)
			return;
		
		miBulletNo++;
		
		// With Hard's frequency of 3, calls 3, 6, 9 and so on fire.
		if (miBulletNo % miShootingFreaquency == 0) {
			print ("creating bullet");
			float _fAccuracy = Random.Range (-mfGunAccuracy, mfGunAccuracy);
			NewBullet = Instantiate (_goBulletPrefab, BulletPosition.transform.position, BulletPosition.transform.rotation);
			Vector3 v_targetPosi = new Vector3 (T_aiTarget.position.x + _fAccuracy, T_aiTarget.position.y + _fAccuracy, T_aiTarget.position.z + _fAccuracy);	
			NewBullet.GetComponent<Rigidbody> ().AddForce ((v_targetPosi - BulletPosition.transform.position).normalized * pmfBulletSpeed);
			Destroy (NewBullet, 1.0f);
		}
	}

	public override void DeathAnimation ()
	{
		base.DeathAnimation ();
		script_animIkHandler.DeathAnimation ();
		ImLifeBar.fillAmount = 0.0f;
		gameObject.GetComponentInParent<ChopperScript> ().DeathAnimation ();
		Destroy (this.gameObject,0.2f);
	}

	public override void OnUpdateHealthCount ()
	{
		// Hits in the 0.2 seconds between death and destruction are ignored.
		if (mfCurrrentLife <= 0.0f)
			return;
		mfCurrrentLife -= StaticVariables.i_Assault_BulletDamage;
		// Current life starts at 100 whatever the level. On Easy (30), a 10 damage hit gives 90 /
		// 30 = 3, and since Image clamps fillAmount to 1 the bar stays full until current life
		// drops below 30.
		float	l_TempCal = mfCurrrentLife / mfLifeTIme;
		ImLifeBar.fillAmount = l_TempCal;
		if (l_TempCal <= 0.0f) {
			DeathAnimation();
		} else {
			base.OnUpdateHealthCount ();
			script_animIkHandler.BulletHitAnimation ();
		}
		CheckForCanvas();
	}
	
	void	CheckForCanvas()
	{
		if (mfCurrrentLife <= 0.0f && LifeBar_Canvas != null) {
			LifeBar_Canvas.SetActive(false);
		}
	}
	
}
