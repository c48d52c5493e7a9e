/*
 * Event signature carrying ListBoxItemMovingEventArgs for list item moves.
 */
namespace MapEditor
{
    public delegate void ListBoxItemMovingEventHandler(object sender, ListBoxItemMovingEventArgs e);
}
