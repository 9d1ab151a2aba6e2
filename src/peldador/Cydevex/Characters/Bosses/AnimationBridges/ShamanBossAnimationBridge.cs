/*
 * Relays animation events on the shaman model to the ShamanBoss found on this object or its
 * parents. Each forwarding method calls SendMessage with its own name unchanged. Because no
 * options are passed, Unity's default RequireReceiver applies, so an event with no matching method
 * on the boss's GameObject is logged as an error.
 */
namespace peldador.Cydevex.Characters.Bosses.AnimationBridges
{
    public class ShamanBossAnimationBridge : BaseBossAnimationBridge
    {
        private ShamanBoss mShamanBoss;

        protected override void Awake()
        {
            base.Awake();
            // Looked up after the base Awake; if neither this object nor an ancestor has a
            // ShamanBoss, the field stays null and the forwarders fail.
            mShamanBoss = GetComponentInParent<ShamanBoss>();
        }

        public void OnEndMultiplying()
        {
            // No SendMessageOptions are passed, so Unity's default RequireReceiver applies.
            mShamanBoss.SendMessage("OnEndMultiplying");
        }

        public void OnEndDisappearing()
        {
            mShamanBoss.SendMessage("OnEndDisappearing");
        }

        public void OnStartConjuring()
        {
            mShamanBoss.SendMessage("OnStartConjuring");
        }

        public void OnConjurationEffect()
        {
            mShamanBoss.SendMessage("OnConjurationEffect");
        }

        public void OnEndConjuring()
        {
            mShamanBoss.SendMessage("OnEndConjuring");
        }

        public void OnFireProjectile()
        {
            mShamanBoss.SendMessage("OnFireProjectile");
        }

        public void OnEndFiringProjectile()
        {
            mShamanBoss.SendMessage("OnEndFiringProjectile");
        }

        public void OnEndFiringAllProjectiles()
        {
            mShamanBoss.SendMessage("OnEndFiringAllProjectiles");
        }

        public void OnIntroEnd()
        {
        }

        public void OnIntroBegin()
        {
            mShamanBoss.SendMessage("OnIntroBegin");
        }

        public void OnConjurationBegin()
        {
            mShamanBoss.SendMessage("OnConjurationBegin");
        }

        public void OnMoveStart()
        {
            mShamanBoss.SendMessage("OnMoveStart");
        }

        public void OnMoveEnd()
        {
            mShamanBoss.SendMessage("OnMoveEnd");
        }

        public void OnIdle()
        {
            mShamanBoss.SendMessage("OnIdle");
        }

        public void OnRanged1()
        {
            mShamanBoss.SendMessage("OnRanged1");
        }

        public void OnRanged2()
        {
            mShamanBoss.SendMessage("OnRanged2");
        }

        public void OnRanged3()
        {
            mShamanBoss.SendMessage("OnRanged3");
        }

        public void OnMultiply()
        {
            mShamanBoss.SendMessage("OnMultiply");
        }

        public void OnDisapear()
        {
            // The string keeps the OnDisapear spelling, so the boss's receiver has to be spelled
            // the same way.
            mShamanBoss.SendMessage("OnDisapear");
        }

        public void OnDying()
        {
            mShamanBoss.SendMessage("OnDying");
        }
    }
}
