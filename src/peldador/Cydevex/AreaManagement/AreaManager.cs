/*
 * Builds and owns the runtime areas of a level. InitializeInCurrentSpawnPoint registers the
 * instance, creates one Area per definition by mapping grid indices onto the container's bounds,
 * assigns each scene object controller whose bounds overlap in X and Z, and precomputes
 * neighbours. It then makes current the first area holding the current spawn point, activating its
 * objects, and puts to sleep the objects of every other area not shared with it. SetCurrentArea
 * switches areas later, advancing the stored checkpoint when the new area has a higher one, and
 * raises ChangedArea and CurrentAreaSet.
 */
using peldador.Utils;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace peldador.Cydevex.AreaManagement
{
    public class AreaManager : MonoBehaviour
	{
		//-------------------------------------------------------
		// Public Fields
		//-------------------------------------------------------
		
		public bool Draw = false;

		/// <summary>
		/// Supplies the level bounds that area positions are measured from and the ground lookups;
		/// with no container set, CreateAreas builds no areas.
		/// </summary>
		[SerializeField]
		private BaseAreaContainer _areaContainer;
		
		/// <summary>
		/// World size of one grid cell along X; area indices are multiplied by it.
		/// </summary>
		[SerializeField]
		private float _minimumAreaWidth = 1280.0f;
		
		/// <summary>
		/// Cell size along Z before the distortion factor that MinimumAreaHeight applies.
		/// </summary>
		[SerializeField]
		private float _minimumAreaHeight = 720.0f;

		/// <summary>
		/// Inspector toggle: when ticked, OnValidate raises RefreshAreaDrawing once and clears it,
		/// so it acts like a button.
		/// </summary>
		[SerializeField]
		private bool _refreshAreaDrawing;

		[SerializeField]
		private AreaDefinition[] _areaDefinitions;

		/// <summary>
		/// Both dictionaries are filled by CacheAreas; until InitializeInCurrentSpawnPoint runs
		/// they are null, and the indexer, Areas and GetNeighborhood fail.
		/// </summary>
		private Dictionary<AreaIdentification, Area> _mAreas;
        private Dictionary<AreaIdentification, Neighbor[]> _mNeighborhood;

        private Area mCurrentArea;

		//-------------------------------------------------------
		// Public Events
		//-------------------------------------------------------
		
		public event EventHandler<EventArgs> RefreshAreaDrawing;
		
		public event EventHandler<CurrentAreaSetEventArgs> CurrentAreaSet;

        public class CurrentAreaSetEventArgs : EventArgs
        {
            public CurrentAreaSetEventArgs(bool activatedCheckpoint)
            {
                this.ActivatedCheckpoint = activatedCheckpoint;
            }

            /// <summary>
            /// True only when entering the area raised the stored checkpoint.
            /// </summary>
            public bool ActivatedCheckpoint
            {
                get;
                private set;
            }
        }

        public delegate void AreaManagerHandler(AreaManager areaManager);

        public event AreaManagerHandler ChangedArea;

		//-------------------------------------------------------
		// Public Properties
		//-------------------------------------------------------

		public static AreaManager Instance
		{
			get;
            private set;
		}
		
		public float MinimumAreaWidth
		{
			get
			{
				return this._minimumAreaWidth;
			}
		}
		
		public float MinimumAreaHeight
		{
			get
			{
				// The stored height scaled by Constants.CAMERA_Y_DISTORTION; every Z span in
				// CreateAreas uses this scaled value.
				return this._minimumAreaHeight * Constants.CAMERA_Y_DISTORTION;
			}
		}
		
		public IEnumerable<Area> Areas
		{
			get
			{
				return this._mAreas.Values;
			}
		}

		public Area CurrentArea
		{
			get
			{
				return mCurrentArea;
			}
		}

		//-------------------------------------------------------
		// Public Indexers
		//-------------------------------------------------------
		
		public Area this[AreaIdentification areaIdentification]
		{
			get
			{
				// Throws KeyNotFoundException for an identification with no area.
				return this._mAreas[areaIdentification];
			}
		}

		//-------------------------------------------------------
		// Unity Callbacks
		//-------------------------------------------------------

		private void OnValidate()
		{
			if (this._areaContainer != null)
			{
				var containerBounds = this._areaContainer.CalculateBounds();

				var containerWidth = Mathf.Round(containerBounds.size.x);
				var containerHeight = Mathf.Round(containerBounds.size.z);
			}
			
			if (this._refreshAreaDrawing)
			{
				if (this.RefreshAreaDrawing != null)
				{
					this.RefreshAreaDrawing(this, EventArgs.Empty);
				}
				this._refreshAreaDrawing = false;
			}
		}
		
		//-------------------------------------------------------
		// Private Methods
		//-------------------------------------------------------

		private void CacheAreas()
		{
			this._mAreas = new Dictionary<AreaIdentification, Area>();

            foreach (var area in this.CreateAreas())
			{
				// Keys compare by index values, so a second definition with the same indices
				// replaces the earlier area.
				this._mAreas[area.Identification] = area;
			}

            this._mNeighborhood = new Dictionary<AreaIdentification, Neighbor[]>();

            foreach (var area in this.Areas)
			{
                var neighbors = new List<Neighbor>();
                // Every other area is tested, so each area's list holds all areas sharing an edge
                // with it, each tagged with its direction as seen from this area.
                foreach (var otherArea in this.Areas.Except(area))
				{
                    var direction = area.GetNeighborDirection(otherArea);
                    if (direction != null)
                    {
                        neighbors.Add(new Neighbor(direction.Value, otherArea));
                    }
				}

                this._mNeighborhood.Add(area.Identification, neighbors.ToArray());
			}
		}

		public void SetCurrentArea(AreaIdentification identification, bool activateObjects)
		{
            // Throws KeyNotFoundException for an identification with no area.
            var area = this._mAreas[identification];
            this.mCurrentArea = area;

            if (activateObjects)
            {
                this.mCurrentArea.ActivateObjects();
            }
            
            // ChangedArea fires before the checkpoint update below, so its handlers still see the
            // previous LoadingManager.Checkpoint.
            if (this.ChangedArea != null)
            {
                this.ChangedArea(this);
            }

            var activatedCheckpoint = false;

            var number = -1;
            // Any stops at the first spawn point whose alias parses as a checkpoint number,
            // leaving that number in number; later checkpoint points in the same area are not
            // considered.
            if (area.SpawnPoints.Any(spawnPoint => LoadingManager.TryGetCheckpointNumber(spawnPoint.Alias, out number)))
            {
                // Checkpoints only advance: entering an area with checkpoint 2 while 3 is stored
                // keeps 3 and leaves activatedCheckpoint false; with none stored, any number is
                // taken.
                if (LoadingManager.Checkpoint == null || LoadingManager.Checkpoint.Value < number)
                {
                    activatedCheckpoint = true;
                    LoadingManager.Checkpoint = number;
                }
            }

            if (this.CurrentAreaSet != null)
            {
                this.CurrentAreaSet(this, new CurrentAreaSetEventArgs(activatedCheckpoint));
            }
		}
        
		public void InitializeInCurrentSpawnPoint()
		{
            // Instance is set before areas are built.
            AreaManager.Instance = this;
			this.CacheAreas();

			var hasCurrentSpawnPoint = false;
			Area currentArea = null;
			
            foreach (var area in this.Areas)
			{
                var currentSpawnPoint = area.GetCurrentSpawnPoint();
				
				// The first area enumerated that has a current spawn point becomes current, with
				// its objects activated.
				if (currentSpawnPoint != null && !hasCurrentSpawnPoint)
				{
					hasCurrentSpawnPoint = true;
					
					currentArea = area;
					
					this.SetCurrentArea(area.Identification, true);
					
					break;
				}
			}
			
			// If no area holds the current spawn point, no area becomes current and nothing is put
			// to sleep.
			if (hasCurrentSpawnPoint)
			{
                foreach (var area in this.Areas.Except(currentArea))
				{
					area.SleepObjects(currentArea);
				}
			}
		}
		
		public Neighbor[] GetNeighborhood(AreaIdentification identification)
		{
            return this._mNeighborhood[identification];
		}
		
		private Area[] CreateAreas()
		{
            // The scene is searched once here, and each area's membership test runs against this
            // same list.
            var areaObjectsInScene = new List<AreaObjectLifetimeController>(FindObjectsOfType<AreaObjectLifetimeController>());

			var createdAreas = new List<Area>();
			
			if (this._areaContainer != null)
			{
				var containerBounds = this._areaContainer.CalculateBounds();
				
				Vector3 containerMinPoint = containerBounds.min;
				
				foreach (var areaDefinition in this._areaDefinitions)
				{
                    var identification = areaDefinition.Identification;

					// Indices start at 1, so index 1 maps to offset 0. Example with width 1280:
					// X(1:3) gives xPos 0 and xEndPos 2560, an area two cells wide whose end index
					// marks where it stops.
					int xMap = identification.XStartIndex - 1;
					int xEndMap = identification.XEndIndex - 1;
					int yMap = identification.YStartIndex - 1;
					int yEndMap = identification.YEndIndex - 1;
					
					float xPos = xMap * this.MinimumAreaWidth;
					float xEndPos = xEndMap * this.MinimumAreaWidth;
					float zPos = yMap * this.MinimumAreaHeight;
					float zEndPos = yEndMap * this.MinimumAreaHeight;
					
					// The box has zero height; only X and Z carry size.
					Vector3 areaSize = new Vector3(xEndPos - xPos, 0, zEndPos - zPos);
					// Center is the container's minimum corner plus the area offset plus half its
					// size, with Y taken from the container's minimum.
					Vector3 areaCenterPosition = new Vector3(containerMinPoint.x + xPos + areaSize.x / 2, containerMinPoint.y, containerMinPoint.z + zPos + areaSize.z / 2);
					
					Bounds areaBounds = new Bounds(areaCenterPosition, areaSize);
					
                    var areaObjectsInArea = new List<AreaObjectLifetimeController>();
					foreach (var areaObjectInScene in areaObjectsInScene)
					{
						Bounds areaObjectBounds = areaObjectInScene.Bounds;
						
						// An object overlapping several areas is added to each of them, which is
						// what lets SleepObjects keep shared objects awake.
						if (areaBounds.IntersectsXAndZOnly(areaObjectBounds))
						{
                            areaObjectsInArea.Add(areaObjectInScene);
						}
					}

                    createdAreas.Add(new Area(identification, areaBounds, areaDefinition.SpawnPoints.ToArray(), areaObjectsInArea.ToArray()));
				}
			}
			
			return createdAreas.ToArray();
		}

	    public GroundType GetGroundType(Vector3 position)
	    {
            // Needs the container to be set.
            return this._areaContainer.GetGroundType(position);
	    }
	}
}
