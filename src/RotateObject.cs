/*
 * Spins its object about the vertical axis at 25 degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        transform.Rotate(Vector3.up * -25f * Time.deltaTime);
    }
}
