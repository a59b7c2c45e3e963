namespace SpriteEditor;

/// <summary>
/// Style of a panel that scrolls: its body box and its scroll bar.
/// </summary>
internal class SqThemeComponentScrollablePanel : ISqThemeComponentScrollablePanel
{
    public SqStylePlainBox Body { get; } = new();
    public SqThemeComponentScrollBar ScrollBar { get; } = new();

    public SqThemeComponentScrollablePanel()
    {
    }

    public SqThemeComponentScrollablePanel(SqStylePlainBox back, SqThemeComponentScrollBar scroll)
    {
        Body = back;
        ScrollBar = scroll;
    }
}
