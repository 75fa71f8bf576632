using UnityEngine;

/// <summary>
/// Enemy bullet: wears down the cover in front of the player, or the life of the player or of the
/// protected character, by iBulletHitVal, then is gone.
/// </summary>
public class AI_bulletScript : MonoBehaviour {

	public int iBulletHitVal;

	void OnTriggerEnter (Collider col)
	{
		CoverScript _cover = col.gameObject.GetComponentInParent<CoverScript> ();
		if (_cover != null) {
			// CoverScript shows the new health and breaks at 0.
			_cover.f_CoverCurrentHealth -= iBulletHitVal;
			if (SoundsHandler.Instance)
				SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Impact_Cover);
			Destroy (this.gameObject);
		} else if (col.gameObject.CompareTag ("Player") || col.gameObject.CompareTag ("PlayerProtect")) {
			if (SoundsHandler.Instance)
				SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Impact_Player);
			col.gameObject.GetComponentInParent<PlayerBehaviour> ().PlayerLifeReduce (iBulletHitVal);
			Destroy (this.gameObject);
		}
	}
}
