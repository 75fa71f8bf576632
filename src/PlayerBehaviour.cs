using UnityEngine;
using UnityEngine.AI;
using System.Collections;

/// <summary>
/// On the player's root: the player's life, which enemy bullets wear down, and its death.
/// </summary>
public class PlayerBehaviour : MonoBehaviour {

	public float mf_PlayerMaxLife = 100;
	[HideInInspector]
	public float mf_PlayerCurrentLife;

	Animator anim_Player;

	void Awake ()
	{
		anim_Player = GetComponent<Animator> ();
		mf_PlayerCurrentLife = mf_PlayerMaxLife;
	}

	/// <summary>
	/// Called by AI_bulletScript when an enemy bullet reaches the player. The HUD shows the life
	/// left as a fraction; at zero the player dies and the level fails.
	/// </summary>
	public void PlayerLifeReduce (int iHitVal)
	{
		// A dead player takes no more hits.
		if (mf_PlayerCurrentLife <= 0)
			return;

		mf_PlayerCurrentLife -= iHitVal;
		if (mf_PlayerCurrentLife < 0)
			mf_PlayerCurrentLife = 0;

		if (InGameUIManager.Instance != null)
		{
			InGameUIManager.Instance.SetLifeForMainPlayer (mf_PlayerCurrentLife / mf_PlayerMaxLife);
		}

		if (mf_PlayerCurrentLife <= 0)
		{
			Die ();
			StartCoroutine (PlayerKilled (2f));
		}
	}

	/// <summary>
	/// isLFCalled makes the level fail once, whichever of the bullets or the patrol eyes ended the
	/// player first.
	/// </summary>
	IEnumerator PlayerKilled (float _delay)
	{
		if (StaticVariables.isLFCalled)
			yield break;

		StaticVariables.isLFCalled = true;
		yield return new WaitForSeconds (_delay);

		StaticVariables.str_LevelFailedReason = "Player got Killed..!!";
		GamePlayManager.Instance.OnLevelFailed ();
	}

	/// <summary>
	/// Plays the death, leaves the life at zero and stops the player where it stands.
	/// </summary>
	public void Die ()
	{
		mf_PlayerCurrentLife = 0;
		if (anim_Player)
		{
			anim_Player.SetTrigger ("Dead");
		}
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		if (agent)
		{
			agent.Stop ();
		}
	}
}
