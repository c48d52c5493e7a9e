using MapEditor.EditStates;
using MapEditor.Document;

namespace MapEditor.Actions
{
	/// <summary>
	/// Represents an action by which a layer's position in the layer stack is changed.
	/// </summary>
	internal class MoveLayerAction : IAction
	{
		private int _originalLayerIndex;
		private int _destinationLayerIndex;

		/// <summary>
		/// Initializes a new instance of <c>MoveLayerAction</c>.
		/// </summary>
		/// <param name="originalLayerIndex">The layer's original index.</param>
		/// <param name="destinationLayerIndex">The layer's new index.</param>
		public MoveLayerAction(int originalLayerIndex, int destinationLayerIndex)
		{
			_originalLayerIndex = originalLayerIndex;
			_destinationLayerIndex = destinationLayerIndex;
		}

		/// <summary>
		/// Applies this action.
		/// </summary>
		/// <param name="context">The current edit context.</param>
		public void Apply(IEditContext context)
		{
			MapState mapState = context.GetEditState<MapState>("MapState");
			// Apply and Revert swap the same two indices, so reverting restores the order as long
			// as MoveLayer is its own inverse for the pair.
			mapState.Map.Layers.MoveLayer(_originalLayerIndex, _destinationLayerIndex);
			// Layer 0 with a zero-sized area is a local invalidation, not a global one.
			// PreviewControl reorders its previews through the LayerMoved event instead.
			mapState.Invalidate(0, 0, 0, 0, 0);
		}

		/// <summary>
		/// Reverts this action.
		/// </summary>
		/// <param name="context">The current edit context.</param>
		public void Revert(IEditContext context)
		{
			MapState mapState = context.GetEditState<MapState>("MapState");
			mapState.Map.Layers.MoveLayer(_destinationLayerIndex, _originalLayerIndex);
			// This matches Apply; any change to how Apply invalidates must be mirrored here.
			mapState.Invalidate(0, 0, 0, 0, 0);
		}

		/// <summary>
		/// Gets a description of this action.
		/// </summary>
		/// <returns>A description of this action.</returns>
		public override string ToString()
		{
			return "Move Layer";
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
