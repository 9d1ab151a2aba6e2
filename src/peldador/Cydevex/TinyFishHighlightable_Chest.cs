/*
 * Highlights a chest. Opening it completes the objective and destroys the listed secret-area
 * trigger objects. A chest that is already unlocked skips the objective and removes the highlight
 * entirely.
 */
using System;
using peldador.Cydevex.Objects;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Chest : AbstractTinyFishHighlightable
	{
		[SerializeField]
		private GameObject[] _secretAreaTriggerObj;

		protected override void OnDidAwake()
		{
			base.GetComponentInChildren<Chest>().ChestOpened += this.HandleChestOpened;
		}

		private void HandleChestOpened(Chest chest)
		{
			this.OnHighlightableObjectiveCompleted();
			for (int i = 0; i < this._secretAreaTriggerObj.Length; i++)
			{
				// If these objects carry SecretAreaTrigger, its OnDestroy unregisters them from
				// any character still inside.
				UnityEngine.Object.Destroy(this._secretAreaTriggerObj[i]);
			}
		}

		/// <summary>
		/// Raises no objective event; it only clears the secret-area objects, this component and
		/// the highlight trigger.
		/// </summary>
		public void OnChestIsAlreadyUnlocked()
		{
			for (int i = 0; i < this._secretAreaTriggerObj.Length; i++)
			{
				UnityEngine.Object.Destroy(this._secretAreaTriggerObj[i]);
			}
			// Unity defers Destroy until the end of the frame, so the next line still runs on this
			// component.
			UnityEngine.Object.Destroy(this);
			this.DestroyHighlightableTriggerObject();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 230f, -10f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Sword;
		}
	}
}
