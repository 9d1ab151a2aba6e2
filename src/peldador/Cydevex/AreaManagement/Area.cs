/*
 * Runtime model of one rectangular area on the grid: its identification, its world bounds, its
 * spawn points and the lifetime controllers of the scene objects overlapping it. Spawn points are
 * found by alias, and the current one comes from the loading manager's checkpoint or else the MAIN
 * alias. Neighbour direction is derived from shared edges of the grid index ranges. The Awake,
 * Activate and Sleep methods forward lifecycle calls to the area's objects, and sleep skips
 * objects that also belong to the newly activated area.
 */
using System;

using UnityEngine;

using peldador.Utils;

namespace peldador.Cydevex.AreaManagement
{
    public class Area
    {
        //-------------------------------------------------------
        // Constants
        //-------------------------------------------------------

        const string MAIN_SPAWN_POINT_ALIAS = "MAIN";
        public const string CHECKPOINT_SPAWN_POINT_ALIAS_PREFIX = "CHECKPOINT";

        //-------------------------------------------------------
        // Private Fields
        //-------------------------------------------------------

        private AreaIdentification _mIdentification;

        private Bounds _mBounds;
        private SpawnPoint[] _mSpawnPoints;

        private AreaObjectLifetimeController[] _mAreaObjects;

        //-------------------------------------------------------
        // Constructors
        //-------------------------------------------------------

        public Area(AreaIdentification identification, Bounds bounds, SpawnPoint[] spawnPoints, AreaObjectLifetimeController[] areaObjects)
        {
            this._mIdentification = identification;
            this._mBounds = bounds;
            this._mSpawnPoints = spawnPoints;
            this._mAreaObjects = areaObjects;
        }

        //-------------------------------------------------------
        // Public Properties
        //-------------------------------------------------------

        public AreaIdentification Identification
        {
            get
            {
                return this._mIdentification;
            }
        }

        public Bounds Bounds
        {
            get
            {
                return this._mBounds;
            }
        }

        public SpawnPoint[] SpawnPoints
        {
            get
            {
                return this._mSpawnPoints;
            }
        }

        //-------------------------------------------------------
        // Public Methods
        //-------------------------------------------------------

        public SpawnPoint GetSpawnPoint(string alias)
        {
            foreach (var spawnPoint in this._mSpawnPoints)
            {
                // Linear scan where the first match wins, so with duplicate aliases the earliest
                // point in the array is returned; every stored point needs a non-null alias, since
                // Equals is called on it.
                if (spawnPoint.Alias.Equals(alias))
                {
                    return spawnPoint;
                }
            }

            return null;
        }

        public SimpleSpawnPoint GetCurrentSpawnPoint()
        {
            // With a recorded checkpoint, the alias comes from LoadingManager.GetCheckpointName
            // for it; with none, the area's MAIN spawn point is looked up.
            var spawnPoint = this.GetSpawnPoint(LoadingManager.Checkpoint != null ? LoadingManager.GetCheckpointName(LoadingManager.Checkpoint) : MAIN_SPAWN_POINT_ALIAS);

            if (spawnPoint != null)
            {
                // The matched point must be a SimpleSpawnPoint, otherwise this cast throws
                // InvalidCastException.
                return (SimpleSpawnPoint)spawnPoint;
            }

            return null;
        }

        public Direction? GetNeighborDirection(Area otherArea)
        {
            var otherIdentification = otherArea.Identification;
            // East means the other area starts on X exactly where this one ends and the Y ranges
            // overlap strictly, so areas meeting only at a corner are not neighbours. Example:
            // this X(1:3) Y(1:2), other X(3:5) Y(1:4): 3 == 3, 1 < 2 and 4 > 1, so East.
            if (otherIdentification.XStartIndex == this.Identification.XEndIndex && otherIdentification.YStartIndex < this.Identification.YEndIndex && otherIdentification.YEndIndex > this.Identification.YStartIndex)
            {
                return Direction.East;
            }
            else if (otherIdentification.XEndIndex == this.Identification.XStartIndex && otherIdentification.YStartIndex < this.Identification.YEndIndex && otherIdentification.YEndIndex > this.Identification.YStartIndex)
            {
                return Direction.West;
            }
            else if (otherIdentification.YStartIndex == this.Identification.YEndIndex && otherIdentification.XStartIndex < this.Identification.XEndIndex && otherIdentification.XEndIndex > this.Identification.XStartIndex)
            {
                // North and South repeat the test with the axes swapped; North means the other
                // area starts on Y where this one ends.
                return Direction.North;
            }
            else if (otherIdentification.YEndIndex == this.Identification.YStartIndex && otherIdentification.XStartIndex < this.Identification.XEndIndex && otherIdentification.XEndIndex > this.Identification.XStartIndex)
            {
                return Direction.South;
            }

            // No shared edge: the areas are apart, overlap, or touch only at a corner.
            return null;
        }

        public void AwakeObjects()
        {
            this._mAreaObjects.ForEach(areaObject => areaObject.InvokeOnAwake());
        }

        public void ActivateObjects()
        {
            this._mAreaObjects.ForEach(areaObject => areaObject.InvokeOnActivate());
        }

        public void SleepObjects(Area activatedArea)
        {
            this._mAreaObjects.ForEach(areaObject =>
                {
                    // An object overlapping both areas sits in both arrays and stays awake when
                    // the player crosses between them.
                    if (!activatedArea._mAreaObjects.Contains(areaObject))
                    {
                        areaObject.InvokeOnSleep();
                    }
                });
        }
    }
}
