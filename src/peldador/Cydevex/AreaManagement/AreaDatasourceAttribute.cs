/*
 * Marker property attribute with no data or behaviour of its own, used only to tag the fields it
 * is applied to.
 */
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
    public class AreaDatasourceAttribute : PropertyAttribute
    {
        //-------------------------------------------------------
        // Public Methods
        //-------------------------------------------------------

        public AreaDatasourceAttribute()
        {
        }
    }
}
