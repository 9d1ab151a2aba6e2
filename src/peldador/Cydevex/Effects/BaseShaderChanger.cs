/*
 * Base for components that push one ShaderEffect onto a ShaderEffectCentral and later pull it off
 * by type. Start finds the central or adds one to this object, so Apply and Restore need Start to
 * have run.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex.Effects
{
    public abstract class BaseShaderChanger : MonoBehaviour
    {

        private ShaderEffectCentral mShaderEffectCentral;
        private ShaderEffect mShaderEffect;

        public abstract ShaderEffect CreateShaderEffect();

        protected virtual void Start()
        {
            mShaderEffectCentral = this.GetComponentInAllLevels<ShaderEffectCentral>();

            if (mShaderEffectCentral == null)
            {
                mShaderEffectCentral = gameObject.AddComponent<ShaderEffectCentral>();
            }

            mShaderEffect = CreateShaderEffect();
        }

        public void Apply()
        {
            // Skips the request when this very instance is already current; the central also drops
            // any effect whose type is current or queued.
            if (!mShaderEffect.Equals(mShaderEffectCentral.CurrentShaderEffect))
            {
                mShaderEffectCentral.Enqueue(mShaderEffect);
            }
        }

        public void Restore()
        {
            mShaderEffectCentral.Dequeue(mShaderEffect.GetType());
        }
    }
}
