/*
 * Static holder for the current inventory data source that turns its selections into stat changes.
 * Load stores the source and applies it at once. SaveChanges must run after selections change: it
 * resets StatChanger, applies the stat configurations of the selected outfit and hook, then raises
 * EquipChanged.
 */
using peldador.Cydevex.Configurations;
using System;

namespace peldador.Cydevex.Inventory
{
    public static class InventoryManager
    {
        #region Events

        public static event Action EquipChanged;

        #endregion

        #region Variables

        private static IInventoryDatasource _mDatasource;

        #endregion

        #region Properties

        public static IInventoryDatasource Datasource
        {
            get { return _mDatasource; }
            private set { _mDatasource = value; }
        }

        #endregion

        public static void Load(IInventoryDatasource datasource)
        {
            Datasource = datasource;            
            SaveChanges();
        }

        /// <summary>
        /// Requires Load to have run first, since ChangeStats reads Datasource.
        /// </summary>
        public static void SaveChanges()
        {
            // Stats change before the event fires, so EquipChanged listeners already see the new
            // values.
            ChangeStats();
            InvokeEquipChangedEvent();
        }

        private static void InvokeEquipChangedEvent()
        {            
            if (EquipChanged != null)
            {
                EquipChanged();
            }
        }

        #region Stat Change

        /// <summary>
        /// Only the outfit and hook selections feed the stats; the fishing rod choice does not.
        /// </summary>
        private static void ChangeStats()
        {
            StatChanger.Reset();
            var statChanger = StatChanger.Instance;
            ItemsConfigurations.GetStatConfiguration(Datasource.SelectedMainCharacterSkin).ChangeStats(statChanger);
            ItemsConfigurations.GetStatConfiguration(Datasource.SelectedHookSkin).ChangeStats(statChanger);
        }

        #endregion        
    }
}
