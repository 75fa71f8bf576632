/*
 * Drives a standard enemy soldier. It picks a look and a difficulty profile, waits for an alert to
 * run along a NavMeshAgent path, then stands in cover and fires at the player until killed.
 * OnEnable caches components and the player target before Start applies the level profile, which
 * needs that target. DelayOnAlert clears MbReachedPOs so Update's distance check watches for
 * arrival; on arrival the agent is switched off and AIShootingFUnction loops while the state stays
 * Cover. Hits arrive through OnUpdateHealthCount or HeadShotFunction, and both end in
 * DeathAnimation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;

public class AI_BehaviuorScript : AI_ActionsScript {
	private NavMeshAgent agent;
	public IKHandler	script_animIkHandler;
	public	Transform	mt_playerCharacter;
	
	private float mfShootingDelay = 0.0f;
	[HideInInspector]public float mfLifeTIme;
	
	public Material []	_BodyMaterial;
	private SkinnedMeshRenderer _bodyColor;
	public GameObject _bodyParts;
	private float animSpeed;
	//BulletCode

	[Space]private GameObject NewBullet;
	public float mfBulletSpeed = 0.0f;
	public GameObject BulletPrefab;
	public GameObject BulletPosition;
	private GameObject bulletShot;
	private int miBulletNo;
	public GameObject GUNobj;

	public float mfCurrrentLife;
	/// <summary>
	/// Starts true so CalculatingDistance does nothing until DelayOnAlert has sent the soldier
	/// somewhere.
	/// </summary>
	private bool MbReachedPOs = true;
	private float mffire = 3.0f;
	[HideInInspector]public bool mbalive = true;

	void OnEnable ()
	{
		agent = GetComponent<NavMeshAgent> ();
		mbalive = true;
		script_animIkHandler = this.GetComponent<IKHandler> ();
		mt_playerCharacter = GameObject.Find ("PlayerLookAt").transform;
		_bodyColor = _bodyParts.GetComponent<SkinnedMeshRenderer>();
		_bodyColor.material = _BodyMaterial[Random.Range (0,_BodyMaterial.Length)];
		// Stored so AnimatorContoler can restore the agent's speed after a pause has set it to
		// zero.
		animSpeed = agent.speed;
		mffire = Random.Range (0.5f, 1.25f);
	}

	void Start ()
	{
		SetAiConfigurationFunction ();
		// Integer Random.Range excludes its maximum, so this yields 2.
		mfShootingDelay = Random.Range (2, 3);
	}

	void SetAiConfigurationFunction ()
	{
		// Every branch sets a nonzero miShootingFreaquency, which ShootPLAyer divides by; levels
		// outside 1 to 8 take the last profile.
		if (mi_AILevel == 1) {
			mfShootingDelay = Random.Range (7, 11);
			mfGunAccuracy = 0.5f;
			mfLifeTIme = 150;
			miShootingFreaquency = 7;
		} else if (mi_AILevel == 2) {
			mfShootingDelay = Random.Range (6, 9);
			mfGunAccuracy = 0.45f;
			mfLifeTIme = 200;
			miShootingFreaquency = 5;
		} else if (mi_AILevel == 3) {
			mfShootingDelay = Random.Range (4, 8);
			mfGunAccuracy = 0.4f;
			mfLifeTIme = 300;
			miShootingFreaquency = 7;
		} else if (mi_AILevel == 4) {
			mfShootingDelay = Random.Range (4, 6);
			mfGunAccuracy = 0.35f;
			mfLifeTIme = 350;
			miShootingFreaquency = 4;
		} else if (mi_AILevel == 5) {
			mfGunAccuracy = 0.3f;
			mfLifeTIme = 400;
			miShootingFreaquency = 3;
		} else if (mi_AILevel == 6) {
			mfShootingDelay = Random.Range (3, 5);
			mfGunAccuracy = 0.25f;
			mfLifeTIme = 500;
			miShootingFreaquency = 2;
		} else if (mi_AILevel == 7) {
			mfShootingDelay = Random.Range (3, 5);
			mfGunAccuracy = 0.2f;
			mfLifeTIme = 600;
			miShootingFreaquency = 2;
		} else if (mi_AILevel == 8) {
			mfShootingDelay = Random.Range (3, 5);
			mfGunAccuracy = 0.15f;
			mfLifeTIme = 700;
			miShootingFreaquency = 2;
		} else {
			mfShootingDelay = Random.Range (3, 5);
			mfGunAccuracy = 0.1f;
			mfLifeTIme = 700;
			miShootingFreaquency = 2;
		}
		// Narrows the spread for every level, e.g. level 1 goes from 0.5 to about 0.167 units of
		// aim offset per axis.
		mfGunAccuracy /= 3.0f;
		// mt_playerCharacter is already set here because OnEnable runs before Start.
		T_aiTarget = mt_playerCharacter;
		mfCurrrentLife = mfLifeTIme; //Current Life bar of the AI
	}

	// AI movement Control invoke Function
	public IEnumerator DelayOnAlert (float _delay, Transform _targetPosi)
	{
		yield return new WaitForSeconds (_delay);
		// Re-arms the arrival check in CalculatingDistance for this new run.
		MbReachedPOs = false;
		if (script_animIkHandler) {
			script_animIkHandler.AlertRunToPosition ();
		} else {
			Debug.Log("Null");
		}
		SetTransitionPoint (_targetPosi);
	}

	public void SetTransitionPoint(Transform obj)
	{
		if(this.gameObject != null)
			agent.destination = obj.position;
	}

	// Checking the Animator And distance Of states of enemy
	void Update ()
	{
		// Runs before the pause check, so animation and movement are frozen or restored even while
		// a popup is shown.
		AnimatorContoler ();
		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
			return;

		if (this.gameObject == null)
			return;

		CalculatingDistance ();
	}

	private void CalculatingDistance ()
	{
		if (MbReachedPOs)
			return;
		// pathPending is checked first because remainingDistance is not meaningful until the path
		// has been computed.
		if (!agent.pathPending && agent.remainingDistance <= 0.5f) {
			if (script_animIkHandler) {
				this.transform.LookAt (mt_playerCharacter);
				_mAiState = AIState.Cover;
				// Switching the agent off keeps the soldier in place while in cover; the Cover
				// state set just above is what keeps AIShootingFUnction looping.
				agent.enabled = false;
				StartCoroutine (AIShootingFUnction ());
				Invoke ("ResetValues", 0.1f);
			}
			// Set even without an IKHandler, so arrival is handled only once per DelayOnAlert.
			MbReachedPOs = true;
		}
	}

	//Idle Animation
	private void ResetValues ()
	{
		script_animIkHandler.IdleAlertPosition ();
	}

	//Animation Control of Ai
	public void AIAnimationBehaiuor ()
	{
		if(!mbalive)
			return;
		switch (_Maicoverstate) {
		case AICoverState.None:
			print (" set which animation u want ");
			break;
		case AICoverState.LeftSideCover:
			script_animIkHandler.SideRightCover ();
			break;
		case AICoverState.RightSideCover:
			script_animIkHandler.SideLeftCover ();
			break;
		case AICoverState.LeftSitandUpCover:
			script_animIkHandler.SitCover ();
			break;
		case AICoverState.StandAndShoot:
			script_animIkHandler.StandAndShootFunction ();
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Each pass starts a new coroutine of itself, so the loop continues only while _mAiState stays
	/// Cover. A pass chooses a 1.5 to 3 second pause and a 1.5 to 6 second burst length, which it
	/// hands to the IKHandler.
	/// </summary>
	private IEnumerator AIShootingFUnction ()
	{
		if (_mAiState == AIState.Cover) {
			mfShootingDelay = Random.Range (1.5f, 3.0f);
			mffire = Random.Range (1.5f, 6);
			AIAnimationBehaiuor ();
			StartCoroutine (script_animIkHandler.CallShootingFunction (mffire));
			yield return new WaitForSeconds (mfShootingDelay);
			StartCoroutine (AIShootingFUnction ());
		}
	}

	public override void DeathAnimation ()
	{
		base.DeathAnimation ();
		mbalive = false;
		mfLifeTIme = 0.0f;
		ImLifeBar.fillAmount = 0.0f;
		CheckForCanvas ();
		float	l_fInvokeTime = 0.1f;
		if(StaticVariables.mGunSelectedState == eLEVEL_GUN_STATE.Sniper || StaticVariables.mGunSelectedState == eLEVEL_GUN_STATE.RPG)
		{
			l_fInvokeTime = 0.1f;
		}
		
		// The death animation starts after 0.1 seconds, and the object is removed 2.5 seconds
		// after this call.
		Invoke("InvokeDeath",l_fInvokeTime);

		Invoke ("DelateObject", 2.5f);
		// With the sniper selected, this bonus adds to any score the caller already gave, e.g. a
		// level 3 kill from OnUpdateHealthCount earns 150 there plus 225 here.
		if(StaticVariables.mGunSelectedState == eLEVEL_GUN_STATE.Sniper)
			InGameUIManager.Instance.UpdateScoreForLevel (75 * mi_AILevel);
	}

	void	CheckForCanvas()
	{
		if (mfLifeTIme <= 0.0f && LifeBar_Canvas != null) {
			LifeBar_Canvas.SetActive(false);
		}
	}

	void InvokeDeath()
	{
		script_animIkHandler.DeathAnimation ();
	}

	void DelateObject()
	{
		// Destroy takes effect at the end of the frame, so the gameObject reference is still
		// usable for the list removal that follows.
		Destroy (this.gameObject);
		AI_managerScripts.Instance.AI_CharactersList.Remove(this.gameObject);
	}

	//Shooting animation of AI if player is on target
	public void ShootPLAyer ()
	{
		if(!mbalive)
			return;
		miBulletNo++;
		// Only every miShootingFreaquency-th call fires; with a frequency of 5, calls 5, 10, 15
		// and so on spawn bullets.
		if (miBulletNo % miShootingFreaquency == 0) {
			float _fAccuracy = Random.Range (-mfGunAccuracy, mfGunAccuracy);
			bulletShot = Instantiate (_bulletShot, BulletPosition.transform.position, Quaternion.identity);
			bulletShot.GetComponent<ParticleSystem> ().Play ();
			Destroy (bulletShot,0.2f);
			NewBullet = Instantiate (BulletPrefab, BulletPosition.transform.position, Quaternion.identity);
			// Damage scales with level and is capped at 12: level 3 gives 9, while level 5 would
			// give 15 and is cut to 12.
			NewBullet.GetComponent<AI_bulletScript>().iBulletHitVal = 3 * mi_AILevel;
			if(NewBullet.GetComponent<AI_bulletScript>().iBulletHitVal > 12)
				NewBullet.GetComponent<AI_bulletScript>().iBulletHitVal = 12;

			// The same random offset is added to all three axes, so misses fall along the diagonal
			// through the target.
			Vector3 v_targetPosi = new Vector3 (T_aiTarget.position.x + _fAccuracy, T_aiTarget.position.y + _fAccuracy, T_aiTarget.position.z + _fAccuracy);	
			NewBullet.GetComponent<Rigidbody>().AddForce((v_targetPosi - BulletPosition.transform.position).normalized * 0.1f,ForceMode.Impulse);
			
		}
	}

	public override void OnUpdateHealthCount ()
	{
		if(!mbalive)
			return;
		mfCurrrentLife -= StaticVariables.i_Assault_BulletDamage;
		// Health is shown as a fraction of the level's full life, e.g. 150 life after a 30 damage
		// hit gives 120 / 150 = 0.8.
		float	l_TempCal = mfCurrrentLife / mfLifeTIme;
		ImLifeBar.fillAmount = l_TempCal;
		// Any ratio under 0.001, including negatives from overkill, counts as a kill; mbalive is
		// cleared first, so later hits return at the top.
		if (l_TempCal < 0.001f) {
			mbalive = false;
			InGameUIManager.Instance.UpdateScoreForLevel (50 * mi_AILevel);
			if(StarRewardsManager.Instance)
				StarRewardsManager.Instance.OnKillEnemy();
			DeathAnimation ();
		} else if(mbalive){
			script_animIkHandler.BulletHitAnimation ();
			base.OnUpdateHealthCount ();
		}
		CheckForCanvas ();
	}

	public	void	HeadShotFunction()
	{
		if(!mbalive)
			return;
		mbalive = false;
		if(StarRewardsManager.Instance)
			StarRewardsManager.Instance.OnKillEnemy();
		if(StarRewardsManager.Instance)
			StarRewardsManager.Instance.OnHeadShot();
		InGameUIManager.Instance.UpdateScoreForLevel (75 * mi_AILevel);
		DeathAnimation ();
	}

	void AnimatorContoler ()
	{
		// Without an Animator on the IKHandler, neither the animation speed nor the agent speed is
		// changed.
		if (script_animIkHandler.anim_Character) {
			if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame) {
				script_animIkHandler.anim_Character.speed = 0;
				agent.speed = 0;
			} else {
				script_animIkHandler.anim_Character.speed = 1;
				agent.speed = animSpeed;
			}
		}
	}

}
