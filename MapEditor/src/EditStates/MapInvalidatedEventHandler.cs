/*
 * Event signature carrying MapInvalidatedEventArgs for map invalidation notices.
 */
namespace MapEditor.EditStates
{
    delegate void MapInvalidatedEventHandler(object sender, MapInvalidatedEventArgs e);
}
