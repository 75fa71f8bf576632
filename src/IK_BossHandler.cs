/*
 * Pins the boss's hands to LeftHandIK and RightHandIK, in both position and rotation, on every IK
 * pass, and switches the Animator between an idle-firing state and a walking state. The mbIdle and
 * mbwalk flags let ChangeAnimation and ChangeAnimationTowalk fire their trigger only on a change,
 * so repeated calls do nothing until the other method runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IK_BossHandler : MonoBehaviour
{
	public Transform LeftHandIK;

	public Transform RightHandIK;

	private Animator anim_Character;

	public  float               lookIKweight;

	public  float               bodyIKweight;

	public  float               headIKWeight;

	public  float               eyeIKweight;

	public  float               clampIkweight;

	public  AnimatorStateInfo   _AiAnimationState;

	private bool				mbwalk;

	private bool				mbIdle;

	private Vector3               aimAt;

	/// <summary>
	/// Shared IK weight for both hands: 1 snaps the hands fully to the targets, and 0 leaves the
	/// animated pose.
	/// </summary>
	public float				mf_weight = 1.0f;

	void Start()
	{
		anim_Character = gameObject.GetComponent<Animator>();
	}

	void OnAnimatorIK()
	{
		// Skips IK when Start found no Animator.
		if (anim_Character != null)
			HandPosition();
	}

	private void HandPosition()
	{
		anim_Character.SetIKPositionWeight(AvatarIKGoal.LeftHand, mf_weight);
		anim_Character.SetIKPositionWeight(AvatarIKGoal.RightHand, mf_weight);

		anim_Character.SetIKRotationWeight(AvatarIKGoal.RightHand, mf_weight);
		anim_Character.SetIKRotationWeight(AvatarIKGoal.LeftHand, mf_weight);

		anim_Character.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandIK.rotation);
		anim_Character.SetIKRotation(AvatarIKGoal.RightHand, RightHandIK.rotation);

		anim_Character.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandIK.position);
		anim_Character.SetIKPosition(AvatarIKGoal.RightHand, RightHandIK.position);
	}

	public void ChangeAnimation()
	{
		if (!mbIdle)
		{

			anim_Character.SetBool("Fire", true);
			anim_Character.SetTrigger("Idle");
			mbIdle = true;
			mbwalk = false;
		}
	}

	public void ChangeAnimationTowalk()
	{
		if (!mbwalk)
		{

			anim_Character.SetBool("Fire", false);
			anim_Character.SetTrigger("Walk");
			mbIdle = false;
			mbwalk = true;
		}
	}


#region ===LOOK IK DOESN'T WORK ON THIS CHARACTER==

	private void LookIKPosition()
	{

		if (anim_Character.GetBool("Fire"))
		{
			print ("calling shooting");

			// Aim point used for the look-at weights and position while Fire is set.
			aimAt = this.transform.TransformPoint(this.gameObject.GetComponent<AI_BossScript>().T_aiTarget.position);

			anim_Character.SetLookAtWeight(lookIKweight, bodyIKweight, headIKWeight, eyeIKweight, clampIkweight);
			anim_Character.SetLookAtPosition(aimAt);
		}
	}

#endregion
}
