using TPC_Controller.PelveDor;
using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// A thing that takes damage; vector is the hit direction from the source.
    /// </summary>
    public interface IDamagebleItem
    {
        void Damage(InteractiveObject source, float value, Vector3 vector);
    }
}
