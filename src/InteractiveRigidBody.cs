using UnityEngine;

/// <summary>
/// Turns physics on or off for a set of rigidbodies, colliders and trigger objects as one unit.
/// </summary>
public class InteractiveRigidBody : MonoBehaviour {

	[SerializeField] private Rigidbody[] _rigidbodys;
	[SerializeField] private Collider[] _colliders;
	[SerializeField] private Transform[] _triggers;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void PickUp()
	{
		SwitchPhysic(false);
	}

	private void Drop()
	{
		// Detached from any parent first, so the restored physics moves the object in world space.
		transform.SetParent(null);
		SwitchPhysic(true);
	}

	/// <summary>
	/// When isOn is false, bodies become kinematic and colliders and triggers turn off.
	/// </summary>
	private void SwitchPhysic(bool isOn)
	{
		foreach(Rigidbody rigidbody in _rigidbodys)
			rigidbody.isKinematic = !isOn;
		foreach(Collider collider in _colliders)
			collider.enabled = isOn;
		foreach(Transform trigger in _triggers)
			trigger.gameObject.SetActive(isOn);


	}
}
