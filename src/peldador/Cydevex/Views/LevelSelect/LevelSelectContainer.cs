/*
 * The level-select screen of a campaign, held by its scene LevelSelect_<campaign> on the scene's camera.
 * It puts up the HUD; while the HUD is on top, LEFT and RIGHT or a touch ending on a level shortcut
 * select another level (the whale is not drawn: it arrives at once), and X_TO_PLAY enters the selected
 * one. A level is entered at once when the full game was bought; otherwise behind the watch-video view,
 * only once a video was watched or the full game bought there.
 */
using System;
using peldador.Cydevex.LevelManagement;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.Views.LayerSystemViews;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.Cydevex.Views.LevelSelect
{
	public class LevelSelectContainer : MonoBehaviour, ILevelSelectContainer
	{
		[SerializeField]
		private int _campaign;

		[SerializeField]
		private LevelShortcutDatabase _levelShortcutDatabase;

		private GameObject mLevelSelectHUDView;
		private int mSelectedLevelIndex;

		public event Action SelectedLevelIndexChanged;

		public event Action<int> WhaleArrivedOnLevel;

		public int SelectedLevelIndex
		{
			get { return mSelectedLevelIndex; }
		}

		public LevelShortcutDatabase LevelShortcutDatabase
		{
			get { return _levelShortcutDatabase; }
		}

		private void Start()
		{
			mSelectedLevelIndex = GetOrderedLevels()[0].LevelIndex;
			mLevelSelectHUDView = ViewLoader.Instance.LoadView(ViewsNames.LevelSelectHUDView);
			LayerManager.Instance.AddLayerOnTop(mLevelSelectHUDView, true, new LevelSelectHUDViewDatapack(_campaign, this));
		}

		private void Update()
		{
			if (LayerManager.Instance.GetCurrentTopLayer() != mLevelSelectHUDView)
			{
				return;
			}

			LevelShortcut[] levels = GetOrderedLevels();
			int position = Array.FindIndex(levels, level => level.LevelIndex == mSelectedLevelIndex);
			if (ControllerManager.TestCommandUp("LEFT") && position > 0)
			{
				SelectLevel(levels[position - 1].LevelIndex);
			}
			else if (ControllerManager.TestCommandUp("RIGHT") && position < levels.Length - 1)
			{
				SelectLevel(levels[position + 1].LevelIndex);
			}
			else if (ControllerManager.TestCommandUp("X_TO_PLAY"))
			{
				OpenLevel(mSelectedLevelIndex);
			}

			foreach (Touch touch in Input.touches)
			{
				if (touch.phase != TouchPhase.Ended)
				{
					continue;
				}
				foreach (RaycastHit hit in Physics.RaycastAll(GetComponent<Camera>().ScreenPointToRay(touch.position)))
				{
					LevelShortcut levelShortcut = hit.collider.GetComponent<LevelShortcut>();
					if (levelShortcut != null && levelShortcut.LevelIndex != mSelectedLevelIndex)
					{
						SelectLevel(levelShortcut.LevelIndex);
					}
				}
			}
		}

		private LevelShortcut[] GetOrderedLevels()
		{
			return _levelShortcutDatabase.Levels.NewOrderBy(levelShortcut => levelShortcut.LevelIndex).ToArray();
		}

		private void SelectLevel(int levelIndex)
		{
			mSelectedLevelIndex = levelIndex;
			if (SelectedLevelIndexChanged != null)
			{
				SelectedLevelIndexChanged();
			}
			if (WhaleArrivedOnLevel != null)
			{
				WhaleArrivedOnLevel(levelIndex);
			}
		}

		public void OpenLevelSelect(int campaignId)
		{
			LoadingManager.LoadAnotherScene(LevelNameManager.GetLevelSelectSceneName(campaignId));
		}

		public void OpenLevel(int levelIndex)
		{
			if (SaveManager.GetHasInappedFullGame())
			{
				LoadLevel(levelIndex);
				return;
			}

			WatchVideoView watchVideoView = ViewLoader.Instance.LoadView(ViewsNames.WatchVideoView).GetComponent<WatchVideoView>();
			watchVideoView.ClosedAnimationEnded += (view, watchedVideo, purchasedFullGame) =>
			{
				Destroy(view.gameObject);
				if (watchedVideo || purchasedFullGame)
				{
					LoadLevel(levelIndex);
				}
			};
			LayerManager.Instance.AddLayerOnTop(watchVideoView.gameObject, true, new WatchVideoViewDatapack(_campaign, levelIndex));
		}

		private void LoadLevel(int levelIndex)
		{
			LoadingManager.LoadAnotherScene(LevelNameManager.GetLevelSceneName(new LevelIdentification(_campaign, levelIndex)));
		}
	}
}
