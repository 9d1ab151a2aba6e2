/*
 * Abstract scene component that supplies the level's world bounds and the ground type at a
 * position.
 */
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
    public abstract class BaseAreaContainer : MonoBehaviour
    {
        public abstract Bounds CalculateBounds();
        public abstract GroundType GetGroundType(Vector3 position);
    }
}
