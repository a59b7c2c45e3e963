/*
 * Turns bytes into IntermediateData in three steps. Decode asks getFormatType to name the format
 * from the signature. Then read walks the chunks, checking each one's length and CRC before
 * parsing its body with a reader of its own. Finally validate checks how layers, frames and
 * sprites refer to each other. Any exception from read or validate becomes a corrupted result, so
 * callers see one of three outcomes. Signatures and tags come from CanvasBinaryEncoder, which
 * keeps writer and reader in step.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace SpriteEditor;

/// <summary>
/// Reads the binary form CanvasBinaryEncoder writes (the layout is described there).
/// </summary>
internal static class CanvasBinaryDecoder {
    /// <summary>
    /// getFormatType tries the signatures in this order, and the first whose bytes all match wins.
    /// </summary>
    private static readonly IntermediateDataFormatType[] types = {
        IntermediateDataFormatType.Canvas,
        IntermediateDataFormatType.LayerCopy,
        IntermediateDataFormatType.FrameCopy,
        IntermediateDataFormatType.PaletteCopy,
        IntermediateDataFormatType.SpriteCopy,
    };

    /// <summary>
    /// Bytes that do not start with a known signature give IsInvalidFormat; bytes cut short, with
    /// a chunk whose CRC does not match, or whose layers, frames and sprites do not refer to each
    /// other properly give IsCorrupted. A newer format version is read as far as this version
    /// understands it (unknown chunks are skipped); its FormatVersion tells the caller.
    /// </summary>
    public static CanvasBinaryDecodeResult Decode(byte[] bytes) {
        // A null array also gives None here, so it is reported as an invalid format.
        var type = getFormatType(bytes);
        if (type == IntermediateDataFormatType.None) {
            return new CanvasBinaryDecodeResult(null, true, false);
        }

        IntermediateData med = new IntermediateData();
        // validate runs only after read finishes, because it compares layers, frames and sprites
        // from every chunk.
        try {
            read(bytes, type, med);
            validate(med);
        } catch (Exception) {
            // EndOfStream, a bad CRC, a bad deflate block or a broken reference: all the same to
            // the caller.
            med.Dispose();
            return new CanvasBinaryDecodeResult(null, false, true);
        }
        return new CanvasBinaryDecodeResult(med, false, false);
    }

    private static IntermediateDataFormatType getFormatType(byte[] bytes) {
        if (bytes == null) {
            return IntermediateDataFormatType.None;
        }
        foreach (var type in types) {
            var signature = CanvasBinaryEncoder.GetSignature(type)!;
            // Input shorter than a signature cannot match it, and skipping it keeps the loop
            // inside the array.
            if (bytes.Length < signature.Length) continue;
            bool match = true;
            for (int i = 0; i < signature.Length; i++) {
                if (bytes[i] != signature[i]) {
                    match = false;
                    break;
                }
            }
            if (match) return type;
        }
        return IntermediateDataFormatType.None;
    }

    private static void read(byte[] bytes, IntermediateDataFormatType type, IntermediateData med) {
        using var ms = new MemoryStream(bytes, false);
        using var r = new BinaryReader(ms, Encoding.UTF8);

        // getFormatType has already checked the signature, so here it is only skipped to reach the
        // versions.
        r.ReadBytes(CanvasBinaryEncoder.GetSignature(type)!.Length);
        med.FormatType = type;
        med.FormatVersion = readVersion(r);
        med.EditorVersion = readVersion(r);

        bool ended = false;
        bool hasCanvas = false;
        bool hasPalette = false;
        // The loop ends only at IEND. If the bytes run out first, the reader throws, and that
        // counts as corrupted.
        while (!ended) {
            var tagBytes = readExactly(r, 4);
            var tag = Encoding.ASCII.GetString(tagBytes);
            int length = r.ReadInt32();
            // The 4 leaves room for the CRC after the body. With 20 bytes left after the length
            // field, lengths up to 16 pass.
            if (length < 0 || length > ms.Length - ms.Position - 4) {
                throw new InvalidDataException("chunk length");
            }
            var body = readExactly(r, length);
            uint crc = r.ReadUInt32();
            // The CRC covers the tag and then the body, continued in the order the encoder uses.
            // The length field is not covered.
            uint expected = CanvasBinaryEncoder.Crc32(tagBytes, 0, tagBytes.Length, 0);
            expected = CanvasBinaryEncoder.Crc32(body, 0, body.Length, expected);
            if (crc != expected) {
                throw new InvalidDataException("chunk crc");
            }

            // Each body gets its own reader, so a body that is read only in part leaves the next
            // chunk where it belongs. Reading past a body's end throws.
            using var bodyStream = new MemoryStream(body, false);
            using var b = new BinaryReader(bodyStream, Encoding.UTF8);
            switch (tag) {
                case CanvasBinaryEncoder.TAG_CANVAS:
                    readCanvas(b, med);
                    hasCanvas = true;
                    break;
                case CanvasBinaryEncoder.TAG_PALETTE:
                    // The body holds PALETTE_LENGTH colours in A, R, G, B order; any bytes after
                    // them are ignored.
                    for (int i = 0; i < IntermediateData.PALETTE_LENGTH; i++) {
                        byte a = b.ReadByte();
                        byte red = b.ReadByte();
                        byte g = b.ReadByte();
                        byte blue = b.ReadByte();
                        med.Palette[i] = NztkColor.FromARGB(a, red, g, blue);
                    }
                    hasPalette = true;
                    break;
                // Layers keep their chunk order, which validate relies on to check that parents
                // come before their children.
                case CanvasBinaryEncoder.TAG_LAYER:
                    med.Layers.Add(readLayer(b));
                    break;
                case CanvasBinaryEncoder.TAG_FRAME:
                    // Object initializers run in the order they are written, so RootLayerID is
                    // read before Name, as the encoder writes them.
                    med.Frames.Add(new IntermediateDataFrame() {
                        RootLayerID = b.ReadInt32(),
                        Name = readString(b) ?? "",
                    });
                    break;
                case CanvasBinaryEncoder.TAG_SPRITES:
                    readSprites(b, med);
                    break;
                case CanvasBinaryEncoder.TAG_MARQUEE:
                    readMarquee(b, med);
                    break;
                case CanvasBinaryEncoder.TAG_PALETTE_MARQUEE:
                    med.PaletteLocation = b.ReadInt32();
                    // The count is bounded here so a bad value cannot ask for a huge array. The
                    // location is checked later, in validate.
                    int count = b.ReadInt32();
                    if (count < 0 || count > IntermediateData.PALETTE_LENGTH) {
                        throw new InvalidDataException("palette mask length");
                    }
                    med.PaletteMask = new bool[count];
                    for (int i = 0; i < count; i++) {
                        med.PaletteMask[i] = b.ReadBoolean();
                    }
                    break;
                case CanvasBinaryEncoder.TAG_END:
                    ended = true;
                    break;
                default:
                    // A chunk from a later version: skipped.
                    break;
            }
        }

        // A repeated CNVS or PLTE chunk simply overwrites the earlier values, but data missing
        // either chunk is corrupted.
        if (!hasCanvas || !hasPalette) {
            throw new InvalidDataException("missing chunk");
        }
    }

    private static Version readVersion(BinaryReader r) {
        int major = r.ReadUInt16();
        int minor = r.ReadUInt16();
        int build = r.ReadUInt16();
        return new Version(major, minor, build);
    }

    private static void readCanvas(BinaryReader b, IntermediateData med) {
        med.Size = new Size(b.ReadInt32(), b.ReadInt32());
        med.GridSize = new Size(b.ReadInt32(), b.ReadInt32());
        med.GridVisible = b.ReadBoolean();
        // Casting a byte to an enum never fails, so an unknown animation type, layer type or blend
        // mode gets through here and is caught in validate.
        med.AnimationType = (CanvasAnimationType)b.ReadByte();
        med.AnimationSpeed = b.ReadSingle();
        med.ExportScale = b.ReadSingle();
        med.ExportImagePath = readString(b);
        med.LayerCopyTimeStamp = b.ReadInt64();
    }

    private static IntermediateDataLayer readLayer(BinaryReader b) {
        var layer = new IntermediateDataLayer();
        layer.ID = b.ReadInt32();
        layer.ParentID = b.ReadInt32();
        layer.LayerType = (LayerType)b.ReadByte();
        layer.Name = readString(b) ?? "";
        layer.Visible = b.ReadBoolean();
        layer.Alpha = b.ReadSingle();
        layer.BlendMode = (BlendMode)b.ReadByte();
        layer.IsClipping = b.ReadBoolean();
        layer.IsTransparentLocked = b.ReadBoolean();
        layer.FolderIsOpen = b.ReadBoolean();
        layer.Location = new Point(b.ReadInt32(), b.ReadInt32());
        layer.PixelsSize = new Size(b.ReadInt32(), b.ReadInt32());
        // Pixels stay null when the block length is -1; validate requires them only for paper
        // layers.
        layer.Pixels = readCompressed(b, layer.PixelsSize);
        return layer;
    }

    private static void readSprites(BinaryReader b, IntermediateData med) {
        med.Sprites.Size = new Size(b.ReadInt32(), b.ReadInt32());
        int count = b.ReadInt32();
        // A negative count is corrupted. A count that is too large runs out of bytes, and the
        // reader throws instead.
        if (count < 0) {
            throw new InvalidDataException("sprite count");
        }
        // Clearing first means a second SPRT chunk replaces the sprites rather than adding to
        // them.
        med.Sprites.Sprites.Clear();
        for (int i = 0; i < count; i++) {
            med.Sprites.Sprites.Add(new IntermediateDataSprite() {
                ID = b.ReadInt32(),
                RootLayerID = b.ReadInt32(),
                Location = new Point(b.ReadInt32(), b.ReadInt32()),
            });
        }
    }

    private static void readMarquee(BinaryReader b, IntermediateData med) {
        var marquee = new IntermediateDataMarquee();
        marquee.Location = new Point(b.ReadInt32(), b.ReadInt32());
        marquee.Size = new Size(b.ReadInt32(), b.ReadInt32());
        // Unlike layer pixels, a marquee must have a mask, so a length of -1 here is corrupted.
        marquee.Mask = readCompressed(b, marquee.Size) ?? throw new InvalidDataException("marquee mask");
        med.Marquee = marquee;
    }

    private static string? readString(BinaryReader b) {
        int length = b.ReadInt32();
        // -1 is the encoder's mark for null; any other negative length is corrupted.
        if (length == -1) {
            return null;
        }
        if (length < 0) {
            throw new InvalidDataException("string length");
        }
        return Encoding.UTF8.GetString(readExactly(b, length));
    }

    /// <summary>
    /// Reads a deflated block that must unpack to exactly Width × Height bytes; a length of -1
    /// stands for no block and gives null.
    /// </summary>
    private static byte[]? readCompressed(BinaryReader b, Size size) {
        int length = b.ReadInt32();
        if (length == -1) {
            return null;
        }
        if (length < 0 || size.Width < 0 || size.Height < 0) {
            throw new InvalidDataException("block length");
        }
        var compressed = readExactly(b, length);
        // The product is taken as long, so 65536 × 65536 does not overflow int.
        var result = new byte[(long)size.Width * size.Height];
        using var ms = new MemoryStream(compressed, false);
        using var deflate = new DeflateStream(ms, CompressionMode.Decompress);
        int pos = 0;
        // Read may return fewer bytes than asked, so the loop goes on until the block is full. A
        // return of 0 means the deflate data ended early.
        while (pos < result.Length) {
            int n = deflate.Read(result, pos, result.Length - pos);
            if (n <= 0) {
                throw new InvalidDataException("block too short");
            }
            pos += n;
        }
        // Any byte after a full block means the data unpacks to more than Width × Height bytes.
        if (deflate.ReadByte() != -1) {
            throw new InvalidDataException("block too long");
        }
        return result;
    }

    private static byte[] readExactly(BinaryReader r, int count) {
        // ReadBytes returns a shorter array at the end of the stream rather than throwing, so this
        // check turns that into an exception.
        var bytes = r.ReadBytes(count);
        if (bytes.Length != count) {
            throw new EndOfStreamException();
        }
        return bytes;
    }

    /// <summary>
    /// Checks that the parts refer to each other: IDs are unique, every parent exists and can
    /// hold children, roots have no parent, frames and sprites name roots, and a canvas has a
    /// size and at least one root.
    /// </summary>
    private static void validate(IntermediateData med) {
        // All IDs are collected first so that parents can be looked up; the index test below then
        // enforces their order.
        var byId = new Dictionary<int, IntermediateDataLayer>();
        foreach (var layer in med.Layers) {
            if (byId.ContainsKey(layer.ID)) {
                throw new InvalidDataException("duplicate layer id");
            }
            byId.Add(layer.ID, layer);
        }
        foreach (var layer in med.Layers) {
            switch (layer.LayerType) {
                case LayerType.Root:
                    if (layer.ParentID != -1) throw new InvalidDataException("root with parent");
                    break;
                // Paper and folder layers need an existing parent that is a root or a folder,
                // listed earlier. A layer placed under a paper layer fails.
                case LayerType.Paper:
                case LayerType.Folder:
                    // Parents are listed before their children.
                    if (!byId.TryGetValue(layer.ParentID, out var parent) ||
                        parent.LayerType == LayerType.Paper ||
                        med.Layers.IndexOf(parent) > med.Layers.IndexOf(layer)) {
                        throw new InvalidDataException("bad parent");
                    }
                    if (layer.LayerType == LayerType.Paper && layer.Pixels == null) {
                        throw new InvalidDataException("paper without pixels");
                    }
                    break;
                default:
                    throw new InvalidDataException("layer type");
            }
            if (!Enum.IsDefined(typeof(BlendMode), layer.BlendMode)) {
                throw new InvalidDataException("blend mode");
            }
        }
        foreach (var frame in med.Frames) {
            // Every frame must name a layer of type Root; an unknown ID or the ID of a folder
            // fails.
            if (!byId.TryGetValue(frame.RootLayerID, out var root) || root.LayerType != LayerType.Root) {
                throw new InvalidDataException("frame root");
            }
        }
        foreach (var sprite in med.Sprites.Sprites) {
            // -1 marks a sprite without a root and is allowed; any other ID must name a root.
            if (sprite.RootLayerID != -1 && (!byId.TryGetValue(sprite.RootLayerID, out var root) || root.LayerType != LayerType.Root)) {
                throw new InvalidDataException("sprite root");
            }
        }
        if (!Enum.IsDefined(typeof(CanvasAnimationType), med.AnimationType)) {
            throw new InvalidDataException("animation type");
        }
        // The mask must fit inside the palette: location 250 with 10 entries needs a
        // PALETTE_LENGTH of at least 260.
        if (med.PaletteMask != null && (med.PaletteLocation < 0 || med.PaletteLocation + med.PaletteMask.Length > IntermediateData.PALETTE_LENGTH)) {
            throw new InvalidDataException("palette mask place");
        }
        // Only a full canvas needs a positive size and a root. Copies of layers, frames, colours
        // or sprites skip this check.
        if (med.FormatType == IntermediateDataFormatType.Canvas) {
            if (med.Size.Width <= 0 || med.Size.Height <= 0 || med.GetRoots().Length == 0) {
                throw new InvalidDataException("empty canvas");
            }
        }
    }
}
