using System.IO;
using System.IO.Compression;
using System.Text;

namespace SpriteEditor;

/// <summary>
/// Writes IntermediateData in the editor's own binary form, used for .spcv files and for the
/// clipboard copies of layers, frames, colours and sprites.
/// </summary>
/// <remarks>
/// Layout (integers little-endian):
///   signature   8 bytes, by FormatType (NZTK 1A + CAN / LAY / FRA / PAL / IPR)
///   versions    format version, then editor version, each major/minor/build as 3 × uint16
///   chunks      tag (4 ASCII bytes), body length (int32), body, CRC-32 of tag and body (uint32)
/// Chunks: CNVS canvas settings, PLTE palette, LAYR one per layer (parents first), FRAM one per
/// frame, SPRT sprites, MRQE selection of a layer copy, PMRQ selection of a palette copy, IEND
/// last. A reader skips chunks it does not know, so later versions can add chunks.
/// </remarks>
internal static class CanvasBinaryEncoder {
    public const string TAG_CANVAS = "CNVS";
    public const string TAG_PALETTE = "PLTE";
    public const string TAG_LAYER = "LAYR";
    public const string TAG_FRAME = "FRAM";
    public const string TAG_SPRITES = "SPRT";
    public const string TAG_MARQUEE = "MRQE";
    public const string TAG_PALETTE_MARQUEE = "PMRQ";
    public const string TAG_END = "IEND";

    /// <summary>
    /// Returns the signature and versions first, then one array per chunk; joined in order they
    /// make the file. Null when the data has no binary form (None or Image).
    /// </summary>
    public static byte[][]? Encode(IntermediateData med) {
        var signature = GetSignature(med.FormatType);
        var version = GetFormatVersion(med.FormatType);
        if (signature == null || version == null) {
            return null;
        }

        var chunks = new List<byte[]>();
        chunks.Add(header(signature, version));
        chunks.Add(chunk(TAG_CANVAS, w => {
            w.Write(med.Size.Width);
            w.Write(med.Size.Height);
            w.Write(med.GridSize.Width);
            w.Write(med.GridSize.Height);
            w.Write(med.GridVisible);
            w.Write((byte)med.AnimationType);
            w.Write(med.AnimationSpeed);
            w.Write(med.ExportScale);
            writeString(w, med.ExportImagePath);
            w.Write(med.LayerCopyTimeStamp);
        }));
        chunks.Add(chunk(TAG_PALETTE, w => {
            for (int i = 0; i < IntermediateData.PALETTE_LENGTH; i++) {
                var c = i < med.Palette.Length ? med.Palette[i] : NztkColor.Transparent;
                w.Write(c.A);
                w.Write(c.R);
                w.Write(c.G);
                w.Write(c.B);
            }
        }));
        foreach (var layer in med.Layers) {
            chunks.Add(chunk(TAG_LAYER, w => {
                w.Write(layer.ID);
                w.Write(layer.ParentID);
                w.Write((byte)layer.LayerType);
                writeString(w, layer.Name);
                w.Write(layer.Visible);
                w.Write(layer.Alpha);
                w.Write((byte)layer.BlendMode);
                w.Write(layer.IsClipping);
                w.Write(layer.IsTransparentLocked);
                w.Write(layer.FolderIsOpen);
                w.Write(layer.Location.X);
                w.Write(layer.Location.Y);
                if (layer.Pixels != null) {
                    w.Write(layer.PixelsSize.Width);
                    w.Write(layer.PixelsSize.Height);
                    writeCompressed(w, layer.Pixels);
                } else {
                    w.Write(0);
                    w.Write(0);
                    w.Write(-1);
                }
            }));
        }
        foreach (var frame in med.Frames) {
            chunks.Add(chunk(TAG_FRAME, w => {
                w.Write(frame.RootLayerID);
                writeString(w, frame.Name);
            }));
        }
        chunks.Add(chunk(TAG_SPRITES, w => {
            w.Write(med.Sprites.Size.Width);
            w.Write(med.Sprites.Size.Height);
            w.Write(med.Sprites.Sprites.Count);
            foreach (var sprite in med.Sprites.Sprites) {
                w.Write(sprite.ID);
                w.Write(sprite.RootLayerID);
                w.Write(sprite.Location.X);
                w.Write(sprite.Location.Y);
            }
        }));
        if (med.Marquee != null) {
            var marquee = med.Marquee;
            chunks.Add(chunk(TAG_MARQUEE, w => {
                w.Write(marquee.Location.X);
                w.Write(marquee.Location.Y);
                w.Write(marquee.Size.Width);
                w.Write(marquee.Size.Height);
                writeCompressed(w, marquee.Mask);
            }));
        }
        if (med.PaletteMask != null) {
            var mask = med.PaletteMask;
            chunks.Add(chunk(TAG_PALETTE_MARQUEE, w => {
                w.Write(med.PaletteLocation);
                w.Write(mask.Length);
                foreach (var b in mask) w.Write(b);
            }));
        }
        chunks.Add(chunk(TAG_END, w => { }));

        return chunks.ToArray();
    }

