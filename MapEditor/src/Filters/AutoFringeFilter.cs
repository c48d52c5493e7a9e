/*
 * Filter that commits an auto-fringe action for the selected layer through the Migrator service,
 * and does nothing when the selected layer is not valid.
 */
using MapEditor.EditStates;

namespace MapEditor.Filters {
    [MapEditor.FilterAttributes.DescriptionAttribute("Auto Fringe", "Render")]
    internal class AutoFringeFilter : IFilter {
        public void Filter(IEditContext context) {
            IMigrator migrator = context.GetEditService<IMigrator>("Migrator");
            MapState mapState = context.GetEditState<MapState>();
            if (mapState.IsSelectedLayerValid()) {                
                migrator.CommitAction(new AutoFringeAction(mapState.SelectedLayerIndex));
            }
        }
    }
}
