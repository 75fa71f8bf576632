/*
 * Keeps this object facing the main camera every frame.
 */
using UnityEngine;

public class CameraLookAtUI : MonoBehaviour {
	
	Transform _transform;
	
	void Start()
	{
		_transform = Camera.main.gameObject.transform;
	}
	
	void Update()
	{
		if (_transform) {
			transform.LookAt(_transform);	
		}
	}
}
