using System.Diagnostics;

namespace SpriteEditor;

/// <summary>
/// Diagnostic output for development; nothing is shown to the user.
/// </summary>
public static class DebugTools {
    public static void Log(string message) {
        Debug.WriteLine(message);
    }
}
