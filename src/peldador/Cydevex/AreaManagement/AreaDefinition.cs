/*
 * Serialized description of one area as authored in the inspector: its grid identification plus
 * one array per spawn point kind. AreaManager reads these definitions to build runtime Area
 * objects, taking all their spawn points through the combined SpawnPoints sequence.
 */
using UnityEngine;
using System.Collections.Generic;

using peldador.Utils;

namespace peldador.Cydevex.AreaManagement
{
	[System.Serializable]
	public class AreaDefinition
	{
		//-------------------------------------------------------
		// Private Fields
		//-------------------------------------------------------
		
		[SerializeField]
		private AreaIdentification _identification;
		
		[SerializeField]
		private SimpleSpawnPoint[] _simpleSpawnPoints;
        
		[SerializeField]
		private AnimationSpawnPoint[] _animationSpawnPoints;
		
		//-------------------------------------------------------
		// Constructors
		//-------------------------------------------------------
		
		public AreaDefinition(AreaIdentification identification, SimpleSpawnPoint[] simpleSpawnPoints, AnimationSpawnPoint[] animationSpawnPoints)
		{
			this._identification = identification;
			this._simpleSpawnPoints = simpleSpawnPoints;
			this._animationSpawnPoints = animationSpawnPoints;
		}
		
		//-------------------------------------------------------
		// Public Properties
		//-------------------------------------------------------
		
		public AreaIdentification Identification
		{
			get
			{
				return this._identification;
			}
		}
		
		/// <summary>
		/// Lazily yields every simple point first, then every animation point. Either array may be
		/// null and is then skipped, so a definition with neither yields an empty sequence. This
		/// order decides which point wins when Area.GetSpawnPoint meets duplicate aliases.
		/// </summary>
		public IEnumerable<SpawnPoint> SpawnPoints
		{
			get
			{
				if (this._simpleSpawnPoints != null)
				{
					foreach (var spawnPoint in this._simpleSpawnPoints)
					{
						yield return spawnPoint;
					}
				}
				
				if (this._animationSpawnPoints != null)
				{
					foreach (var spawnPoint in this._animationSpawnPoints)
					{
						yield return spawnPoint;
					}
				}
			}
		}
	}
}