    /// <summary>
    /// The signature of each binary form (Editor.Signature*); null for None and Image.
    /// </summary>
    public static byte[]? GetSignature(IntermediateDataFormatType type) {
        switch (type) {
            case IntermediateDataFormatType.Canvas: return Editor.SignatureCanvas;
            case IntermediateDataFormatType.LayerCopy: return Editor.SignatureLayerCopy;
            case IntermediateDataFormatType.FrameCopy: return Editor.SignatureFrameCopy;
            case IntermediateDataFormatType.PaletteCopy: return Editor.SignaturePaletteCopy;
            case IntermediateDataFormatType.SpriteCopy: return Editor.SignatureSpriteCopy;
        }
        return null;
    }

    /// <summary>
    /// The version this editor writes for each binary form; null for None and Image.
    /// </summary>
    public static Version? GetFormatVersion(IntermediateDataFormatType type) {
        switch (type) {
            case IntermediateDataFormatType.Canvas: return Editor.CanvasFormatVersion;
            case IntermediateDataFormatType.LayerCopy: return Editor.LayersCopyFormatVersion;
            case IntermediateDataFormatType.FrameCopy: return Editor.FramesCopyFormatVersion;
            case IntermediateDataFormatType.PaletteCopy: return Editor.PaletteCopyFormatVersion;
            case IntermediateDataFormatType.SpriteCopy: return Editor.SpriteCopyFormatVersion;
        }
        return null;
    }

    private static byte[] header(byte[] signature, Version formatVersion) {
        using var ms = new MemoryStream();
        using var w = new BinaryWriter(ms);
        w.Write(signature);
        writeVersion(w, formatVersion);
        writeVersion(w, Editor.EditorVersion);
        w.Flush();
        return ms.ToArray();
    }

    private static void writeVersion(BinaryWriter w, Version v) {
        w.Write((ushort)v.Major);
        w.Write((ushort)v.Minor);
        w.Write((ushort)Math.Max(0, v.Build));
    }

    /// <summary>
    /// Builds one chunk: tag, body length, body, CRC-32 of tag and body.
    /// </summary>
    private static byte[] chunk(string tag, Action<BinaryWriter> writeBody) {
        byte[] body;
        using (var bodyStream = new MemoryStream())
        using (var bw = new BinaryWriter(bodyStream, Encoding.UTF8)) {
            writeBody(bw);
            bw.Flush();
            body = bodyStream.ToArray();
        }

        var tagBytes = Encoding.ASCII.GetBytes(tag);
        using var ms = new MemoryStream();
        using var w = new BinaryWriter(ms);
        w.Write(tagBytes);
        w.Write(body.Length);
        w.Write(body);
        uint crc = Crc32(tagBytes, 0, tagBytes.Length, 0);
        crc = Crc32(body, 0, body.Length, crc);
        w.Write(crc);
        w.Flush();
        return ms.ToArray();
    }

    /// <summary>
    /// A string as its UTF-8 byte count (int32, -1 for null) and bytes.
    /// </summary>
    private static void writeString(BinaryWriter w, string? s) {
        if (s == null) {
            w.Write(-1);
            return;
        }
        var bytes = Encoding.UTF8.GetBytes(s);
        w.Write(bytes.Length);
        w.Write(bytes);
    }

    /// <summary>
    /// Bytes as their deflated length (int32) and deflated data.
    /// </summary>
    private static void writeCompressed(BinaryWriter w, byte[] data) {
        using var ms = new MemoryStream();
        using (var deflate = new DeflateStream(ms, CompressionLevel.Optimal, true)) {
            deflate.Write(data, 0, data.Length);
        }
        var compressed = ms.ToArray();
        w.Write(compressed.Length);
        w.Write(compressed);
    }

    private static uint[]? crcTable;

    /// <summary>
    /// CRC-32 (polynomial 0xEDB88320, as in PNG and zip), continued from a previous value; start
    /// with 0.
    /// </summary>
    public static uint Crc32(byte[] data, int offset, int count, uint crc) {
        if (crcTable == null) {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++) {
                uint c = n;
                for (int k = 0; k < 8; k++) {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            crcTable = table;
        }
        crc = ~crc;
        for (int i = offset; i < offset + count; i++) {
            crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
        }
        return ~crc;
    }
}
