/*
 * Shader changer whose effect is a white hit tint, limited to one per object.
 */
using UnityEngine;
using peldador.Cydevex.Effects.ShaderEffects;

namespace peldador.Cydevex.Effects
{
    [DisallowMultipleComponent]
    public class HitTintApply : BaseShaderChanger
    {
        public override ShaderEffect CreateShaderEffect()
        {
            return new HitTintApplyEffect(Color.white);
        }
    }
}
