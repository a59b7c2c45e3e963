/*
 * Lets the editor read and write a canvas's settings, either one at a time or all at once through
 * Set.
 */
namespace SpriteEditor;

/// <summary>
/// The settings a canvas takes over from the editor.
/// </summary>
internal class CanvasFacadeSettings
{
    private readonly CanvasSettings settings;

    public CanvasFacadeSettings(CanvasSettings settings)
    {
        this.settings = settings;
    }

    public void Set(CanvasSettingsData data) => settings.Set(data);

    /// <summary>
    /// Only UndoLimit raises the settings' change notice after writing. The other setters just
    /// store their value, so nothing is notified of those changes from here.
    /// </summary>
    public int UndoLimit { get => settings.UndoLimit; set { settings.UndoLimit = value; settings.RaiseChanged(); } }
    public string LayerDefaultName { get => settings.LayerDefaultName; set => settings.LayerDefaultName = value; }
    public string FolderDefaultName { get => settings.FolderDefaultName; set => settings.FolderDefaultName = value; }
    public string FrameDefaultName { get => settings.FrameDefaultName; set => settings.FrameDefaultName = value; }
    public string CopyText { get => settings.CopyText; set => settings.CopyText = value; }
    public Size SpriteThumbnailSize { get => settings.SpriteThumbnailSize; set => settings.SpriteThumbnailSize = value; }
    public bool MarqueeTransparentMode { get => settings.MarqueeTransparentMode; set => settings.MarqueeTransparentMode = value; }
}
