/*
 * Tracks a cover object's health and shows it as a percentage on a canvas, swapping the intact
 * model for the hit model once health reaches zero. Start hides the canvas and picks a material
 * from the scene name. EnableCoverUI resets health and turns on per-frame refreshes, which
 * ChangeCoverHealth turns off when health is spent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoverScript : MonoBehaviour {
	#region Member Variables 

	public float f_CoverCurrentHealth;
	public float f_CoverMaxHealth;
	public GameObject obj_CoverNormal;
	public GameObject obj_CoverHit;
	public GameObject obj_Particle;
	public Material _coverDesert;
	public Material _CoverDock;
	public Material _CoverSlum;
	public Text UI_CoverText;
	public GameObject obj_Canvas;

	[HideInInspector]
	public bool isEnabledUI;
	private float _fLastHealth;
	private float f_CoverUIPercentage = 1.0f;


	#endregion 

	#region Unity Methods 
	 
	void Start ()
	{
		isEnabledUI = false;
		obj_CoverNormal.SetActive (true);
		obj_CoverHit.SetActive (false);
		obj_Canvas.SetActive (false);
		// Only the first matching name applies; other scenes keep the models' existing materials.
		if (SceneManager.GetActiveScene ().name.Contains ("Slum")) {
			obj_CoverNormal.GetComponent<MeshRenderer> ().material = _CoverSlum;
			obj_CoverHit.GetComponent<MeshRenderer> ().material = _CoverSlum;
		} else if (SceneManager.GetActiveScene ().name.Contains ("Arabic")) {
			obj_CoverNormal.GetComponent<MeshRenderer> ().material = _coverDesert;
			obj_CoverHit.GetComponent<MeshRenderer> ().material = _coverDesert;
		} else if (SceneManager.GetActiveScene ().name.Contains ("Dock")) {
			obj_CoverNormal.GetComponent<MeshRenderer> ().material = _CoverDock;
			obj_CoverHit.GetComponent<MeshRenderer> ().material = _CoverDock;
		}
	}

	public void EnableCoverUI()
	{
		f_CoverCurrentHealth = f_CoverMaxHealth;
		obj_CoverNormal.SetActive (true);
		obj_CoverHit.SetActive (false);
		obj_Canvas.SetActive (true);
		ChangeCoverHealth ();
		isEnabledUI = true;
	}

	void Update ()
	{
		if (isEnabledUI) {
			ChangeCoverHealth ();	//Update the Cover Health UI
		}
	}


	#endregion 

	#region Custom Methods  

	void ChangeCoverHealth ()
	{

		// Skips the refresh when health is unchanged since the last one.
		if (_fLastHealth == f_CoverCurrentHealth) {
			return;
		}

		if (f_CoverCurrentHealth < 0) {
			f_CoverCurrentHealth = 0;
		}

		_fLastHealth = f_CoverCurrentHealth;

		// For example, 37.5 of 50 gives 0.75, shown as "75 %"; the int cast truncates, so 0.999
		// shows 99.
		f_CoverUIPercentage = f_CoverCurrentHealth / f_CoverMaxHealth;

		if (f_CoverUIPercentage >= 0.0f)
			UI_CoverText.text = string.Empty + (int)(f_CoverUIPercentage * 100.0f) + " %";

		// At zero, clearing isEnabledUI stops Update from refreshing this cover again.
		if (f_CoverUIPercentage <= 0.0f) 
		{
			obj_CoverHit.SetActive (true);
			obj_CoverNormal.SetActive (false);
			isEnabledUI = false;
		}
	}

	#endregion 
}
