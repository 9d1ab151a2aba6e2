/*
 * Waiting overlay whose cancel button stays hidden until it has been open for
 * APPEAR_CANCEL_BTN_TIME seconds, counted in Update from frame deltas. Once the button is visible,
 * clicking it or releasing BACK, PAUSE or COMMIT closes the layer from inside and raises
 * WindowClosedFromInside first. ExternalClose removes the layer without that callback.
 */
using peldador.Utils.LayerSystem;
using UnityEngine;
using peldador.Utils;
using peldador.Cydevex.Controllers;

namespace peldador.Cydevex.Views.LayerSystemViews
{
    public class PleaseWaitView : Utils.LayerSystem.IInputReceivable
    {
        public delegate void WindowClosedFromInsideDelegate();
        public WindowClosedFromInsideDelegate WindowClosedFromInside;

        [SerializeField]
        private GameObject _cancelButtonObj;
        /// <summary>
        /// In seconds; at 60 frames per second the button appears after about 600 frames.
        /// </summary>
        private const float APPEAR_CANCEL_BTN_TIME = 10f;
        private float mButtonAppearElapsed;
                
        private void Awake()
        {
            _cancelButtonObj.SetActive(false);
        }
        
        public override void OnStart()
        {
            this.RegisterButtonAction(_cancelButtonObj.name, (gameObj) => { }, (gameobject) => InternalClose(true));
        }
               
        public override bool OnTestGenericInput()
        {
            // Until the cancel button shows, these commands fall through to the base handler.
            if (_cancelButtonObj.activeSelf)
            {
                if (ControllerManager.TestCommandUp("BACK") ||
                    ControllerManager.TestCommandUp("PAUSE") ||
                    ControllerManager.TestCommandUp("COMMIT"))
                {
                    InternalClose(true);
                    return true;
                }    
            }
            
            return base.OnTestGenericInput();
        }

        public void ExternalClose()
        {
            InternalClose(false);
        }

        private void InternalClose(bool fromInside)
        {
            // The callback runs before the layer is removed and only for closes started inside
            // this view.
            if (fromInside && WindowClosedFromInside != null)
            {
                WindowClosedFromInside();
            }
            LayerManager.Instance.RemoveLayer(gameObject, unstackPrevious: true);
        }

        private void Update()
        {
            // Counting stops once the button is active, since this branch is skipped from then on.
            if (!_cancelButtonObj.activeSelf)
            {
                mButtonAppearElapsed += Time.deltaTime;
                if (mButtonAppearElapsed.Compare(APPEAR_CANCEL_BTN_TIME) >= 0)
                {
                    _cancelButtonObj.SetActive(true);
                }
            }
        }
    }
}
