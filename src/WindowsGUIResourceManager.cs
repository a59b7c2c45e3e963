/*
 * Loads the application icon and four editor cursors through ResourceManager by resource name and
 * keeps each in its own field. Each getter checks its field for null, so a resource is read only
 * on its first request and later calls return that same object. Cursors that are never asked for
 * are never loaded.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpriteEditor;

internal class WindowsGUIResourceManager
{
    private Icon icon;
    private Cursor cursorDraw;
    private Cursor cursorEyedropper;
    private Cursor cursorPalm;
    private Cursor cursorZoom;

    public Icon GetIcon()
    {
        if (icon == null)
        {
            icon = ResourceManager.GetIcon("images.icon.ico");
        }
        return icon;
    }

    public Cursor GetCursorDraw()
    {
        if (cursorDraw == null)
        {
            cursorDraw = ResourceManager.GetCursor("images.draw.cur");
        }
        return cursorDraw;
    }

    public Cursor GetCursorEyedropper()
    {
        if (cursorEyedropper == null)
        {
            cursorEyedropper = ResourceManager.GetCursor("images.eyedropper.cur");
        }
        return cursorEyedropper;
    }

    public Cursor GetCursorPalm()
    {
        if (cursorPalm == null)
        {
            cursorPalm = ResourceManager.GetCursor("images.palm.cur");
        }
        return cursorPalm;
    }

    public Cursor GetCursorZoom()
    {
        if (cursorZoom == null)
        {
            cursorZoom = ResourceManager.GetCursor("images.zoom.cur");
        }
        return cursorZoom;
    }
}
