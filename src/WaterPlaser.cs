/*
 * Every three seconds moves this object to the main camera's X and Z snapped to a _size grid,
 * keeping its height.
 */
using UnityEngine;

public class WaterPlaser : MonoBehaviour {

	[SerializeField] private Transform _waterPrefub;

	[SerializeField] private float _size = 100f;

	// Use this for initialization
	void Start () {
		InvokeRepeating("Work", 0.0f, 3f);
	}

	void Work()
	{
		if (Camera.main == null)
			return;

		Vector3 pos = Camera.main.transform.position;
		// The int cast truncates toward zero, so with size 100, x=250 gives 200 but x=-250 gives
		// -200.
		float x = _size * (int) (pos.x/_size);
		float z = _size * (int) (pos.z/_size);
		transform.position = new Vector3(x, transform.position.y, z);
	}
}
