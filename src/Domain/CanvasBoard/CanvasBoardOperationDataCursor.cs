/*
 * Holds the current cursor type and raises EvChanged only when a different value is assigned, so
 * repeated identical sets raise nothing.
 */
using System;
using System.Windows.Forms;

namespace SpriteEditor.Domain.CanvasBoard;

internal class CanvasBoardOperationDataCursor
{
    public event Action? EvChanged;

    private GuiCursorType type = GuiCursorType.Default;
    public GuiCursorType Type
    {
        get => type;
        set
        {
            if (value != type)
            {
                type = value;
                EvChanged?.Invoke();
            }
        }
    }
}
