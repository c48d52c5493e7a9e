/*
 * Event signatures for added, deleted and moved layer notifications.
 */
namespace MapEditor.Document
{
    public delegate void LayerAddedEventHandler(object sender, LayerAddedEventArgs e);
    public delegate void LayerDeletedEventHandler(object sender, LayerDeletedEventArgs e);
    public delegate void LayerMovedEventHandler(object sender, LayerMovedEventArgs e);
}
