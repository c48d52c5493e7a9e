/*
 * Event signature carrying TilesetAddedEventArgs; MapView subscribes with it.
 */
namespace MapEditor.Document
{
    public delegate void TilesetAddedEventHandler(object sender, TilesetAddedEventArgs e);
}
