/*
 * On Start, builds a character from the base prefab with the given body mesh and material and
 * places it at this object's position and rotation.
 */
using UnityEngine;
using TPC_Controller;

namespace TPC_Controller.CharacterBuilder
{
	public class CharacterCreatePoint:MonoBehaviour
	{
		[SerializeField]
		private SkinnedMeshRenderer _body;
		[SerializeField]
		private Material _bodyMaterial;

		// Use this for initialization
		void Start () {
			Transform character = CharacterBuilderStatic.Creat(_body,_bodyMaterial);
			character.position = transform.position;
			character.rotation = transform.rotation;
		}
	}
}
