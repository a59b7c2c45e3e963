namespace SpriteEditor;

/// <summary>
/// What CanvasBinaryDecoder made of some bytes. IntermediateData is set only when both flags are
/// false.
/// </summary>
internal class CanvasBinaryDecodeResult {
    /// <summary>
    /// The decoded data; null when the bytes were not in the format or were corrupted.
    /// </summary>
    public IntermediateData? IntermediateData { get; }
    /// <summary>
    /// The bytes do not start with any of the editor's signatures.
    /// </summary>
    public bool IsInvalidFormat { get; }
    /// <summary>
    /// The signature is right, but the data is cut short or does not hold together.
    /// </summary>
    public bool IsCorrupted { get; }

    public CanvasBinaryDecodeResult(IntermediateData? intermediateData, bool isInvalidFormat, bool isCorrupted) {
        this.IntermediateData = intermediateData;
        this.IsInvalidFormat = isInvalidFormat;
        this.IsCorrupted = isCorrupted;
    }
}
