/*
 * Marker: ShaderEffectCentral leaves out sprite renderers on this object and its children.
 */
using UnityEngine;

namespace peldador.Cydevex.Effects
{
    public class IgnoreThisAndChildrenFromShaderChanger : MonoBehaviour
    {
    }
}
