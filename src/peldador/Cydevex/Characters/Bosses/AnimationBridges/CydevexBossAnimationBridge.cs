/*
 * Forwards animation events from the Cydevex boss model to the boss object, one public method per
 * event. Awake finds the CydevexBoss on this object or an ancestor. Each method then calls
 * SendMessage on that boss with a fixed method name, which Unity delivers to every component on
 * the boss's GameObject that defines a method of that name. Most names pass through unchanged.
 * From OnPongCast to OnShotImpact each name gains a Sky prefix, and OnPongBossSuccess is sent as
 * OnSkyPongDmgPlayerLaugh.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses.AnimationBridges
{
    public class CydevexBossAnimationBridge : BaseBossAnimationBridge
    {
        private CydevexBoss mCydevexBoss;

        protected override void Awake()
        {
            // Calling the base Awake first keeps the base bridge's own setup; overriding without
            // it would skip that setup.
            base.Awake();
            // GetComponentInParent checks this object first and then its ancestors. If no
            // CydevexBoss is found the field stays null and every forwarding method below fails
            // with a null reference.
            mCydevexBoss = GetComponentInParent<CydevexBoss>();
        }

        public void OnIntroActivateCentralTrapGroup()
        {
            // RequireReceiver makes Unity log an error when no component on the boss's GameObject
            // defines the named method, so a renamed receiver shows up in the console.
            mCydevexBoss.SendMessage("OnIntroActivateCentralTrapGroup", SendMessageOptions.RequireReceiver);
        }

        public void OnIntroRoar()
        {
            mCydevexBoss.SendMessage("OnIntroRoar", SendMessageOptions.RequireReceiver);
        }

        public void OnExplosiveOrbsConjuration()
        {
            mCydevexBoss.SendMessage("OnExplosiveOrbsConjuration", SendMessageOptions.RequireReceiver);
        }

        public void OnExplosiveOrbsAttackEnd()
        {
            mCydevexBoss.SendMessage("OnExplosiveOrbsAttackEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnDeactivateTrapGroup()
        {
            mCydevexBoss.SendMessage("OnDeactivateTrapGroup", SendMessageOptions.RequireReceiver);
        }

        public void OnActivateTrapGroup()
        {
            mCydevexBoss.SendMessage("OnActivateTrapGroup", SendMessageOptions.RequireReceiver);
        }

        public void OnTrapManagementEnd()
        {
            mCydevexBoss.SendMessage("OnTrapManagementEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongProjectileCast()
        {
            mCydevexBoss.SendMessage("OnPingPongProjectileCast", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongAttackEnd()
        {
            mCydevexBoss.SendMessage("OnPingPongAttackEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongPing()
        {
            // Sent under the same name it arrives with, so the animation event and the boss's
            // receiver must share this exact spelling.
            mCydevexBoss.SendMessage("OnPingPongPing", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongSuccessEnd()
        {
            mCydevexBoss.SendMessage("OnPingPongSuccessEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongFailStart()
        {
            mCydevexBoss.SendMessage("OnPingPongFailStart", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongFallStart()
        {
            mCydevexBoss.SendMessage("OnPingPongFallStart", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongStunnedStart()
        {
            mCydevexBoss.SendMessage("OnPingPongStunnedStart", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongRiseStart()
        {
            mCydevexBoss.SendMessage("OnPingPongRiseStart", SendMessageOptions.RequireReceiver);
        }

        public void OnPingPongRiseEnd()
        {
            mCydevexBoss.SendMessage("OnPingPongRiseEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnSuperRayStartupEnd()
        {
            mCydevexBoss.SendMessage("OnSuperRayStartupEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnSuperRayRecoveryEnd()
        {
            mCydevexBoss.SendMessage("OnSuperRayRecoveryEnd", SendMessageOptions.RequireReceiver);
        }

        public void OnIntro01()
        {
            mCydevexBoss.SendMessage("OnIntro01", SendMessageOptions.RequireReceiver);
        }

        public void OnWingFlap()
        {
            mCydevexBoss.SendMessage("OnWingFlap", SendMessageOptions.RequireReceiver);
        }

        public void OnPongCast()
        {
            // From here the boss receives a Sky-prefixed name, so a receiver named OnPongCast on
            // the boss would not be called.
            mCydevexBoss.SendMessage("OnSkyPongCast", SendMessageOptions.RequireReceiver);
        }

        public void OnPongBallHit()
        {
            mCydevexBoss.SendMessage("OnSkyPongBallHit", SendMessageOptions.RequireReceiver);
        }

        public void OnPongReflected()
        {
            mCydevexBoss.SendMessage("OnSkyPongReflected", SendMessageOptions.RequireReceiver);
        }

        public void OnPongBossSuccess()
        {
            // The event arrives as OnPongBossSuccess but is delivered as OnSkyPongDmgPlayerLaugh;
            // renaming the receiver on the boss means changing this string.
            mCydevexBoss.SendMessage("OnSkyPongDmgPlayerLaugh", SendMessageOptions.RequireReceiver);
        }

        public void OnPongBossDmgTaken()
        {
            mCydevexBoss.SendMessage("OnSkyPongBossDmgTaken", SendMessageOptions.RequireReceiver);
        }

        public void OnPongBossFall()
        {
            mCydevexBoss.SendMessage("OnSkyPongBossFall", SendMessageOptions.RequireReceiver);
        }

        public void OnPongStunned()
        {
            mCydevexBoss.SendMessage("OnSkyPongStunned", SendMessageOptions.RequireReceiver);
        }

        public void OnPongRise()
        {
            mCydevexBoss.SendMessage("OnSkyPongRise", SendMessageOptions.RequireReceiver);
        }

        public void OnSpikeChange()
        {
            mCydevexBoss.SendMessage("OnSkySpikeChange", SendMessageOptions.RequireReceiver);
        }

        public void OnRayCharge()
        {
            mCydevexBoss.SendMessage("OnSkyRayCharge", SendMessageOptions.RequireReceiver);
        }

        public void OnRayFire()
        {
            mCydevexBoss.SendMessage("OnSkyRayFire", SendMessageOptions.RequireReceiver);
        }

        public void OnIdle()
        {
            // Delivered as OnSkyIdle, not OnIdle, in line with the other Sky-prefixed events.
            mCydevexBoss.SendMessage("OnSkyIdle", SendMessageOptions.RequireReceiver);
        }

        public void OnShotCast()
        {
            mCydevexBoss.SendMessage("OnSkyShotCast", SendMessageOptions.RequireReceiver);
        }

        public void OnShotFire()
        {
            mCydevexBoss.SendMessage("OnSkyShotFire", SendMessageOptions.RequireReceiver);
        }

        public void OnShotImpact()
        {
            mCydevexBoss.SendMessage("OnSkyShotImpact", SendMessageOptions.RequireReceiver);
        }

        public void OnDeathRiseStart()
        {
            // Unlike the Sky-prefixed events above, this name is passed through unchanged.
            mCydevexBoss.SendMessage("OnDeathRiseStart", SendMessageOptions.RequireReceiver);
        }
    }
}
