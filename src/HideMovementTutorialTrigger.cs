/*
 * Turns off the on-screen movement tutorial once a collider owned by the main character enters
 * this trigger; any other collider is ignored.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Views;
using UnityEngine;

public class HideMovementTutorialTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider collider)
	{
		ColliderContainer colliderContainer = collider.GetComponent<ColliderContainer>();
		if (colliderContainer != null && colliderContainer.Owner is MainCharacter)
		{
			OnScreenController.SetMovementTutorialActivation(false);
		}
	}
}
