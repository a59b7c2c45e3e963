/*
 * Enumerates placements for a layer-list move; None is zero, so it is the default value.
 */
namespace SpriteEditor.ViewModel
{
	internal enum LayerListMoveToPosition
	{
		None,
		Before,
		After,
		Into
	}
}
