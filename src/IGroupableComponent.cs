/*
 * Layout surface shared with groups: DpiScale, settable position, size and Margin, plus read-only
 * edges.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

internal interface IGroupableComponent {
    float DpiScale { get; }

    Rectangle Bounds { get; }
    Point Location { get; set; }
    Size Size { get; set; }
    int Width { get; set; }
    int Height { get; set; }
    int Left { get; }
    int Right { get; }
    int Top { get; }
    int Bottom { get; }

    Padding Margin { get; set; }
}
