using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Style of the anchor grid: the style of its buttons and the four arrow icons. Each icon
/// defaults to an empty 24 by 24 image.
/// </summary>
internal class SqThemeComponentAnchorGrid
{
    public SqThemeComponentButton Button { get; }
    public GuiImage32 IconArrowLeft { get; }
    public GuiImage32 IconArrowUp { get; }
    public GuiImage32 IconArrowRight { get; }
    public GuiImage32 IconArrowDown { get; }

    public SqThemeComponentAnchorGrid()
        : this(new SqThemeComponentButton(), new GuiImage32(new Size(24, 24)), new GuiImage32(new Size(24, 24)),
              new GuiImage32(new Size(24, 24)), new GuiImage32(new Size(24, 24)))
    {
    }

    public SqThemeComponentAnchorGrid(SqThemeComponentButton button, GuiImage32 iconArrowLeft, GuiImage32 iconArrowUp, GuiImage32 iconArrowRight, GuiImage32 iconArrowDown)
    {
        Button = button;
        IconArrowLeft = iconArrowLeft;
        IconArrowUp = iconArrowUp;
        IconArrowRight = iconArrowRight;
        IconArrowDown = iconArrowDown;
    }
}
