/*
 * Turns this object about its local down axis at 20 degrees per second, stepped once per physics
 * tick.
 */
using UnityEngine;

public class RotateCamAround : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	private void FixedUpdate()
	{
		gameObject.transform.Rotate(Vector3.down * 20 * Time.deltaTime);
	}
}
