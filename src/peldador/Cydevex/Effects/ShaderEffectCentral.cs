/*
 * Swaps the material of every tracked sprite renderer under this object to one effect at a time,
 * and restores the original materials when none remains. Effects are keyed by runtime type, so at
 * most one of each type is current or waiting. A prioritary effect preempts the current one, which
 * moves to the front of the queue to resume later; a non-prioritary effect waits at the back.
 * Dequeue removes by type and either promotes the queue head or restores the backups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using peldador.Utils;

namespace peldador.Cydevex.Effects
{
    public class ShaderEffectCentral : MonoBehaviour
    {

        private ShaderEffect _mCurrentShaderEffect;
        private List<SpriteRenderer> mSpriteRenderers = new List<SpriteRenderer>();
        private Dictionary<SpriteRenderer, Material> mBackupMaterials = new Dictionary<SpriteRenderer, Material>();
        private List<ShaderEffect> mShaderEffectQueue = new List<ShaderEffect>();

        public ShaderEffect CurrentShaderEffect
        {
            get
            {
                return _mCurrentShaderEffect;
            }
        }

        private void AssignMaterial(SpriteRenderer spriteRenderer, Material material)
        {
            spriteRenderer.material = material;
        }

        /// <summary>
        /// The material is assigned before its parameters are written, so the parameters land on
        /// the material the renderer now uses.
        /// </summary>
        private void ApplyShaderEffect(ShaderEffect shaderEffect)
        {
            _mCurrentShaderEffect = shaderEffect;

            foreach (var spriteRenderer in mSpriteRenderers)
            {
                AssignMaterial(spriteRenderer, shaderEffect.MaterialToApply);
                shaderEffect.ApplyParametersToMaterial(spriteRenderer, spriteRenderer.material);
            }
        }

        /// <summary>
        /// Records each renderer's starting material as the backup that Dequeue restores. This must
        /// happen before any effect is applied.
        /// </summary>
        private void Awake()
        {
            var fatherExcluders = new List<IgnoreThisAndChildrenFromShaderChanger>(gameObject.GetComponentsInChildren<IgnoreThisAndChildrenFromShaderChanger>());

            var exclusionList = new List<SpriteRenderer>();
            fatherExcluders.ForEach((fatherExcluder) => exclusionList.AddRange(fatherExcluder.GetComponentsInChildren<SpriteRenderer>()));

            foreach (var spriteRenderer in gameObject.GetComponentsInChildren<SpriteRenderer>(true))
            {
                if (!exclusionList.Contains(spriteRenderer))
                {
                    mSpriteRenderers.Add(spriteRenderer);
                    mBackupMaterials[spriteRenderer] = spriteRenderer.material;
                }
            }
        }

        public void Enqueue(ShaderEffect shaderEffect)
        {
            var shaderEffectType = shaderEffect.GetType();

            bool samenessAlreadyExists = (_mCurrentShaderEffect != null) && _mCurrentShaderEffect.GetType().Equals(shaderEffectType);
            // A match anywhere in the queue counts as a duplicate, so a type that is already
            // waiting is never queued twice.
            bool isSameKindOfMaterialAlreadyInQueue = (mShaderEffectQueue.First((ShaderEffect lShaderEffect) => lShaderEffect.GetType().Equals(shaderEffectType)) != null);

            if (samenessAlreadyExists || isSameKindOfMaterialAlreadyInQueue)
            {
                return;
            }

            if (_mCurrentShaderEffect != null)
            {
                // Example: a hit tint arriving while a single-channel tint is current puts the
                // single-channel tint at the queue head and applies the hit tint. Dequeuing the
                // hit tint later brings the single-channel tint back.
                if (shaderEffect.IsPrioritary)
                {
                    mShaderEffectQueue.Insert(0, _mCurrentShaderEffect);
                    ApplyShaderEffect(shaderEffect);
                }
                else
                {
                    mShaderEffectQueue.Add(shaderEffect);
                }
            }
            else
            {
                ApplyShaderEffect(shaderEffect);
            }

        }

        public void Dequeue(Type type)
        {
            if (_mCurrentShaderEffect != null && _mCurrentShaderEffect.GetType().Equals(type))
            {
                _mCurrentShaderEffect = null;

                if (mShaderEffectQueue.Count > 0)
                {
                    var lShaderEffectToApply = mShaderEffectQueue[0];
                    mShaderEffectQueue.RemoveAt(0);
                    ApplyShaderEffect(lShaderEffectToApply);
                }

            }
            else
            {
                // When the type is not current, only its queued entries are removed and what is on
                // screen is unchanged.
                mShaderEffectQueue.RemoveAll((ShaderEffect lShaderEffect) => lShaderEffect.GetType().Equals(type));
            }

            // Runs after either branch: if nothing is current now, every tracked renderer gets its
            // backup material back.
            if (_mCurrentShaderEffect == null)
            {
                foreach (var spriteRenderer in mSpriteRenderers)
                {
                    AssignMaterial(spriteRenderer, mBackupMaterials[spriteRenderer]);
                }
            }
        }

        public void Dequeue<T>() where T : ShaderEffect
        {
            Dequeue(typeof(T));
        }
    }
}
