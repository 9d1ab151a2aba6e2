/*
 * Prioritary hit-tint effect that swaps in its material and sets the material color to the color
 * given at construction.
 */
using UnityEngine;

namespace peldador.Cydevex.Effects.ShaderEffects
{
    public class HitTintApplyEffect : ShaderEffect
    {

        private const string MATERIAL_PATH = "Materials/Sprites-Default-Optional";

        private const string IS_SOLID_PARAMETER = "_IsSolid";


        private Color mColorToApply;

        private static Material _sMaterial;

        public HitTintApplyEffect(Color colorToApply)
        {
            mColorToApply = colorToApply;
        }

        /// <summary>
        /// Loaded from Resources on first access and cached in a static field shared by all
        /// instances. While the load returns null, each access tries again.
        /// </summary>
        public static Material Material
        {
            get
            {
                if (_sMaterial == null)
                {
                    _sMaterial = Resources.Load<Material>(HitTintApplyEffect.MATERIAL_PATH);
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

        public override void ApplyParametersToMaterial(SpriteRenderer spriteRenderer, Material material)
        {

            // Only the material color is written; the renderer argument is not read.
            material.color = mColorToApply;
        }
    }
}
