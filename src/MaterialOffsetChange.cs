/*
 * Scrolls the renderer's main texture offset over time and, if _goRot is set, spins it 0.8 degrees
 * per frame about y.
 */
using UnityEngine;

public class MaterialOffsetChange : MonoBehaviour
{
	public	Renderer rend;

	public  bool Xaxis;

	public  bool Yaxis;

	public  bool DownToTop;

	public	float scrollSpeed = 0.5f;

	private float Xoffset;

	private float Yoffset;

	public GameObject _goRot;

	void Start()
	{
		rend = GetComponent<Renderer>();
	}

	void Update()
	{
		RotateFunction();

		// With both axes set, both scroll forward and DownToTop is ignored. Offsets come straight
		// from Time.time, so scrollSpeed 0.5 at 4 s gives an offset of 2.
		if (Yaxis == true && Xaxis == true)
		{
           
			Xoffset = Time.time * scrollSpeed;
			Yoffset = Time.time * scrollSpeed;
		}

		else if (Xaxis == true)
		{
			Xoffset = Time.time * scrollSpeed;
		}

		else if (Yaxis == true)
		{
			if (DownToTop == true)
			{
				Yoffset = Time.time * scrollSpeed * -1;
			}
			else
			{
				Yoffset = Time.time * scrollSpeed;
			}
		}

		rend.material.SetTextureOffset("_MainTex", new Vector2(Xoffset, Yoffset));

	}

	private void RotateFunction()
	{
		if (_goRot != null)
		{
			_goRot.transform.Rotate(0.0f, 0.8f, 0.0f);
		}
	}
}
