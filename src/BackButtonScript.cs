using UnityEngine;

public class BackButtonScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Survives scene loads, and reloading its scene creates a further copy.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnBackButtonClick()
	{
	}
}
