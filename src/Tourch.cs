/*
 * Every 3 seconds, after a random initial delay, deactivates the object beyond 40 units from the
 * main camera and otherwise activates it.
 */
using UnityEngine;

public class Tourch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("Work", Random.value*3, 3);
	}

	void Work()
	{
		if(Camera.main && Vector3.Distance(transform.position, Camera.main.transform.position) > 40)
			gameObject.SetActive(false);
		else
			gameObject.SetActive(true);
	}
}
