namespace SpriteEditor;

/// <summary>
/// Where a layer sits in the tree: its root, its parent and its index among the parent's children.
/// All three are -1 for an unknown layer; a root has itself as RootID and -1 for the rest.
/// </summary>
internal readonly record struct LayerAddress(int RootID, int ParentID, int Index);
