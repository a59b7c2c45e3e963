namespace SpriteEditor;

/// <summary>
/// What a canvas tab shows: the canvas, its file, whether it has unsaved changes, whether it is the
/// current canvas of its group and whether that group is the current one.
/// </summary>
internal record CanvasTabInfo(CanvasId Id, FilePath FilePath, bool IsModified, bool IsCurrent, bool IsInCurrentGroup);
