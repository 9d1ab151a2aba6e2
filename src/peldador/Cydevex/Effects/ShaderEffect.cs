/*
 * Contract for an effect: the material to swap in, the parameters it writes per renderer, and
 * whether it preempts the current effect.
 */
using UnityEngine;

namespace peldador.Cydevex.Effects
{
    public abstract class ShaderEffect
    {

        public abstract bool IsPrioritary
        {
            get;
        }

        public abstract Material MaterialToApply
        {
            get;
        }

        public abstract void ApplyParametersToMaterial(SpriteRenderer spriteRenderer, Material material);

    }
}
