namespace SpriteEditor;

/// <summary>
/// Reads a layer copy (or an image) out of IntermediateData.
/// </summary>
internal static class LayerCopyObjectGenerator {
    /// <summary>
    /// Null when the data is neither a layer copy nor an image, or holds no root.
    /// </summary>
    public static LayerCopyObject? Generate(IntermediateData med) {
        if (med.FormatType != IntermediateDataFormatType.LayerCopy && med.FormatType != IntermediateDataFormatType.Image) {
            return null;
        }
        if (med.GetRoots().Length == 0) {
            return null;
        }
        return new LayerCopyObject(med);
    }
}
