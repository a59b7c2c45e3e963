namespace SpriteEditor;

/// <summary>
/// Style of a list view: a scrollable body, the box of each item for each state and the colour
/// of the insertion cursor.
/// </summary>
internal class SqThemeComponentListView : ISqThemeComponentScrollablePanel
{
    public SqStylePlainBox Body { get; } = new();
    public SqThemeComponentScrollBar ScrollBar { get; } = new();
    public SqStyleReactiveBox Item { get; } = new();
    public BrabeniaColor Cursor { get; } = BrabeniaColor.Red;

    public SqThemeComponentListView()
    {
    }

    public SqThemeComponentListView(SqStylePlainBox body, SqThemeComponentScrollBar scrollBar, SqStyleReactiveBox item, BrabeniaColor cursor)
    {
        Body = body;
        ScrollBar = scrollBar;
        Item = item;
        Cursor = cursor;
    }
}
