/*
 * Carries the index of a newly added layer to event handlers.
 */
namespace MapEditor.Document
{
	public class LayerAddedEventArgs
	{
		public readonly int LayerIndex;
		
		public LayerAddedEventArgs(int layerIndex)
		{
			LayerIndex = layerIndex;
		}
	}
}
