namespace SpriteEditor;

/// <summary>
/// The default layout preset, and the check that a stored preset can be laid out.
/// </summary>
internal static class LayoutInitializer
{
    /// <summary>
    /// The panels a preset places; the canvas and the tool option bar have fixed places.
    /// </summary>
    public static readonly EditorPanelType[] PresetPanels =
    [
        EditorPanelType.ToolMenu,
        EditorPanelType.ColorPicker,
        EditorPanelType.Palette,
        EditorPanelType.LayerList,
        EditorPanelType.FrameAnimation,
        EditorPanelType.SpriteAnimation,
        EditorPanelType.SpritePlayer,
        EditorPanelType.Preview,
    ];

    /// <summary>
    /// Colours and palette on the right edge, the layer and animation panels in a column inside
    /// them, and the tool menu on the left edge.
    /// </summary>
    public static EditorSettingsLayoutPreset CreateDefaultPreset()
    {
        var preset = new EditorSettingsLayoutPreset()
        {
            CanvasPosition = 2,
            IsToolRight = false,
            IsPreviewVisible = true,
        };
        preset.DockedContainers.Add(container(EditorPanelType.ColorPicker, EditorPanelType.Palette, EditorPanelType.Preview));
        preset.DockedContainers.Add(container(EditorPanelType.LayerList, EditorPanelType.FrameAnimation, EditorPanelType.SpriteAnimation, EditorPanelType.SpritePlayer));
        preset.DockedContainers.Add(container(EditorPanelType.ToolMenu));

        preset.ToolMenu.Bounds        = new Rectangle(100, 100, 48, 192);
        preset.ColorPicker.Bounds     = new Rectangle(130, 130, 256, 208);
        preset.Palette.Bounds         = new Rectangle(160, 160, 256, 272);
        preset.LayerList.Bounds       = new Rectangle(190, 190, 240, 288);
        preset.FrameAnimation.Bounds  = new Rectangle(220, 220, 240, 192);
        preset.SpriteAnimation.Bounds = new Rectangle(250, 250, 240, 192);
        preset.SpritePlayer.Bounds    = new Rectangle(280, 280, 240, 160);
        preset.Preview.Bounds         = new Rectangle(310, 310, 256, 192);
        return preset;
    }

    /// <summary>
    /// A preset is usable when it has all its parts, its containers hold only preset panels, each
    /// at most once and none of them empty, the canvas position lies within the containers, and every
    /// panel has a size.
    /// </summary>
    public static bool ValidatePreset(EditorSettingsLayoutPreset? preset)
    {
        if (preset == null || preset.DockedContainers == null)
            return false;

        var panels = preset.GetPanels();
        if (panels.Values.Any(x => x == null || x.W <= 0 || x.H <= 0))
            return false;

        if (preset.CanvasPosition < 0 || preset.CanvasPosition > preset.DockedContainers.Count)
            return false;

        var placed = new HashSet<int>();
        foreach (var c in preset.DockedContainers)
        {
            if (c == null || c.Panels == null || c.Panels.Length == 0)
                return false;
            foreach (var p in c.Panels)
            {
                if (!PresetPanels.Contains((EditorPanelType)p) || !placed.Add(p))
                    return false;
            }
        }
        return true;
    }

    private static EditorSettingsLayoutPresetDockedContainer container(params EditorPanelType[] panels)
    {
        var c = new EditorSettingsLayoutPresetDockedContainer();
        c.SetPanelTypes(panels.ToList());
        return c;
    }
}
