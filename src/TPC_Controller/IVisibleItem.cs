using TPC_Controller.PelveDor;
using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// A thing that VisibleMeneger can see: a point, the radius the line-of-sight ray stops short by,
    /// and the interactive object behind it.
    /// </summary>
    public interface IVisibleItem
    {
        Vector3 GetPosition();
        float GetRadius();
        Transform GetTransform();
        InteractiveObject GetInteractiveObject();
    }
}
