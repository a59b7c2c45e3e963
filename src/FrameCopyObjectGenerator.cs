namespace SpriteEditor;

/// <summary>
/// Reads a frame copy out of IntermediateData.
/// </summary>
internal static class FrameCopyObjectGenerator {
    /// <summary>
    /// Null when the data is not a frame copy or holds no frame.
    /// </summary>
    public static FrameCopyObject? Generate(IntermediateData med) {
        if (med.FormatType != IntermediateDataFormatType.FrameCopy || med.Frames.Count == 0) {
            return null;
        }
        return new FrameCopyObject(med);
    }
}
