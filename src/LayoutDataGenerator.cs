namespace SpriteEditor;

/// <summary>
/// Turns the layout preset into what the window lays out.
/// The preset lists its docked containers from the right edge of the window leftwards, with the
/// canvas before the container at CanvasPosition: containers before it are docked right of the
/// canvas, the others left of it. A preset panel in no container floats.
/// </summary>
internal class LayoutDataGenerator
{
    /// <summary>
    /// Unscaled size of the tool option bar, which the preset does not hold.
    /// </summary>
    public static readonly Size ToolOptionSize = new(480, 28);

    private EditorSettings settings;

    public LayoutDataGenerator(EditorSettings settings)
    {
        this.settings = settings;
    }

    public EditorLayoutPanelDataSet GeneratePanelDataSet(EditorSettingsLayoutPreset preset)
    {
        var panels = preset.GetPanels();
        panels[EditorPanelType.ToolOption] = new EditorSettingsLayoutPresetPanel { Bounds = new Rectangle(Point.Empty, ToolOptionSize) };
        return new EditorLayoutPanelDataSet(panels);
    }

    /// <summary>
    /// The tool option bar comes first, across the top; then the right containers and the left
    /// ones, each side from the window edge inwards. A container whose panels are all hidden is
    /// left out.
    /// </summary>
    public EditorLayoutStructureData GenerateStructureData(EditorSettingsLayoutPreset preset, CanvasAnimationType animationType)
    {
        var containers = new List<EditorLayoutDockedContainerData>()
        {
            new(Directions.Top, EditorDockedContainerType.Tool, -1, [EditorPanelType.ToolOption], true),
        };

        var count = preset.DockedContainers.Count;
        var right = Enumerable.Range(0, preset.CanvasPosition).Where(x => x < count);
        var left = Enumerable.Range(preset.CanvasPosition, Math.Max(0, count - preset.CanvasPosition)).Reverse();
        foreach (var i in right)
        {
            addContainer(containers, preset, i, Directions.Right, animationType, i == 0);
        }
        foreach (var i in left)
        {
            addContainer(containers, preset, i, Directions.Left, animationType, i == count - 1);
        }

        var subWindows = new List<EditorLayoutSubWindowContainerData>();
        foreach (var (type, panel) in preset.GetPanels())
        {
            if (preset.FindContainer(type) == null && isShown(type, preset, animationType))
            {
                subWindows.Add(new(type, panel.Bounds));
            }
        }

        return new EditorLayoutStructureData(containers.ToArray(), subWindows.ToArray());
    }

    private void addContainer(List<EditorLayoutDockedContainerData> containers, EditorSettingsLayoutPreset preset, int index,
        Directions direction, CanvasAnimationType animationType, bool isEdge)
    {
        var panels = preset.DockedContainers[index].GetPanelTypes().Where(x => isShown(x, preset, animationType)).ToArray();
        if (panels.Length > 0)
        {
            containers.Add(new(direction, EditorDockedContainerType.Normal, index, panels, isEdge));
        }
    }

    /// <summary>
    /// The frame animation panel shows for a frame-animated canvas, the sprite panels for a
    /// sprite-animated one (the player only while it is enabled), the preview while it is turned on.
    /// </summary>
    private bool isShown(EditorPanelType type, EditorSettingsLayoutPreset preset, CanvasAnimationType animationType)
    {
        return type switch
        {
            EditorPanelType.FrameAnimation => animationType == CanvasAnimationType.Frame,
            EditorPanelType.SpriteAnimation => animationType == CanvasAnimationType.Sprite,
            EditorPanelType.SpritePlayer => animationType == CanvasAnimationType.Sprite && settings.SpriteAnimation.PlayerVisible,
            EditorPanelType.Preview => preset.IsPreviewVisible,
            _ => true,
        };
    }
}
