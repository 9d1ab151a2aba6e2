/*
 * Shows a boss's health as the X scale of a bar. Awake binds to the boss only when exactly one
 * BaseBoss exists in the scene; otherwise no events are hooked. Life changes rescale the bar
 * relative to its starting width. When the boss finishes its second presentation, every child is
 * switched on. The handlers are unhooked on destroy.
 */
using peldador.Cydevex.AreaManagement;
using UnityEngine;
using peldador.Cydevex.Characters.Bosses;
using peldador.Cydevex.Characters;
using peldador.Utils;

namespace peldador.Cydevex.Views
{
	public class BossLifeBar : MonoBehaviour
	{
		#region Editor methods and properties

		[SerializeField]
		private GameObject _bar;

		[SerializeField]
		private GameObject _frame;

		[SerializeField]
		private GameObject _bg;

		#endregion

		private BaseBoss mBoss;
		private RectTransform mBarRectTransform;
		private float mMaxBarScale;

		private void Awake()
		{
			var bosses = FindObjectsOfType<BaseBoss>();
			if (bosses.Length == 1)
			{
				mBoss = bosses[0];
				mBoss.LifeChanged += HandleBossLifeChanged;
				mBoss.FinishedSecondPresentation += HandleBossFinishedSecondPresentation;
				mBarRectTransform = _bar.GetComponent<RectTransform>();
				// The bar's starting X scale counts as full health.
				mMaxBarScale = mBarRectTransform.localScale.x;
			}
		}

		private void HandleBossFinishedSecondPresentation(BaseBoss boss)
		{
			transform.GetChildren().ForEach((Transform child) =>
			{
				// Enables each direct child, revealing the bar, frame and background together.
				child.gameObject.SetActive(true);
			});
		}

		private void HandleBossLifeChanged(Character character)
		{
			// Example: 30 of 100 life with a starting scale of 2 gives 0.3 × 2 = 0.6; the float
			// cast keeps the fraction from being truncated.
			mBarRectTransform.localScale = new Vector3(((float) mBoss.CurrentLife)/mBoss.MaxLife*mMaxBarScale, 1, 1);
		}

		private void OnDestroy()
		{
			if (mBoss != null)
			{
				mBoss.LifeChanged -= HandleBossLifeChanged;
				mBoss.FinishedSecondPresentation -= HandleBossFinishedSecondPresentation;
			}
		}
	}
}
