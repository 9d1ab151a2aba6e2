/*
 * Picks which LayerSliceEffect a slice plays and forwards LayerManager's calls to it. A slice has
 * either one effect, or a movement and fade pair that Init chooses between by direction and the
 * unstacking flag. UpdateSlice then drives only the chosen effect.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
    public class LayerSlice : MonoBehaviour {
        public int InsertionOrder = 1;

        LayerSliceEffect mEffect;
        LayerSliceEffect mFadeEffect;
        LayerSliceEffect mMovementEffect;
        LayerSliceEffect mEffectiveEffect;

        private void Awake() {
            var effects = GetComponents<LayerSliceEffect>();
            // Exactly two effects are read as a movement and fade pair. Any other count uses
            // whichever single LayerSliceEffect GetComponent returns, or none.
            if (effects.Length == 2) {
                mMovementEffect = GetComponent<LayerSliceEffectMovement>();
                mFadeEffect = GetComponent<BaseLayerSliceEffectFade>();
            }
            else {
                mEffect = GetComponent<LayerSliceEffect>();
            }
        }

        public void Reset() {
            if (mEffect != null) {
                mEffect.Reset();
            }
            if (mMovementEffect != null) {
                mMovementEffect.Reset();
            }
            if (mFadeEffect != null) {
                mFadeEffect.Reset();
            }
        }

        public void Init(bool removing, bool unstacking) {
            if (mEffect != null) {
                mEffectiveEffect = mEffect;
                mEffect.Init(removing);
            } else if (mMovementEffect != null && mFadeEffect != null) {
                // For a pair, removal with unstacking moves and removal without it fades, while
                // adding with unstacking fades and adding without it moves.
                if (removing) {
                    if (unstacking) {
                        mEffectiveEffect = mMovementEffect;
                        mMovementEffect.Init(removing);
                    }
                    else {
                        mEffectiveEffect = mFadeEffect;
                        mFadeEffect.Init(removing);
                    }
                }
                else {
                    if (unstacking) {
                        mEffectiveEffect = mFadeEffect;
                        mFadeEffect.Init(removing);
                    }
                    else {
                        mEffectiveEffect = mMovementEffect;
                        mMovementEffect.Init(removing);
                    }
                }
            }
        }

        public bool UpdateSlice(float deltaTime) {
            if (mEffectiveEffect == null) {
                // A slice with no chosen effect reports done at once, so it never holds back its
                // insertion-order group.
                return true;
            }
            return mEffectiveEffect.UpdateEffect(deltaTime);
        }

        // Esse método fica aqui para evitar a intrusividade na sua lógica. Serve apenas para fazer a animação
        // depois que a posição da camada já é garantida, que não estava ocorrendo ao dar awake nas camadas.
        public void OnLayerPositionSet(){
            if (mEffect != null) {
                mEffect.OnLayerPositionSet();
            } else if (mMovementEffect != null && mFadeEffect != null) {
                // Both effects record the position, because Init may pick either one later.
                mMovementEffect.OnLayerPositionSet();
                mFadeEffect.OnLayerPositionSet();
            }
        }
    }

}
