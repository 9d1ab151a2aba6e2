/*
 * Same lever highlight as TinyFishHighlightable_TimedLeverAttack, shown with the Hook icon.
 */
using TinyFlyingFish;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_TimedLeverHook : TinyFishHighlightable_TimedLeverAttack
	{
		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Hook;
		}
	}
}
