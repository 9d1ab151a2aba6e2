/*
 * Prioritary highlight effect that swaps in its own material and sets fixed brightness and
 * contrast values on it.
 */
using UnityEngine;

namespace peldador.Cydevex.Effects.ShaderEffects
{
    public class HookHighlightEffect : ShaderEffect
    {

        private const string MATERIAL_PATH = "Materials/Sprites-Default-Highlight";

        private const string BRIGHTNESS_PARAMETER_VALUE = "_Brightness";
        private const string CONTRAST_PARAMETER_VALUE = "_Contrast";

        private const float BRIGHTNESS_VALUE = 0.38f;
        private const float CONTRAST_VALUE = 1.50f;

        private static Material _sMaterial;

        /// <summary>
        /// Loaded from Resources once and shared by every instance through a static cache. A null
        /// result means the next access loads again.
        /// </summary>
        public static Material Material
        {
            get
            {
                if (_sMaterial == null)
                {
                    _sMaterial = Resources.Load<Material>(HookHighlightEffect.MATERIAL_PATH);
                }

                return _sMaterial;
            }
        }

        public override bool IsPrioritary
        {
            get
            {
                return true;
            }
        }

        public override Material MaterialToApply
        {
            get
            {
                return Material;
            }
        }

        /// <summary>
        /// Writes brightness 0.38 and contrast 1.50 to each renderer's material; the renderer
        /// itself is not used.
        /// </summary>
        public override void ApplyParametersToMaterial(SpriteRenderer spriteRenderer, Material material)
        {
            material.SetFloat(BRIGHTNESS_PARAMETER_VALUE, BRIGHTNESS_VALUE);
            material.SetFloat(CONTRAST_PARAMETER_VALUE, CONTRAST_VALUE);
        }
    }
}
