/*
 * Holds one canvas's settings with their defaults: an undo limit of 100, 64 by 64 thumbnails and
 * transparent mode off. Set replaces all seven values and then raises EvChanged once.
 */
namespace SpriteEditor;

/// <summary>
/// The settings one canvas works with; the model parts read them, CanvasFacadeSettings writes them.
/// </summary>
internal class CanvasSettings
{
    public int UndoLimit { get; set; } = 100;
    public string LayerDefaultName { get; set; } = "Layer";
    public string FolderDefaultName { get; set; } = "Folder";
    public string FrameDefaultName { get; set; } = "Frame";
    public string CopyText { get; set; } = "Copy";
    public Size SpriteThumbnailSize { get; set; } = new Size(64, 64);
    public bool MarqueeTransparentMode { get; set; }

    public event Action? EvChanged;

    /// <summary>
    /// EvChanged fires only after every field is written, so handlers see the whole new set. It
    /// fires even when no value differs.
    /// </summary>
    public void Set(CanvasSettingsData data)
    {
        UndoLimit = data.UndoLimit;
        LayerDefaultName = data.LayerDefaultName;
        FolderDefaultName = data.FolderDefaultName;
        FrameDefaultName = data.FrameDefaultName;
        CopyText = data.CopyText;
        SpriteThumbnailSize = data.SpriteThumbnailSize;
        MarqueeTransparentMode = data.MarqueeTransparentMode;
        EvChanged?.Invoke();
    }

    /// <summary>
    /// Plain property setters raise nothing, so code that assigns a property directly calls this to
    /// notify listeners.
    /// </summary>
    internal void RaiseChanged() => EvChanged?.Invoke();
}
