/*
 * Names the ways a grid that is too small can be shown, as a record struct wrapping a string name.
 */
using Microsoft.Win32;

namespace SpriteEditor.Domain.Settings
{
    /// <summary>
    /// How is grid displayed, when it's too small.
    /// </summary>
    public record struct GridSmallDisplayType(string Name)
    {
        /// <summary>
        /// Each getter builds a new value, but two values with the same name still compare equal.
        /// </summary>
        public static GridSmallDisplayType None { get => new(Name: nameof(None)); }
        public static GridSmallDisplayType Faint { get => new(Name: nameof(Faint)); }
        public static GridSmallDisplayType Strong { get => new(Name: nameof(Strong)); }
        public static GridSmallDisplayType Opaque { get => new(Name: nameof(Opaque)); }
    }
}
