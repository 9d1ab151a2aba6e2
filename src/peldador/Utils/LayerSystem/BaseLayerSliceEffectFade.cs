/*
 * Fades a set of colors supplied by a subclass between transparent and the alpha they had when
 * Init ran: in when a layer is added, out when it is removed. CustomInit snapshots each
 * container's current color and builds start and end colors that differ only in alpha, then
 * applies the start color at once. CustomUpdate then blends by the elapsed fraction of _time until
 * it reports completion.
 */
using peldador.Utils.Extensions;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
    public abstract class BaseLayerSliceEffectFade : LayerSliceEffect {
        [SerializeField]
        private float _time;
        private float mElapsedTime;
        private IColorContainer[] mColorContainers;
        private Color[] mInitialColors;
        private Color[] mFinalColors;
        private Color[] mOriginalInitialColors;
        private Color[] mOriginalFinalColors;

        protected override void CustomInit(bool removing) {
            mColorContainers = GetColorContainers();
            mInitialColors = new Color[mColorContainers.Length];
            mFinalColors = new Color[mColorContainers.Length];
            mOriginalInitialColors = new Color[mColorContainers.Length];
            mOriginalFinalColors = new Color[mColorContainers.Length];
            for (int i = 0; i < mColorContainers.Length; ++i) {
                // The color each container holds when Init runs is taken as its full-opacity
                // target, and Reset puts that color back.
                mOriginalInitialColors[i] = new Color(mColorContainers[i].Color.r, mColorContainers[i].Color.g, mColorContainers[i].Color.b, mColorContainers[i].Color.a);
                mOriginalFinalColors[i] = new Color(
                    mColorContainers[i].Color.r,
                    mColorContainers[i].Color.g,
                    mColorContainers[i].Color.b,
                    mColorContainers[i].Color.a
                );
            }
            mElapsedTime = 0;

            // Removal keeps the alpha at the start and ends at zero, while adding starts at zero
            // and ends at full. Example: an original alpha of 0.8 faded in over 1 second reads 0.4
            // after half a second.
            var initialAlpha = removing ? 1 : 0;
            for (int i = 0; i < mColorContainers.Length; ++i) {
                mInitialColors[i] = new Color(mOriginalInitialColors[i].r, mOriginalInitialColors[i].g, mOriginalInitialColors[i].b, mOriginalInitialColors[i].a * initialAlpha);
                mFinalColors[i] = new Color(mOriginalFinalColors[i].r, mOriginalFinalColors[i].g, mOriginalFinalColors[i].b, mOriginalFinalColors[i].a * (1 - initialAlpha));
            }
            // Applying the start color right away keeps an adding slice invisible while
            // LayerSliceEffect waits out its begin delay, because no CustomUpdate runs during that
            // wait.
            SetColors(0);
        }

        protected abstract IColorContainer[] GetColorContainers();

        public override void Reset() {
            for (int i = 0; i < mColorContainers.Length; ++i) {
                mColorContainers[i].Color = mOriginalInitialColors[i];
            }
        }

        protected override bool CustomUpdate(float deltaTime) {
            mElapsedTime += deltaTime;
            // This is checked before the division, so a _time of zero finishes on the first update
            // with the final colors. Example: a _time of 0.5 with 0.1-second frames ends on the
            // fifth call.
            if (mElapsedTime >= _time) {
                SetColors(1);
                return true;
            }

            float normalizedElapsedTime = mElapsedTime / _time;
            SetColors(normalizedElapsedTime);

            return false;
        }

        private void SetColors(float normalizedElapsedTime) {
            for (int i = 0; i < mColorContainers.Length; ++i) {
                mColorContainers[i].Color = Color.Lerp(mInitialColors[i], mFinalColors[i], normalizedElapsedTime);
            }
        }
    }
}
