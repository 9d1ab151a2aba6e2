/*
 * Base of the views whose items are chosen with a gamepad or the keyboard. When the view is shown,
 * its SelectableItems are taken in the order of their Index and the one at StartingIndex is selected
 * (the first usable one if that one is hidden or its collider is off). UP and LEFT select the
 * previous usable item, DOWN and RIGHT the next; LEFT and RIGHT are left to an item holding a Slider,
 * which they move. COMMIT presses the selected button as a touch would. The selector object shows on
 * the selected item from the start when a joystick is assigned; otherwise the first of these
 * commands only shows it, and a touch hides it again.
 */
using System.Collections.Generic;
using peldador.Cydevex.Controllers;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.Cydevex.Views.LayerSystemViews
{
	public abstract class SelectableItemContainerView : IInputReceivable
	{
		[SerializeField]
		private GameObject _selector;

		private List<SelectableItem> mItems = new List<SelectableItem>();
		private SelectableItem mSelectedItem;
		private bool mIsShowingSelector;
		private RewiredController mRewiredController;

		public int StartingIndex { get; set; }

		public bool IsShowingSelector
		{
			get { return mIsShowingSelector; }
		}

		public int CurrentSelectedIndex
		{
			get { return mSelectedItem == null ? -1 : mSelectedItem.Index; }
		}

		private bool HasJoystickAssigned
		{
			get { return mRewiredController != null && mRewiredController.HasJoystickAssigned; }
		}

		protected virtual void Awake()
		{
			mRewiredController = ControllerManager.GetController<RewiredController>();
		}

		public virtual void OnWillConfigureSelectableItems()
		{
		}

		public override void OnLayerEffectStarted(bool removing)
		{
			base.OnLayerEffectStarted(removing);
			if (!removing)
			{
				OnWillConfigureSelectableItems();
				mItems = new List<SelectableItem>(GetComponentsInChildren<SelectableItem>(true));
				mItems.Sort((item1, item2) => item1.Index.CompareTo(item2.Index));
				mSelectedItem = mItems.Find(item => item.Index == StartingIndex && IsUsable(item)) ?? mItems.Find(IsUsable);
				ShowSelector(HasJoystickAssigned);
			}
		}

		public override bool OnTouch(Vector3 screenPosition, InputManager.TouchPhases touchPhase, int fingerId)
		{
			if (touchPhase == InputManager.TouchPhases.Began && !HasJoystickAssigned)
			{
				ShowSelector(false);
			}
			return base.OnTouch(screenPosition, touchPhase, fingerId);
		}

		public override bool OnTestGenericInput()
		{
			bool sidewaysFree = mSelectedItem == null || mSelectedItem.GetComponent<Slider>() == null;
			int step = 0;
			if (ControllerManager.TestCommandUp("UP") || sidewaysFree && ControllerManager.TestCommandUp("LEFT"))
			{
				step = -1;
			}
			else if (ControllerManager.TestCommandUp("DOWN") || sidewaysFree && ControllerManager.TestCommandUp("RIGHT"))
			{
				step = 1;
			}
			bool commit = ControllerManager.TestCommandUp("COMMIT");
			if ((step == 0 && !commit) || mItems.Count == 0)
			{
				return base.OnTestGenericInput();
			}

			if (!mIsShowingSelector)
			{
				if (mSelectedItem == null || !IsUsable(mSelectedItem))
				{
					mSelectedItem = mItems.Find(IsUsable);
				}
				ShowSelector(true);
			}
			else if (step != 0)
			{
				Select(step);
			}
			else
			{
				PressSelectedItem();
			}
			return true;
		}

		public void RefreshSelectorPosition()
		{
			if (_selector != null && mSelectedItem != null)
			{
				_selector.transform.position = mSelectedItem.SelectorPosition;
			}
		}

		private void ShowSelector(bool show)
		{
			mIsShowingSelector = show;
			if (_selector != null)
			{
				_selector.SetActive(show && mSelectedItem != null);
			}
			RefreshSelectorPosition();
		}

		private void Select(int step)
		{
			for (int i = mItems.IndexOf(mSelectedItem) + step; i >= 0 && i < mItems.Count; i += step)
			{
				if (IsUsable(mItems[i]))
				{
					mSelectedItem = mItems[i];
					RefreshSelectorPosition();
					return;
				}
			}
		}

		private void PressSelectedItem()
		{
			if (mSelectedItem == null || !IsUsable(mSelectedItem))
			{
				return;
			}
			ITouchable button = mSelectedItem.GetComponent<ITouchable>();
			if (button != null)
			{
				GameObject buttonObject = mSelectedItem.gameObject;
				button.OnTouchBegan();
				InvokeButtonAction(buttonObject.name, InputManager.TouchPhases.Began, buttonObject);
				button.OnTouchEnded();
				InvokeButtonAction(buttonObject.name, InputManager.TouchPhases.Ended, buttonObject);
			}
		}

		private static bool IsUsable(SelectableItem item)
		{
			Collider collider = item.GetComponent<Collider>();
			return item.gameObject.activeInHierarchy && (collider == null || collider.enabled);
		}
	}
}
