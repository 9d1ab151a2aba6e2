/*
 * Something the hook can catch and pull (a character, a heart, a box). The hook asks CanAttach,
 * tells it when the pull begins and ends, moves its transform (through its intermediate positions,
 * when it has some, telling it at each) and may give it to another parent on the way.
 */
using peldador.Cydevex.Weapons;
using UnityEngine;

namespace peldador.Cydevex.HookPullable
{
	public interface IHookPullable
	{
		Vector3[] IntermediatePositions { get; }

		bool CanAttach(Hook hook);

		Collider GetParticleCollider();

		void OnBeganPulling();

		void OnEndedPulling(float stunDuration);

		Transform GetHookPullableTransform();

		Transform GetHookPullableParent();

		void SetHookPullableParent(Transform parent);

		void TryStunBecauseCouldNotPull(float stunDuration);

		Bounds GetCameraBounds();

		bool TryGetPullTestCollider(ref Collider collider);

		void ArrivedOnIntermediatePosition(int index);
	}
}
