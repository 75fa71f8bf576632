/*
 * Scales this object uniformly with its distance to the main camera, so the bar keeps a steady
 * on-screen size. Until a main camera exists, it retries the lookup every frame.
 */
using UnityEngine;

public class Ai_HealthBarScaling : MonoBehaviour {
	
	GameObject obj_Camera;
	GameObject obj_CanvasObj;
	
	void getCamera()
	{
		obj_CanvasObj = this.gameObject;
		if(Camera.main != null)
			obj_Camera = Camera.main.gameObject;	
	}
	
	void Update () {
		
		if(obj_Camera != null)
		{
			Vector3 camPos = obj_Camera.transform.position;
			Vector3 boardPos = obj_CanvasObj.transform.position;
			float distance = Vector3.Distance(camPos,boardPos);
			
			// At 15 units away the scale is 1, and at 30 units it is 2.
			float scale = distance/15f;
			
			obj_CanvasObj.transform.localScale = Vector3.one * scale;
		}
		else
		{
			getCamera();
		}
	}
}
