namespace SpriteEditor;

/// <summary>
/// Which panels are shown and where: the docked containers in the order they are laid out, each
/// taking its strip from the window edge inwards, and the floating panels. Panels that are hidden
/// (the animation panels of another animation type, a hidden preview) are in neither.
/// </summary>
internal class EditorLayoutStructureData
{
    public readonly EditorLayoutDockedContainerData[] Containers;
    public readonly EditorLayoutSubWindowContainerData[] SubWindows;

    public EditorLayoutStructureData(EditorLayoutDockedContainerData[] containers, EditorLayoutSubWindowContainerData[] subWindows)
    {
        Containers = containers;
        SubWindows = subWindows;
    }

    public bool IsDocked(EditorPanelType panel) => Containers.Any(x => x.Contains(panel));

    public bool IsFloating(EditorPanelType panel) => SubWindows.Any(x => x.Type == panel);

    /// <summary>
    /// Whether the panel is shown, docked or floating.
    /// </summary>
    public bool Contains(EditorPanelType panel) => IsDocked(panel) || IsFloating(panel);

    public bool IsPreviewVisible() => Contains(EditorPanelType.Preview);
}
