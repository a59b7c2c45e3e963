/*
 * Names the right-hand tool choices as a record struct that wraps a string, so values with the
 * same name compare equal.
 */
using Microsoft.Win32;

namespace SpriteEditor.Domain.Settings
{
    /// <summary>
    /// Kind of right-hand tool.
    /// </summary>
    public record struct DrawingRightToolType(string Name)
    {
        public static DrawingRightToolType Eyedropper { get => new(Name: nameof(Eyedropper)); }
        public static DrawingRightToolType Eraser { get => new(Name: nameof(Eraser)); }
    }
}
