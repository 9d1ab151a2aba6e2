/*
 * Quit confirmation layer with buttons found by the names NoButton and YesButton. Yes exits the
 * application; No, a BACK release or Escape removes this layer with unstackPrevious set.
 */
using UnityEngine;
using peldador.Cydevex.Controllers;
using peldador.Utils.LayerSystem;

namespace peldador.Cydevex.Views.LayerSystemViews
{
    public class QuitView : SelectableItemContainerView
    {
        public override void OnStart()
        {
            this.RegisterButtonAction("NoButton", (gameObj) => { }, (gameobject) => Cancel());
            this.RegisterButtonAction("YesButton", (gameObj) => { }, (gameobject) => Quit());
        }

        public override bool OnTestGenericInput()
        {
            if (ControllerManager.TestCommandUp("BACK"))
            {
                Cancel();
                return true;
            }

            // Other input is left to the base class.
            return base.OnTestGenericInput();
        }
        

        private void Cancel()
        {
            LayerManager.Instance.RemoveLayer(gameObject, unstackPrevious: true);
        }

        private void Quit()
        {
            Application.Quit();
        }

        public override bool OnEscapeKeyDown()
        {
            Cancel();
            return true;
        }
    }
}
