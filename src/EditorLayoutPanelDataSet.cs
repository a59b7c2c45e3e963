namespace SpriteEditor;

/// <summary>
/// The stored bounds of every panel, taken from a layout preset when the set is made, so later
/// changes to the preset do not show through it.
/// </summary>
internal class EditorLayoutPanelDataSet
{
    private readonly Dictionary<EditorPanelType, EditorSettingsLayoutPresetPanel> panels;

    public EditorLayoutPanelDataSet(Dictionary<EditorPanelType, EditorSettingsLayoutPresetPanel> panels)
    {
        this.panels = panels.ToDictionary(x => x.Key, x => new EditorSettingsLayoutPresetPanel { Bounds = x.Value.Bounds });
    }

    /// <summary>
    /// A panel the set does not hold gets empty bounds.
    /// </summary>
    public EditorSettingsLayoutPresetPanel GetPanelData(EditorPanelType panel)
    {
        return panels.TryGetValue(panel, out var data) ? data : new EditorSettingsLayoutPresetPanel();
    }
}
