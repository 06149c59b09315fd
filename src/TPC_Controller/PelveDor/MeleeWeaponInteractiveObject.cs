/*
 * Scene component that turns weapon values set in the Inspector into a MeleeWeapon model. It also
 * registers itself with VisibleMeneger so that view queries can find the item. The MeleeWeapon is
 * built in Awake from copies of the field values, so edits after Awake do not reach it.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class MeleeWeaponInteractiveObject : MonoBehaviour, IVisibleItem
        {
            [SerializeField]
            float _attackDistance = 1.5f;
            [SerializeField]
            float _attackPower = 1f;
            [SerializeField]
            float _attackDuration = 1f;
            [SerializeField]
            float _damageDelay = 0.3f;
            [SerializeField]
            float _blockAngle = 30f;
            [SerializeField]
            float _blockPower = 1f;

            InteractiveObject _io;
            private void Awake()
            {
                _io = new MeleeWeapon(_attackDistance, _attackPower, _attackDuration, _damageDelay, _blockAngle, _blockPower, transform);
                // Registered in Awake and removed in OnDestroy, so destroyed items drop out of the
                // static registry.
                VisibleMeneger.AddItem(this);
            }

            private void OnDestroy()
            {
                VisibleMeneger.RemoveItem(this);
            }
            public InteractiveObject GetInteractiveObject()
            {
                return _io;
            }

            public Vector3 GetPosition()
            {
                return this.transform.position;
            }

            public float GetRadius()
            {
                // Fixed radius; VisibleMeneger shortens its line-of-sight ray by this amount.
                return 0.5f;
            }

            public Transform GetTransform()
            {
                return this.transform;
            }
        }
    }
}
