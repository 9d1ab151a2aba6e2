/*
 * Darkens sprites while touched by subtracting _darkening from red, green and blue. The default
 * 100/255 ≈ 0.39 turns white (1, 1, 1) into about (0.61, 0.61, 0.61).
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem {
	public class UnityDarkeningEffect : UnityAbstractColorEffect {

		private const float DEFAULT_DARKENING = 100f / 255f;
		[SerializeField]
		[Range( 0, 1 )]
		private float _darkening = DEFAULT_DARKENING;

		protected override Color GetFinalSpriteColor ( Color initialColor ) {
			return new Color(
				initialColor.r - _darkening,
				initialColor.g - _darkening,
				initialColor.b - _darkening,
				initialColor.a
			);
		}

		protected override Color GetFinalTextColor ( Color initialColor ) {
			return new Color(
				initialColor.r - _darkening,
				initialColor.g - _darkening,
				initialColor.b - _darkening,
				initialColor.a
			);
		}

		public override bool GetMouseOverSensitive () {
			return true;
		}
	}
}
