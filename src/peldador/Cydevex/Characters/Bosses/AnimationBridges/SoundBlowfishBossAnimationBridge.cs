/*
 * Bridges animation events of the blowfish boss model to the BlowfishBoss found on this object or
 * an ancestor. Each handler sends a differently named message: the On prefix becomes Blw and Atk
 * becomes Attack, so OnAtk02Jump is delivered as BlwAttack02Jump. RequireReceiver makes Unity log
 * an error when the boss's GameObject has no method with that name.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses.AnimationBridges
{
    /// <summary>
    /// Derives straight from MonoBehaviour rather than BaseBossAnimationBridge, so there is no base
    /// Awake to call.
    /// </summary>
    public class SoundBlowfishBossAnimationBridge : MonoBehaviour
    {
        private BlowfishBoss mBlowfishBoss;

        private void Awake()
        {
            // Stays null if no BlowfishBoss exists on this object or its ancestors, which makes
            // every handler below fail with a null reference.
            mBlowfishBoss = GetComponentInParent<BlowfishBoss>();
        }

        public void OnIdle()
        {
            mBlowfishBoss.SendMessage("BlwIdle", SendMessageOptions.RequireReceiver);
        }

        public void OnDying()
        {
            mBlowfishBoss.SendMessage("BlwDying", SendMessageOptions.RequireReceiver);
        }

        public void OnDamage()
        {
            mBlowfishBoss.SendMessage("BlwDamage", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk01()
        {
            // OnAtk01 maps to BlwAttack01; the digit suffix carries over, so renaming an attack
            // means changing both the animation event and this string.
            mBlowfishBoss.SendMessage("BlwAttack01", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk02Pre()
        {
            mBlowfishBoss.SendMessage("BlwAttack02Pre", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk02Charge()
        {
            mBlowfishBoss.SendMessage("BlwAttack02Charge", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk02Jump()
        {
            mBlowfishBoss.SendMessage("BlwAttack02Jump", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk02Strike()
        {
            mBlowfishBoss.SendMessage("BlwAttack02Strike", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk03Charge()
        {
            mBlowfishBoss.SendMessage("BlwAttack03Charge", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk03Run()
        {
            mBlowfishBoss.SendMessage("BlwAttack03Run", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk03End()
        {
            mBlowfishBoss.SendMessage("BlwAttack03End", SendMessageOptions.RequireReceiver);
        }

        public void OnAtk05()
        {
            mBlowfishBoss.SendMessage("BlwAttack05", SendMessageOptions.RequireReceiver);
        }

        public void OnIntro01()
        {
            mBlowfishBoss.SendMessage("BlwIntro01", SendMessageOptions.RequireReceiver);
        }

        public void OnIntro02()
        {
            mBlowfishBoss.SendMessage("BlwIntro02", SendMessageOptions.RequireReceiver);
        }

        public void OnWalk()
        {
            // Walk events use the same Blw mapping, delivered as BlwWalk.
            mBlowfishBoss.SendMessage("BlwWalk",SendMessageOptions.RequireReceiver);
        }
    }
}
