/*
 * Base for objects the tiny fish points at. Each subclass supplies a positioning offset and a
 * balloon icon, listens to its own gameplay object in OnDidAwake, and reports success through
 * HighlightableObjectiveCompleted. Awake wires a trigger collider when one is needed, caches the
 * offset and icon, then calls OnDidAwake. Update passes frame time to OnDidUpdate. When the main
 * character enters the trigger, the trigger object is destroyed and the character is handed this
 * highlightable.
 */
using System;
using peldador.Cydevex.Characters;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public abstract class AbstractTinyFishHighlightable : MonoBehaviour
	{
		[SerializeField]
		private GameObject _highlightTriggerObject;

		/// <summary>
		/// Collider found under _highlightTriggerObject; it is set only when GetNeedsATrigger
		/// returns true.
		/// </summary>
		private Collider mHighlightTrigger;

		public event EventHandler<EventArgs> HighlightableObjectiveCompleted;

		public event EventHandler<EventArgs> IconChanged;

		public Vector3 FishPositioningOffset { get; private set; }

		public eBalloonIconTypes BalloonIconType { get; private set; }

		protected abstract Vector3 GetFishPositioningOffset();

		protected abstract eBalloonIconTypes GetBalloonIconType();

		private void Awake()
		{
			if (this.GetNeedsATrigger())
			{
				// Needs a Collider under _highlightTriggerObject with a ColliderBroadcaster on the
				// same object; that broadcaster's TriggerEnter drives HandleTriggerEnter.
				this.mHighlightTrigger = this._highlightTriggerObject.GetComponentInChildren<Collider>();
				ColliderBroadcaster colliderBroadcaster = this.mHighlightTrigger.GetComponent<ColliderBroadcaster>();
				colliderBroadcaster.TriggerEnter += this.HandleTriggerEnter;
			}
			// Offset and icon are read before OnDidAwake runs, so subscriptions made there can't
			// change these first values.
			this.FishPositioningOffset = this.GetFishPositioningOffset();
			this.BalloonIconType = this.GetBalloonIconType();
			this.OnDidAwake();
		}

		private void Update()
		{
			this.OnDidUpdate(Time.deltaTime);
		}

		protected virtual void OnDidUpdate(float deltaTime)
		{
		}

		protected virtual bool GetNeedsATrigger()
		{
			return true;
		}

		protected void OnIconChanged()
		{
			// The icon is recomputed before IconChanged is raised, so listeners read the new
			// BalloonIconType.
			this.BalloonIconType = this.GetBalloonIconType();
			if (this.IconChanged != null)
			{
				this.IconChanged(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDidAwake()
		{
		}

		protected virtual void OnPlayerEnteredTrigger()
		{
		}

		public virtual void OnTinyFishActivatedHeyListen()
		{
		}

		private void HandleTriggerEnter(Collider collider)
		{
			ColliderContainer colliderContainer = collider.GetComponent<ColliderContainer>();
			if (colliderContainer != null && colliderContainer.Owner is MainCharacter)
			{
				this.OnPlayerEnteredTrigger();
				// With the trigger object gone, later entries by the character no longer reach
				// this handler.
				this.DestroyHighlightableTriggerObject();
				(colliderContainer.Owner as MainCharacter).OnCollidedWithTinyFishHighlightable(this);
			}
		}

		protected void DestroyHighlightableTriggerObject()
		{
			UnityEngine.Object.Destroy(this._highlightTriggerObject);
		}

		protected void OnHighlightableObjectiveCompleted()
		{
			if (this.HighlightableObjectiveCompleted != null)
			{
				this.HighlightableObjectiveCompleted(this, EventArgs.Empty);
			}
		}
	}
}
