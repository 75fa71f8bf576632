/*
 * Drives a stationary jeep-mounted enemy. It turns toward the object named "PlayerLookAt", starts
 * shooting once the player comes within PlayerShootingDistance, and loses health on each hit until
 * it dies. SetAiConfigurationFunction sets delay, accuracy, life and firing rate from mi_AILevel.
 * It has to run before hits are counted, because it is what fills mfLifeTIme. Shooting runs as a
 * coroutine that restarts itself and drives the IK handler, while ChopperShootPLAyer spawns the
 * actual bullets.
 */
using UnityEngine;
using System.Collections;

public class AI_JeepArmy : AI_ActionsScript
{
	private float mfShootingDelay;
	private float mfLifeTIme;
	public Transform mt_playerCharacter;
	public IKHandler script_animIkHandler;
	public float PlayerShootingDistance;
	int miBulletNo;
	GameObject NewBullet;
	GameObject GunShotEffect;
	public GameObject BulletPosition;
	public bool mbAmSeeing;
	public SkinnedMeshRenderer MyObjectRenderer;
	public bool StartShoot = false;
	float mffire = 3;
	float mfCurrrentLife = 100;
	void OnEnable()
	{
		script_animIkHandler = GetComponent<IKHandler>();
		// The same transform is the aim target for both the base class and this script.
		T_aiTarget = mt_playerCharacter =  GameObject.Find("PlayerLookAt").transform;
	}
	public void SetAiConfigurationFunction()
	{
		if(mi_AILevel == 1)
		{
			// Random.Range with integer bounds excludes the upper bound, so level 1 waits 7 to 10
			// seconds.
			mfShootingDelay = Random.Range(7,11);
			mfGunAccuracy = 0.5f;
			mfLifeTIme = 150;
			miShootingFreaquency = 7;
		}
		else if(mi_AILevel ==2)
		{
			mfShootingDelay = Random.Range(6,9);
			mfGunAccuracy = 0.45f;
			mfLifeTIme = 200;
			miShootingFreaquency = 5;
		}
		else if(mi_AILevel == 3)
		{
			mfShootingDelay = Random.Range(4,8);
			mfGunAccuracy = 0.4f;
			mfLifeTIme = 300;
			miShootingFreaquency = 7;
		}
		else if(mi_AILevel == 4)
		{
			mfShootingDelay = Random.Range(4,6);
			mfGunAccuracy = 0.35f;
			mfLifeTIme = 350;
			miShootingFreaquency = 4;
		}
		else if(mi_AILevel == 5)
		{
			mfShootingDelay = Random.Range(3,6);
			mfGunAccuracy = 0.3f;
			mfLifeTIme = 400;
			miShootingFreaquency = 3;
		}
		else if(mi_AILevel == 6)
		{
			mfShootingDelay = Random.Range(3,5);
			mfGunAccuracy = 0.25f;
			mfLifeTIme = 500;
			miShootingFreaquency = 2;
		}
		else if(mi_AILevel == 7)
		{
			mfShootingDelay = Random.Range(2,5);
			mfGunAccuracy = 0.2f;
			mfLifeTIme = 600;
			miShootingFreaquency =1;
		}
		else if(mi_AILevel == 8)
		{
			mfShootingDelay = Random.Range(2,4);
			mfGunAccuracy = 0.15f;
			mfLifeTIme = 700;
			miShootingFreaquency = 1;
		}
		else 
		{
			mfShootingDelay = Random.Range(1,3);
			mfGunAccuracy = 0.1f;
			mfLifeTIme = 700;
			miShootingFreaquency = 1;
		}
		// The accuracy is the range of a random aim offset, so dividing narrows it: level 1's 0.5
		// becomes about 0.167.
		mfGunAccuracy/= 3;
		txt_AILevel.text = string.Empty + mi_AILevel;
		mfCurrrentLife = mfLifeTIme;
		T_aiTarget = mt_playerCharacter=  GameObject.Find("PlayerLookAt").transform;
	}
	
	
	IEnumerator AIShootingFUnction()
	{	
		// The condition is only checked as each cycle starts. Once it fails the chain ends, and
		// CheckingDistance only starts it on first sight.
		if(StartShoot && _mAiState == AIState.Cover)
		{
			mfShootingDelay = Random.Range(1,3);

			StartCoroutine(script_animIkHandler.CallShootingFunction(mffire));
			yield return new WaitForSeconds(mfShootingDelay);
			StartCoroutine(AIShootingFUnction());
		}

		
	}
	public void ChopperShootPLAyer()
	{
		if(StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
		{
			return;
		}
		if(!mbAmSeeing)
		{
			return;
		}
		miBulletNo++;
		// Only every miShootingFreaquency-th call spawns a bullet: with 5, calls 5, 10 and 15
		// fire.
		if(miBulletNo % miShootingFreaquency == 0)
		{			
			float Randomhit = Random.Range(-mfGunAccuracy,mfGunAccuracy);
			NewBullet = Instantiate(_goBulletPrefab,BulletPosition.transform.position,BulletPosition.transform.rotation);
			GunShotEffect = Instantiate(_bulletShot,BulletPosition.transform.position,BulletPosition.transform.rotation);
			GunShotEffect.GetComponent<ParticleSystem>().Play();
			// The same random offset is added to all three axes, so shots scatter along one
			// diagonal through the target.
			Vector3 Getpos = new Vector3(T_aiTarget.position.x + Randomhit,T_aiTarget.position.y + Randomhit,T_aiTarget.position.z + Randomhit);
			NewBullet.GetComponent<Rigidbody>().AddForce((Getpos - BulletPosition.transform.position).normalized * 0.1f,ForceMode.Impulse);
			Destroy(GunShotEffect,0.3f);
		}
		
	}


	
	void Update()
	{
		SmoothLooAtrotation();
		CheckingDistance();
	}


	void SmoothLooAtrotation()
	{
		Quaternion newRotation = Quaternion.LookRotation(T_aiTarget.position - gameObject.transform.position);
		transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, newRotation, 1* Time.deltaTime);
	}
	void CheckingDistance()
	{
		if(mbAmSeeing)
		{

			// Once the player has been seen, the distance check stops, so the shooting loop is
			// started only once.
			return;
		}
		float ffDistance = Vector3.Distance(transform.position,T_aiTarget.transform.position);
		if(ffDistance < PlayerShootingDistance)
		{
			mbAmSeeing = true;
			StartShoot = true;
			StartCoroutine(AIShootingFUnction());
		}
	}
	public override void  OnUpdateHealthCount ()
	{
		mfCurrrentLife -= StaticVariables.i_Assault_BulletDamage;
		// Fill is the remaining fraction. With a lifetime of 150 and damage of 30, the first hit
		// leaves 120/150 = 0.8.
		float CurrTime = mfCurrrentLife/ mfLifeTIme;
		ImLifeBar.fillAmount = CurrTime;
		if(CurrTime <= 0)
		{
			InGameUIManager.Instance.UpdateScoreForLevel(50 * mi_AILevel);
			if(StarRewardsManager.Instance)
			{
				StarRewardsManager.Instance.OnKillEnemy();
			}
			DeathAnimation();
		}
		else
		{
			script_animIkHandler.BulletHitAnimation();
			base.OnUpdateHealthCount();
		}
		CheckForCanvas();
		
	}
	public void HeadShotFunction()
	{
		// An already-dead jeep returns here, so a second headshot cannot award score again.
		if(mfCurrrentLife <= 0)
		{
			return;
		}
		mfCurrrentLife = 0;
		if(StarRewardsManager.Instance)
		{
			StarRewardsManager.Instance.OnKillEnemy();
		}
		if(StarRewardsManager.Instance)
		{
			StarRewardsManager.Instance.OnHeadShot();
		}
		InGameUIManager.Instance.UpdateScoreForLevel(75 * mi_AILevel);
		DeathAnimation();
	}
	void CheckForCanvas()
	{
		if(mfCurrrentLife <= 0 && LifeBar_Canvas != null)
		{
			LifeBar_Canvas.SetActive(false);
		}
	}
	public override void DeathAnimation ()
	{
		base.DeathAnimation ();
		// The parent must handle DestroyingJeep; by default SendMessage reports an error when no
		// receiver exists.
		transform.gameObject.transform.parent.SendMessage("DestroyingJeep");
		script_animIkHandler.DeathAnimation();
		ImLifeBar.fillAmount = 0;
		LifeBar_Canvas.SetActive(false);
		Destroy(gameObject);
	}
	
}
