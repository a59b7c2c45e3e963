namespace SpriteEditor;

/// <summary>
/// One floating panel of the layout structure. Bounds are in unscaled pixels: the location is the
/// screen position of the panel, the size that of the panel without the window frame.
/// </summary>
internal class EditorLayoutSubWindowContainerData
{
    public readonly EditorPanelType Type;
    public readonly Rectangle Bounds;

    public EditorLayoutSubWindowContainerData(EditorPanelType type, Rectangle bounds)
    {
        Type = type;
        Bounds = bounds;
    }
}
