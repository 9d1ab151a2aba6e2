/*
 * Named layouts of a view: each group lists objects and the local position each takes in that
 * layout. SetPositionsOfGroup moves the objects of the group of that name to their positions.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex.Views
{
	public class MultiplePositionsSetter : MonoBehaviour
	{
		[Serializable]
		public class Placement
		{
			public Transform Target;
			public Vector3 LocalPosition;
		}

		[Serializable]
		public class PositionsGroup
		{
			public string Name;
			public Placement[] Placements;
		}

		[SerializeField]
		private PositionsGroup[] _groups;

		public void SetPositionsOfGroup(string groupName)
		{
			foreach (PositionsGroup group in _groups)
			{
				if (group.Name != groupName)
				{
					continue;
				}
				foreach (Placement placement in group.Placements)
				{
					placement.Target.localPosition = placement.LocalPosition;
				}
			}
		}
	}
}
