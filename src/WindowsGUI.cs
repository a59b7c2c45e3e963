/*
 * Shared GUI helpers: a DPI scale factor, which is the user32 GetDpiForSystem value divided by 96
 * (144 dpi gives 1.5), and one shared resource manager.
 */
using System.Runtime.InteropServices;

namespace SpriteEditor;

internal class WindowsGUI
{
    public const int DISABLED_OPACITY_I = 77;
    
    [DllImport("user32.dll")]
    static extern uint GetDpiForSystem();
    public static float GetDpiScale()
    {
        var dpi = GetDpiForSystem();
        var dpiScale = (float)dpi / 96.0f;
        return dpiScale;
    }
    
    public static WindowsGUIResourceManager Resources = new();
}
