/*
 * Non-prioritary tint effect for one color channel, chosen at construction. It writes brightness,
 * contrast and removal values for the other two channels, plus a maintain flag per channel, into a
 * forced-tint material. Because it is not prioritary, ShaderEffectCentral queues it behind a
 * current effect instead of replacing it. Every channel uses the same numbers: brightness 0.38,
 * contrast 1.50, removal 0.3.
 */
using UnityEngine;

namespace peldador.Cydevex.Effects.ShaderEffects
{
    public class SingleChannelTintApplyEffect : ShaderEffect
    {

        private const string MATERIAL_PATH = "Materials/Sprites-Default-ForceTint";

        private const string BRIGHTNESS_PARAMETER_VALUE = "_Brightness";
        private const string CONTRAST_PARAMETER_VALUE = "_Contrast";
        private const string MAINTAIN_R_PARAMETER_VALUE = "_MaintainR";
        private const string MAINTAIN_G_PARAMETER_VALUE = "_MaintainG";
        private const string MAINTAIN_B_PARAMETER_VALUE = "_MaintainB";
        private const string REMOVE_R_PARAMETER_VALUE = "_RRemove";
        private const string REMOVE_G_PARAMETER_VALUE = "_GRemove";
        private const string REMOVE_B_PARAMETER_VALUE = "_BRemove";

        private const float R_BRIGHTNESS_VALUE = 0.38f;
        private const float R_CONTRAST_VALUE = 1.50f;
        private const float R_COMPONENT_G_REMOVE_VALUE = 0.3f;
        private const float R_COMPONENT_B_REMOVE_VALUE = 0.3f;

        private const float G_BRIGHTNESS_VALUE = 0.38f;
        private const float G_CONTRAST_VALUE = 1.50f;
        private const float G_COMPONENT_R_REMOVE_VALUE = 0.3f;
        private const float G_COMPONENT_B_REMOVE_VALUE = 0.3f;

        private const float B_BRIGHTNESS_VALUE = 0.38f;
        private const float B_CONTRAST_VALUE = 1.50f;
        private const float B_COMPONENT_R_REMOVE_VALUE = 0.3f;
        private const float B_COMPONENT_G_REMOVE_VALUE = 0.3f;

        private static Material _sMaterial;

        private SingleChannelForceComponent mComponentToForce;

        public SingleChannelTintApplyEffect(SingleChannelForceComponent component)
        {
            mComponentToForce = component;
        }

        /// <summary>
        /// Loaded from Resources on first use and cached statically for all instances. While the
        /// load returns null, each access tries again.
        /// </summary>
        public static Material Material
        {
            get
            {
                if (_sMaterial == null)
                {
                    _sMaterial = Resources.Load<Material>(MATERIAL_PATH);
                }

                return _sMaterial;
            }
        }

        public override bool IsPrioritary
        {
            get
            {
                return false;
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
        /// Example for R: _Brightness 0.38, _Contrast 1.50, _GRemove 0.3 and _BRemove 0.3, then
        /// _MaintainR 1 with _MaintainG and _MaintainB 0. The chosen channel's own remove parameter
        /// is not written here, so it keeps the material's existing value.
        /// </summary>
        public override void ApplyParametersToMaterial(SpriteRenderer spriteRenderer, Material material)
        {

            bool redChannel = false;
            bool greenChannel = false;
            bool blueChannel = false;

            // If the component is none of R, G or B, no branch runs and only the three maintain
            // flags are written, all as 0.
            if (mComponentToForce == SingleChannelForceComponent.R)
            {

                redChannel = true;
                material.SetFloat(BRIGHTNESS_PARAMETER_VALUE, R_BRIGHTNESS_VALUE);
                material.SetFloat(CONTRAST_PARAMETER_VALUE, R_CONTRAST_VALUE);
                material.SetFloat(REMOVE_G_PARAMETER_VALUE, G_COMPONENT_R_REMOVE_VALUE);
                material.SetFloat(REMOVE_B_PARAMETER_VALUE, B_COMPONENT_R_REMOVE_VALUE);

            }
            else if (mComponentToForce == SingleChannelForceComponent.G)
            {

                greenChannel = true;
                material.SetFloat(BRIGHTNESS_PARAMETER_VALUE, G_BRIGHTNESS_VALUE);
                material.SetFloat(CONTRAST_PARAMETER_VALUE, G_CONTRAST_VALUE);
                material.SetFloat(REMOVE_R_PARAMETER_VALUE, R_COMPONENT_G_REMOVE_VALUE);
                material.SetFloat(REMOVE_B_PARAMETER_VALUE, B_COMPONENT_G_REMOVE_VALUE);

            }
            else if (mComponentToForce == SingleChannelForceComponent.B)
            {

                blueChannel = true;
                material.SetFloat(BRIGHTNESS_PARAMETER_VALUE, B_BRIGHTNESS_VALUE);
                material.SetFloat(CONTRAST_PARAMETER_VALUE, B_CONTRAST_VALUE);
                material.SetFloat(REMOVE_R_PARAMETER_VALUE, R_COMPONENT_B_REMOVE_VALUE);
                material.SetFloat(REMOVE_G_PARAMETER_VALUE, G_COMPONENT_B_REMOVE_VALUE);

            }

            // Flags are written as floats: 1 for the chosen channel and 0 for the others, so
            // exactly one is 1 whenever a branch ran.
            material.SetFloat(MAINTAIN_R_PARAMETER_VALUE, redChannel ? 1 : 0);
            material.SetFloat(MAINTAIN_G_PARAMETER_VALUE, greenChannel ? 1 : 0);
            material.SetFloat(MAINTAIN_B_PARAMETER_VALUE, blueChannel ? 1 : 0);
        }
    }
}
