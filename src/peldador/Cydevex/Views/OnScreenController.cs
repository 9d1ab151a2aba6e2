/*
 * The tutorials of the on-screen controls: whether the hint for walking, for attacking and for
 * casting the hook is shown. Level triggers and highlighted objects switch them on and off.
 */
namespace peldador.Cydevex.Views
{
	public static class OnScreenController
	{
		public static bool IsMovementTutorialActive { get; private set; }

		public static bool IsAttackTutorialActive { get; private set; }

		public static bool IsHookTutorialActive { get; private set; }

		public static void SetMovementTutorialActivation(bool active)
		{
			IsMovementTutorialActive = active;
		}

		public static void SetAttackTutorialActivation(bool active)
		{
			IsAttackTutorialActive = active;
		}

		public static void SetHookTutorialActivation(bool active)
		{
			IsHookTutorialActive = active;
		}
	}
}
