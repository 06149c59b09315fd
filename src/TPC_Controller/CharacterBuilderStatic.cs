/*
 * Builds and dresses characters: Creat instantiates the base prefab from Resources and swaps the
 * child renderer named "body" for a given skinned mesh, while DressCloth and SwithHair do the same
 * for children named "cloth" and "hair", or hide them when given null. Every swap goes through
 * ReplaceBodyMesh, which maps the new mesh's bones by name onto the existing skeleton.
 */
using UnityEngine;

namespace TPC_Controller
{
	public class CharacterBuilderStatic
	{
		public CharacterBuilderStatic ()
		{
			
		}

		public static Transform Creat(SkinnedMeshRenderer body, Material bodyMaterial){

			Transform baseTPCCharater = CreateBaseTPC ();
			
			SkinnedMeshRenderer[] smrs = baseTPCCharater.GetComponentsInChildren <SkinnedMeshRenderer>();
			for (int i = 0; i < smrs.Length; i++) {
				// Matching is by exact child name, and every renderer with that name is replaced.
				if (smrs [i].transform.name == "body") {
					ReplaceBodyMesh (smrs [i], body);
					smrs [i].sharedMaterial = bodyMaterial;
				}
			}

			return baseTPCCharater;
		}
		
		public static void DressCloth(Transform human, SkinnedMeshRenderer cloth, Material clothMaterial){
			SkinnedMeshRenderer[] smrs = human.GetComponentsInChildren <SkinnedMeshRenderer>();
			for (int i = 0; i < smrs.Length; i++) {
				if (smrs [i].transform.name == "cloth") {
					
					if(cloth == null)
						smrs [i].gameObject.SetActive(false);
					else{
						// Passes false so the Animator avatar is kept; only a body swap changes
						// it.
						ReplaceBodyMesh (smrs [i], cloth,false);
						smrs [i].sharedMaterial = clothMaterial;
					}
				}
			}
		}

		public static void SwithHair(Transform human, SkinnedMeshRenderer hair, Material hairMaterial){
			SkinnedMeshRenderer[] smrs = human.GetComponentsInChildren <SkinnedMeshRenderer>();
			for (int i = 0; i < smrs.Length; i++) {
				if (smrs [i].transform.name == "hair") {
					if(hair == null)
						smrs [i].gameObject.SetActive(false);
					else{
						ReplaceBodyMesh (smrs [i], hair,false);
						smrs [i].sharedMaterial = hairMaterial;
					}
				}
			}
		}

		private static Transform CreateBaseTPC(){
			// Loads the prefab by its path inside a Resources folder and instantiates a copy.
			Transform baseTPCCharater = Resources.Load<Transform>("baseTPC_Charcter");
			return GameObject.Instantiate (baseTPCCharater);
			
		}



		public static void ReplaceBodyMesh(SkinnedMeshRenderer currentBody, SkinnedMeshRenderer newBody, bool replaceAvatar = true){
			// The new bone array has the new mesh's bone count; each slot takes the same-named
			// bone from the current skeleton, or else the current bone at the same index, so the
			// current body needs at least as many bones as the new one.
			Transform[] bonesRefences = new Transform[newBody.bones.Length];

			for (int i = 0; i < newBody.bones.Length; i++) {
				bonesRefences[i] = currentBody.bones[i];
				foreach (Transform t in currentBody.bones) {
					if (t.name == newBody.bones[i].name) {
						bonesRefences[i] = t;
						break;
					}
				}
			}

			// Copies the mesh so this renderer gets its own instance instead of the asset's mesh.
			Mesh newMesh = GameObject.Instantiate (newBody.sharedMesh);
			currentBody.sharedMesh = newMesh;
			currentBody.bones = bonesRefences;
			currentBody.materials = newBody.sharedMaterials;
			// Takes the avatar from the Animator on the new body's parent, so the new body is
			// expected to sit directly under an animated rig.
			if (replaceAvatar)
				currentBody.GetComponentInParent<Animator> ().avatar = newBody.transform.parent.GetComponent<Animator> ().avatar;
		}
	}
}
