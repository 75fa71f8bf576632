/*
 * Drives an AI character's Animator from outside calls. The alert, idle and cover methods set the
 * "States" and "CoverSide" integers, CallShootingFunction toggles "Fire", and the hit and death
 * methods set triggers. Update eases the "Move" float toward 1 while States is 1 and toward 0
 * while States is 0, and skips this whenever the character has a parent. Each state method first
 * checks mbalive on the AI_BehaviuorScript attached to the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;


public class IKHandler : MonoBehaviour
{
	[HideInInspector]
	public	Animator            anim_Character;

	[HideInInspector]
	public	Transform           LeftHandIK;

	[HideInInspector]
	public	Transform           RightHandIK;
	
	public  float               lookIKweight;
	public  float               bodyIKweight;
	public  float               headIKWeight;
	public  float               eyeIKweight;
	public  float               clampIkweight;
	
	public	float				mf_weight = 1f;

	public	Transform			mt_lookIkPosition;
	
	private AI_BehaviuorScript	aiScript;

	private Vector3				aimAt;

	void OnEnable()
	{
		aiScript = GetComponent<AI_BehaviuorScript>();
	}

	void Start()
	{
		anim_Character = gameObject.GetComponent<Animator>();

		// Requires an object tagged "Player" in the scene.
		mt_lookIkPosition = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update()
	{
		// A parented character keeps whatever Move value it already has.
		if (this.gameObject.transform.parent != null)
			return;

		if (anim_Character.GetInteger("States") == 1 && anim_Character.GetFloat("Move") <= 1.0f)
		{
			// A Lerp factor of 10 × deltaTime closes about a sixth of the gap per frame at 60 fps,
			// so Move goes from 0 to about 0.17, then 0.31, and keeps approaching 1.
			anim_Character.SetFloat("Move", Mathf.Lerp(anim_Character.GetFloat("Move"), 1.0f, Time.deltaTime * 10));
		}
		else if (anim_Character.GetInteger("States") == 0 && anim_Character.GetFloat("Move") >= 0.0f)
		{
			anim_Character.SetFloat("Move", Mathf.Lerp(anim_Character.GetFloat("Move"), 0.0f, Time.deltaTime * 10));
		}
	}

	void OnAnimatorIK()
	{
		LookIKPosition();
	}

	private void LookIKPosition()
	{
		if (anim_Character.GetBool("Fire"))
		{
		}
	}

	private void HandPosition()
	{
		anim_Character.SetIKPositionWeight(AvatarIKGoal.LeftHand, mf_weight);
		anim_Character.SetIKPositionWeight(AvatarIKGoal.RightHand, mf_weight);

		anim_Character.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandIK.position);
		anim_Character.SetIKPosition(AvatarIKGoal.RightHand, RightHandIK.position);
	}
	
	public void AlertRunToPosition()
	{
		if (!aiScript.mbalive)
			return;

		anim_Character.SetTrigger("Alert");
		anim_Character.SetInteger("States", 1);
	}

	public void IdleAlertPosition()
	{
		if (!aiScript.mbalive)
			return;

		anim_Character.SetInteger("States", 0);
		// States drops to 0 for 0.1 s before cover state 2 is set; ChangeStateToCover checks
		// mbalive again because the character can die during that wait.
		Invoke("ChangeStateToCover", 0.1f);
	}

	private void ChangeStateToCover()
	{
		if (!aiScript.mbalive)
			return;

		anim_Character.SetInteger("States", 2);
	}

	public void SideRightCover()
	{
		if (!aiScript.mbalive)
			return;

		anim_Character.SetInteger("States", 2);
		anim_Character.SetInteger("CoverSide", 0);
	}

	public void SideLeftCover()
	{
		if (!aiScript.mbalive)
			return;

		anim_Character.SetInteger("States", 2);
		anim_Character.SetInteger("CoverSide", 1);
	}

	public void SitCover()
	{
		if (!aiScript.mbalive)
			return;

		anim_Character.SetInteger("States", 2);
		anim_Character.SetInteger("CoverSide", 2);
	}

	public void StandAndShootFunction()
	{
		if (!aiScript.mbalive)
			return;

		// A value of -1 clears the cover side without changing States.
		anim_Character.SetInteger("CoverSide", -1);
	}

	public IEnumerator CallShootingFunction(float mfDelay)
	{
		if (StaticVariables.mPopUpState == ePOPUP_STATE.InGame)
		{
			// Example: with mfDelay 0.5, Fire turns off at 0.5 s and back on at 1.0 s; outside
			// InGame, Fire is simply cleared.
			yield return new WaitForSeconds(mfDelay);

			anim_Character.SetBool("Fire", false);
			yield return new WaitForSeconds(mfDelay);
			anim_Character.SetBool("Fire", true);
		}
		else
		{
			yield return new WaitForSeconds(0.0f);
			anim_Character.SetBool("Fire", false);
		}

		Invoke("ShootTowardsPlayer", 1.5f);
	}

	private void ShootTowardsPlayer()
	{
	}

	public void BulletHitAnimation()
	{
		anim_Character.SetTrigger("Bullethit");
	}

	public void DeathAnimation()
	{

		// Persistent kill counter; this method has no alive check, so every call adds one.
		int tempKills = PlayerPrefs.GetInt("Ach_Kill") + 1;
		PlayerPrefs.SetInt("Ach_Kill", tempKills);
	
		if (AchievmentsHandler.Instance)
		{
			AchievmentsHandler.Instance.CheckForAchievements();
		}
		

		anim_Character.SetTrigger("Death");
		anim_Character.SetBool("Fire", false);
	}
}
