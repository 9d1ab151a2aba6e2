/*
 * Abstract base of spawn points, holding only the serialized alias that Area matches against,
 * either MAIN or a checkpoint name; subclasses add positions.
 */
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
	public abstract class SpawnPoint
	{
        //-------------------------------------------------------
        // Private Fields
        //-------------------------------------------------------

        [SerializeField]
        private string _alias;

        //-------------------------------------------------------
        // Public Properties
        //-------------------------------------------------------

        public string Alias
        {
            get
            {
                return this._alias;
            }
        }
	}
}
