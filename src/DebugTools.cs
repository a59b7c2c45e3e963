using System.Diagnostics;

namespace SpriteEditor;

/// <summary>
/// Development-time logging; messages go to the debug output only.
/// </summary>
internal static class DebugTools
{
    public static void Log(string message)
    {
        Debug.WriteLine(message);
    }
}
