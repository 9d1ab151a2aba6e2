/*
 * Empty marker component; RequireComponent keeps a Gate on the same object.
 */
using UnityEngine;

namespace peldador.Cydevex {
    [RequireComponent(typeof(Gate))]
    public class ForceNoGateAnimationOnPC : MonoBehaviour {

    }
}
