/*
 * Carries what LevelSelectHUDView.OnDataPackReceived needs: the campaign id for titles, arrows and
 * save lookups, and the level-select container it subscribes to.
 */
using UnityEngine;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.LevelManagement;
using peldador.Cydevex.Views.LevelSelect;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;
using peldador.Utils.Text;
using Rewired;
using UnityEngine.SceneManagement;

namespace peldador.Cydevex.Views.LayerSystemViews
{
    public class LevelSelectHUDViewDatapack
    {
        private int _mCampaignId;
        private ILevelSelectContainer _mLevelSelectContainer;

        /// <summary>
        /// Stored as given; nothing checks the container for null or the id for range.
        /// </summary>
        public LevelSelectHUDViewDatapack(int campaignId, ILevelSelectContainer levelSelectContainer)
        {
            _mCampaignId = campaignId;
            _mLevelSelectContainer = levelSelectContainer;
        }

        public int CampaignId
        {
            get { return _mCampaignId; }
        }

        public ILevelSelectContainer LevelSelectContainer
        {
            get { return _mLevelSelectContainer; }
        }
    }
}
