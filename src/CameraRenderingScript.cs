/*
 * Assigns per-layer culling distances to the attached camera once at startup.
 */
using UnityEngine;

public class CameraRenderingScript : MonoBehaviour {
	void Start ()
	{
		//camera having per layer distance
		float[] distances = new float[32];
		distances [25] = 1.0f;
		distances [26] = 15;
		distances [27] = 20;
		distances [28] = 30;
		distances [29] = 50;
		distances [30] = 75;
		distances [31] = 100;
		// Layers left at zero use the camera's far clip plane.
		GetComponent<Camera> ().layerCullDistances = distances;
		
	}
}
