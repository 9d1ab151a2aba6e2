/*
 * Plays the wing-flap sound at this object's position on each animation event, only while
 * IsBossActive is set.
 */
using peldador.Cydevex.Characters.Bosses.AnimationBridges;
using peldador.Cydevex;

public class WingsAnimationBridge : BaseBossAnimationBridge
{
    public bool IsBossActive { get; set; }

    public void onWingsFlap()
    {
        if (IsBossActive)
        {
            SoundManager.SkyWingFlap(transform.position);
        }
    }
}
