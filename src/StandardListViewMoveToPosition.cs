/*
 * Before or After a list item, with None as the default.
 */
namespace SpriteEditor;

internal enum StandardListViewMoveToPosition {
  None,
  Before,
  After,
}
