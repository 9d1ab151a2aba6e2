/*
 * Immutable pairing of an adjacent Area with the side on which it touches the area whose
 * neighbourhood lists it. AreaManager builds one array of these per area from
 * Area.GetNeighborDirection. Being a struct, a default value has a null Area.
 */
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
    public struct Neighbor
    {
        //-------------------------------------------------------
        // Private Fields
        //-------------------------------------------------------

        private Area _mArea;
        private Direction _mDirection;

        //-------------------------------------------------------
        // Constructors
        //-------------------------------------------------------

        public Neighbor(Direction direction, Area area)
        {
            this._mDirection = direction;
            this._mArea = area;
        }

        //-------------------------------------------------------
        // Public Properties
        //-------------------------------------------------------

        public Direction Direction
        {
            get
            {
                return this._mDirection;
            }
        }

        public Area Area
        {
            get
            {
                return this._mArea;
            }
        }
    }
}
