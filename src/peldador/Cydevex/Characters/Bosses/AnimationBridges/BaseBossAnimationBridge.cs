/*
 * Sits on the object that holds a boss's Animator and passes the animation events that every boss
 * shares, the end of each presentation and of the dying animation, to the boss it belongs to.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses.AnimationBridges
{
    public class BaseBossAnimationBridge : MonoBehaviour
    {
        private BaseBoss mBoss;

        protected virtual void Awake()
        {
            mBoss = GetComponentInParent<BaseBoss>();
        }

        public void OnFinishedFirstPresentation()
        {
            mBoss.SendMessage("OnFinishedFirstPresentation", SendMessageOptions.RequireReceiver);
        }

        public void OnFinishedSecondPresentation()
        {
            mBoss.SendMessage("OnFinishedSecondPresentation", SendMessageOptions.RequireReceiver);
        }

        public void OnEndDying()
        {
            mBoss.SendMessage("OnEndDying", SendMessageOptions.RequireReceiver);
        }
    }
}
