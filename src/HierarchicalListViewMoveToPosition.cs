// The hierarchical list marks drop positions with the same values as the standard list.
global using HierarchicalListViewMoveToPosition = SpriteEditor.StandardListViewMoveToPosition;
