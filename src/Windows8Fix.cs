/*
 * Defines a component whose per-frame Update has an empty body.
 */
using UnityEngine;

public class Windows8Fix : MonoBehaviour {

	void Update()
	{
	}
}
