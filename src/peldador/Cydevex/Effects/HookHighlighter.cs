/*
 * Shader changer that supplies the hook highlight effect to the central.
 */
using peldador.Cydevex.Effects.ShaderEffects;

namespace peldador.Cydevex.Effects
{
    public class HookHighlighter : BaseShaderChanger
    {
        public override ShaderEffect CreateShaderEffect()
        {
            return new HookHighlightEffect();
        }
    }
}
