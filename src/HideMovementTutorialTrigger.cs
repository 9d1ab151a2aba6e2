using peldador.Cydevex.Characters;
using peldador.Cydevex.Views;
using UnityEngine;

public class HideMovementTutorialTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider collider)
	{
		ColliderContainer component = collider.GetComponent<ColliderContainer>();
		if (component != null && component.Owner is MainCharacter)
		{
			OnScreenController.SetMovementTutorialActivation(false);
		}
	}
}
