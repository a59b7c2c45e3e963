namespace SpriteEditor.Domain.Tool;

/// <summary>
/// The drawing tool in use. The pen is current until another tool is set.
/// </summary>
internal class CurrentTool {
    public Tools Type { get; private set; } = Tools.Pen;

    /// <summary>
    /// Raised only when the tool actually changes.
    /// </summary>
    public event Action? EvChanged;

    public void Set( Tools tool ) {
        if( Type != tool ) {
            Type = tool;
            EvChanged?.Invoke();
        }
    }

    /// <summary>
    /// The tools whose drag moves a marquee: move, rectangular marquee and magic wand.
    /// </summary>
    public bool IsMarqueeTranslatableTool() => Type == Tools.Move || Type == Tools.RectangularMarquee || Type == Tools.MagicWand;
}
