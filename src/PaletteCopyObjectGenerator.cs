using System.Linq;

namespace SpriteEditor;

/// <summary>
/// Reads a palette copy out of IntermediateData.
/// </summary>
internal static class PaletteCopyObjectGenerator {
    /// <summary>
    /// Null when the data is not a palette copy or nothing was selected.
    /// </summary>
    public static PaletteCopyObject? Generate(IntermediateData med) {
        if (med.FormatType != IntermediateDataFormatType.PaletteCopy || med.PaletteMask == null) {
            return null;
        }
        var colors = med.Palette.Skip(med.PaletteLocation).Take(med.PaletteMask.Length).ToArray();
        return new PaletteCopyObject(med.PaletteMask.ToArray(), med.PaletteLocation, colors);
    }
}
