/*
 * Key handlers; unlike the other widget event handlers, both return bool.
 */
using System.Windows.Forms;

namespace SpriteEditor;

internal interface ICanvasWidgetKeyEvent {
    bool KeyDown(CanvasWidgetKeyEventArgs e);
    bool KeyUp(CanvasWidgetKeyEventArgs e);
}
