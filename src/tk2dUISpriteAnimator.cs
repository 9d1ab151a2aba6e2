/*
 * Each LateUpdate, advances tk2d sprite animation by tk2dUITime.deltaTime, so animation keeps
 * playing while Time.timeScale is zero.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator 
{
    public override void LateUpdate()
    {
        UpdateAnimation(tk2dUITime.deltaTime);
    }
}
