using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// Maps a GuiCursorType to the Windows Forms cursor that shows it. The editor's own cursors come
/// from the shared WindowsGUI.Resources cache, so they are loaded once and must not be disposed.
/// </summary>
internal static class WindowsResources
{
    public static Cursor GetCursor(GuiCursorType type)
    {
        return type switch
        {
            GuiCursorType.Draw => WindowsGUI.Resources.GetCursorDraw(),
            GuiCursorType.Eyedropper => WindowsGUI.Resources.GetCursorEyedropper(),
            GuiCursorType.Palm => WindowsGUI.Resources.GetCursorPalm(),
            GuiCursorType.Zoom => WindowsGUI.Resources.GetCursorZoom(),
            GuiCursorType.No => Cursors.No,
            GuiCursorType.Cross => Cursors.Cross,
            GuiCursorType.SizeAll => Cursors.SizeAll,
            GuiCursorType.SizeNESW => Cursors.SizeNESW,
            GuiCursorType.SizeNS => Cursors.SizeNS,
            GuiCursorType.SizeNWSE => Cursors.SizeNWSE,
            GuiCursorType.SizeWE => Cursors.SizeWE,
            _ => Cursors.Default,
        };
    }
}
