namespace SpriteEditor;

/// <summary>
/// One docked container of the layout structure: the window side it is docked to and the panels it
/// shows, from top to bottom.
/// </summary>
internal class EditorLayoutDockedContainerData
{
    public readonly Directions Direction;
    public readonly EditorDockedContainerType Type;
    /// <summary>
    /// Index of the container in the preset's DockedContainers; -1 for the tool option bar.
    /// </summary>
    public readonly int Index;
    public readonly EditorPanelType[] PanelTypes;
    /// <summary>
    /// Whether the container is the outermost one on its side, next to the window edge.
    /// </summary>
    public readonly bool IsEdge;

    public EditorLayoutDockedContainerData(Directions direction, EditorDockedContainerType type, int index, EditorPanelType[] panelTypes, bool isEdge)
    {
        Direction = direction;
        Type = type;
        Index = index;
        PanelTypes = panelTypes;
        IsEdge = isEdge;
    }

    public bool Contains(EditorPanelType panel) => PanelTypes.Contains(panel);

    /// <summary>
    /// Two data are equal when every value and the panels in order are the same, so a container
    /// built from one can show the other.
    /// </summary>
    public static bool AreEqual(EditorLayoutDockedContainerData a, EditorLayoutDockedContainerData b)
    {
        return a.Direction == b.Direction
            && a.Type == b.Type
            && a.Index == b.Index
            && a.IsEdge == b.IsEdge
            && a.PanelTypes.SequenceEqual(b.PanelTypes);
    }
}
