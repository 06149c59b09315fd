using UnityEngine;

/// <summary>
/// Replaces this object's skinned mesh with newBody at start, avatar included.
/// </summary>
public class TestBodyReplace : MonoBehaviour {
    public SkinnedMeshRenderer newBody;
    public Transform puppetRoot;

	// Use this for initialization
	void Start () {
        TPC_Controller.CharacterBuilderStatic.ReplaceBodyMesh (GetComponent<SkinnedMeshRenderer> (), newBody);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
