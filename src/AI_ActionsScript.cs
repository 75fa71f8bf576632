using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Cover pose a soldier takes at its cover point.
/// </summary>
public enum AICoverState
{
	None,
	LeftSideCover,
	RightSideCover,
	LeftSitandUpCover,
	StandAndShoot,
}

public enum AI_LevelState
{
	None,
	Easy,
	Medium,
	Hard,
}

/// <summary>
/// A soldier's firing loop repeats only while the state is Cover.
/// </summary>
public enum AIState
{
	None,
	Cover,
}

/// <summary>
/// Base of every enemy script: the level, aim and gun settings set on the prefab or by
/// AI_managerScripts, the life bar, and what every hit and death share.
/// </summary>
public class AI_ActionsScript : MonoBehaviour {

	public int			mi_AILevel;
	public Text			txt_AILevel;

	[Space]
	public AICoverState	_Maicoverstate;
	public AI_LevelState	_mAiLevelState;
	public AIState		_mAiState;

	[Space]
	public float		mfGunAccuracy;
	// Only every miShootingFreaquency-th shot fires a bullet; it is a modulus, so it must not be 0.
	public int			miShootingFreaquency = 1;
	public Transform	T_aiTarget;

	[Space]
	public Image		ImLifeBar;
	public GameObject	LifeBar_Canvas;

	[Space]
	public GameObject	_bulletShot;
	public GameObject	_goBulletPrefab;
	public Transform[]	GunPoint;
	public float		pmfBulletSpeed;
	public GameObject	_DroneExplossion;
	public float		mfDelayForShoot;

	/// <summary>
	/// Leaving the Cover state ends a soldier's firing loop.
	/// </summary>
	public virtual void DeathAnimation ()
	{
		_mAiState = AIState.None;
	}

	/// <summary>
	/// A hit that does not kill.
	/// </summary>
	public virtual void OnUpdateHealthCount ()
	{
		if (SoundsHandler.Instance)
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Impact_Enemy);
	}

	/// <summary>
	/// The firing loop of enemies that fire on their own; the base fires nothing.
	/// </summary>
	public virtual IEnumerator ShootingFreaquency (float mDelay)
	{
		yield break;
	}

	/// <summary>
	/// The enemy test menu's "die".
	/// </summary>
	public virtual void TriggerPress ()
	{
		DeathAnimation ();
	}
}
