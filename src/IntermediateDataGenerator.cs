using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SpriteEditor;

/// <summary>
/// Builds IntermediateData: from a canvas to save it, for a new blank canvas, from an image, and
/// for the layer, frame, sprite and palette copies.
/// </summary>
internal static class IntermediateDataGenerator {
    /// <summary>
    /// Everything the canvas holds, for saving. Layers come from every root, in root order.
    /// </summary>
    public static IntermediateData Generate(ICanvas canvas) {
        var med = generateBase(canvas, IntermediateDataFormatType.Canvas);
        foreach (int rootID in canvas.Layers.GetAllLayerHashes().Where(x => canvas.Layers.GetLayerInfoLayerType(x) == LayerType.Root)) {
            addLayerTree(canvas, med, rootID, -1);
        }
        foreach (int frameHash in canvas.Frames.GetFrameHashes()) {
            med.Frames.Add(new IntermediateDataFrame() {
                Name = canvas.Frames.GetFrameInfoName(frameHash),
                RootLayerID = canvas.Frames.GetFrameInfoRootLayerID(frameHash),
            });
        }
        med.Sprites = IntermediateDataSpriteContainerGenerator.Generate(canvas);
        return med;
    }

    /// <summary>
    /// A blank canvas: one root holding one empty paper, the default palette, no animation.
    /// </summary>
    public static IntermediateData Generate(Size canvasSize, Size gridSize, bool gridVisible) {
        var med = new IntermediateData();
        med.FormatType = IntermediateDataFormatType.Canvas;
        med.Size = canvasSize;
        med.GridSize = gridSize;
        med.GridVisible = gridVisible;
        med.Palette = getDefaultPalette();
        med.Layers.Add(new IntermediateDataLayer() { ID = 0, ParentID = -1, LayerType = LayerType.Root });
        med.Layers.Add(new IntermediateDataLayer() {
            ID = 1,
            ParentID = 0,
            LayerType = LayerType.Paper,
            PixelsSize = canvasSize,
            Pixels = new byte[canvasSize.Width * canvasSize.Height],
        });
        return med;
    }

    /// <summary>
    /// An image as a one-paper canvas. Its colours are reduced to a generated palette (index 0
    /// stays transparent) and its pixels become indices into it. The whole image is also marked
    /// as a selection, so it can be pasted as a floating selection. GridSize is left empty: the
    /// canvas takes its default grid.
    /// </summary>
    public static IntermediateData Generate_FromImage(IGuiImage32 image) {
        var med = new IntermediateData();
        med.FormatType = IntermediateDataFormatType.Image;
        med.Size = image.Size;

        using var palette = GLPaint.GeneratePalette(image);
        byte[] pixels;
        using (var tx32 = new GLTexture32(image.Bitmap))
        using (var tx8 = GLPaint.GetTexture8From32(tx32, palette)) {
            pixels = tx8.ToByteArray(true);
        }
        var colors = palette.GetColors();
        for (int i = 0; i < med.Palette.Length; i++) {
            med.Palette[i] = i < colors.Length ? colors[i] : NztkColor.Transparent;
        }

        med.Layers.Add(new IntermediateDataLayer() { ID = 0, ParentID = -1, LayerType = LayerType.Root });
        med.Layers.Add(new IntermediateDataLayer() {
            ID = 1,
            ParentID = 0,
            LayerType = LayerType.Paper,
            PixelsSize = image.Size,
            Pixels = pixels,
        });
        med.Marquee = new IntermediateDataMarquee() {
            Location = Point.Empty,
            Size = image.Size,
            Mask = Enumerable.Repeat((byte)255, image.Width * image.Height).ToArray(),
        };
        return med;
    }

    /// <summary>
    /// Layers of the current root. With wholeLayers the current and checked layers are copied
    /// (a checked folder brings its content); without, the selection is cut out of the current
    /// paper, or of the papers the floating selection is attached to (the whole canvas when
    /// nothing is selected). The canvas gets a new copy stamp, kept in the data. Image holds a
    /// full-colour picture of what was copied.
    /// </summary>
    public static IntermediateData Generate_ForLayerCopy(ICanvas canvas, bool wholeLayers) {
        var med = generateBase(canvas, IntermediateDataFormatType.LayerCopy);
        canvas.SetTimeStamp();
        med.LayerCopyTimeStamp = canvas.LayerCopyTimeStamp;

        var current = canvas.LayerSelector.CurrentRoot;
        if (current == null) {
            return med;
        }
        int rootID = current.Hash;
        med.Layers.Add(createLayer(canvas, rootID, -1));

        if (wholeLayers) {
            var ids = current.GetCheckedLayerHashesExceptInsideCheckedFolders(true);
            // Copied in list order, whatever order they were checked in.
            foreach (int id in canvas.Layers.GetLayerHashes(rootID).Where(x => ids.Contains(x))) {
                addLayerTree(canvas, med, id, rootID);
            }
        } else {
            var rect = new Rectangle(Point.Empty, canvas.Size);
            byte[] mask;
            if (canvas.Marquee.Enabled && canvas.Marquee.Mask != null) {
                rect = new Rectangle(canvas.Marquee.Location, canvas.Marquee.Mask.Size);
                mask = canvas.Marquee.Mask.ToByteArray(true);
            } else {
                mask = Enumerable.Repeat((byte)255, rect.Width * rect.Height).ToArray();
            }
            med.Marquee = new IntermediateDataMarquee() { Location = rect.Location, Size = rect.Size, Mask = mask };

            int[] ids = current.HasMarqueeAttachedLayer() ?
                current.GetMarqueeAttachedLayers() :
                new int[] { current.CurrentLayer };
            foreach (int id in canvas.Layers.GetLayerHashes(rootID).Where(x => ids.Contains(x))) {
                if (canvas.Layers.GetLayerInfoLayerType(id) != LayerType.Paper) continue;
                var layer = createLayer(canvas, id, rootID);
                // Floating pixels have left the paper, so they are the ones selected.
                if (canvas.Layers.GetMarqueeTexture(id) is LayerBaseImageArgs floating) {
                    layer.Location = floating.Location;
                    layer.PixelsSize = floating.Texture.Size;
                    layer.Pixels = floating.Texture.ToByteArray(true);
                }
                cutOut(layer, rect, mask);
                med.Layers.Add(layer);
            }
        }

        med.Image = new IntermediateDataImage() { Image = RenderImage(med) };
        return med;
    }

    /// <summary>
    /// The current and checked frames in frame order, each with its whole layer tree (a tree
    /// shared by linked frames is copied once). Image holds the current frame as shown.
    /// </summary>
    public static IntermediateData Generate_ForFrameCopy(ICanvas canvas) {
        var med = generateBase(canvas, IntermediateDataFormatType.FrameCopy);
        var current = canvas.FrameSelector.CurrentFrame;
        var checkedFrames = canvas.FrameSelector.CheckedFrames;
        foreach (int frameHash in canvas.Frames.GetFrameHashes()) {
            if (frameHash != current && !checkedFrames.Contains(frameHash)) continue;
            int rootID = canvas.Frames.GetFrameInfoRootLayerID(frameHash);
            if (med.GetLayer(rootID) == null) {
                addLayerTree(canvas, med, rootID, -1);
            }
            med.Frames.Add(new IntermediateDataFrame() {
                Name = canvas.Frames.GetFrameInfoName(frameHash),
                RootLayerID = rootID,
            });
        }
        if (canvas.Frames.GetFrameHashes().Contains(current)) {
            var view = canvas.Layers.GetViewTexture(canvas.Frames.GetFrameInfoRootLayerID(current));
            med.Image = new IntermediateDataImage() { Image = new GuiImage32(view) };
        }
        return med;
    }

    /// <summary>
    /// The selected sprites and their shared size. The copy carries no layers, so the sprites are
    /// bound to no root (-1): pasted, they take the current root of the canvas they go into.
    /// </summary>
    public static IntermediateData Generate_ForSpriteCopy(ICanvas canvas) {
        var med = generateBase(canvas, IntermediateDataFormatType.SpriteCopy);
        med.Sprites = IntermediateDataSpriteContainerGenerator.GenerateSelectedOnly(canvas);
        foreach (var sprite in med.Sprites.Sprites) {
            sprite.RootLayerID = -1;
        }
        return med;
    }

    /// <summary>
    /// The selected palette entries: the selection mask, where it starts, and the palette.
    /// </summary>
    public static IntermediateData Generate_ForPaletteCopy(ICanvas canvas) {
        var med = generateBase(canvas, IntermediateDataFormatType.PaletteCopy);
        var marquee = canvas.Palette.Marquee;
        if (marquee.Enabled && marquee.Mask != null) {
            med.PaletteMask = marquee.Mask.ToArray();
            med.PaletteLocation = marquee.Location;
        }
        return med;
    }

    /// <summary>
    /// Draws the visible papers of the data bottom to top over a transparent background.
    /// </summary>
    public static GuiImage32 RenderImage(IntermediateData med) {
        var size = med.Marquee != null ? med.Marquee.Size : med.Size;
        var offset = med.Marquee != null ? med.Marquee.Location : Point.Empty;

        using var palette = new GLTexturePalette(med.Palette);
        GLPaint.SaveTarget("_intermediate");
        using var target = new GLTexture32(size);
        GLPaint.SetTarget32(target);
        // The list runs top to bottom within each parent, so it is drawn from its end.
        for (int i = med.Layers.Count - 1; i >= 0; i--) {
            var layer = med.Layers[i];
            if (layer.LayerType != LayerType.Paper || layer.Pixels == null || !isShown(med, layer)) continue;
            if (layer.PixelsSize.Width == 0 || layer.PixelsSize.Height == 0) continue;
            using var tx = CreateTexture(layer.PixelsSize, layer.Pixels);
            GLPaint.DrawTexture8To32(tx, layer.Location.X - offset.X, layer.Location.Y - offset.Y, palette, layer.Alpha);
        }
        GLPaint.RestoreTarget("_intermediate");
        return new GuiImage32(target);
    }

    /// <summary>
    /// An 8-bit texture from unpadded rows; GL reads rows padded to 4 bytes, so they are padded
    /// here first.
    /// </summary>
    public static GLTexture8 CreateTexture(Size size, byte[] pixels) {
        int padding = (4 - size.Width % 4) % 4;
        if (padding == 0) {
            return new GLTexture8(size, pixels);
        }
        int stride = size.Width + padding;
        var padded = new byte[stride * size.Height];
        for (int y = 0; y < size.Height; y++) {
            Array.Copy(pixels, y * size.Width, padded, y * stride, size.Width);
        }
        return new GLTexture8(size, padded);
    }

    private static bool isShown(IntermediateData med, IntermediateDataLayer layer) {
        for (var l = layer; l != null; l = med.GetLayer(l.ParentID)) {
            if (!l.Visible) return false;
        }
        return true;
    }

    /// <summary>
    /// The canvas-wide values every kind of data carries.
    /// </summary>
    private static IntermediateData generateBase(ICanvas canvas, IntermediateDataFormatType type) {
        var med = new IntermediateData();
        med.FormatType = type;
        med.FormatVersion = CanvasBinaryEncoder.GetFormatVersion(type) ?? Editor.CanvasFormatVersion;
        med.Size = canvas.Size;
        med.GridSize = canvas.GridSize;
        med.GridVisible = canvas.GridVisible;
        med.AnimationType = canvas.AnimationType;
        med.AnimationSpeed = canvas.AnimationSpeed;
        med.ExportImagePath = canvas.ExportImagePath?.FullPath;
        med.ExportScale = canvas.ExportScale;
        med.LayerCopyTimeStamp = canvas.LayerCopyTimeStamp;
        for (int i = 0; i < med.Palette.Length; i++) {
            med.Palette[i] = canvas.Palette.GetSurfaceColor(i);
        }
        return med;
    }

    /// <summary>
    /// Adds a layer and everything under it, parents first.
    /// </summary>
    private static void addLayerTree(ICanvas canvas, IntermediateData med, int id, int parentID) {
        med.Layers.Add(createLayer(canvas, id, parentID));
        foreach (int child in canvas.Layers.GetLayerChildrenHashes(id)) {
            addLayerTree(canvas, med, child, id);
        }
    }

    private static IntermediateDataLayer createLayer(ICanvas canvas, int id, int parentID) {
        var type = canvas.Layers.GetLayerInfoLayerType(id);
        var layer = new IntermediateDataLayer() {
            ID = id,
            ParentID = parentID,
            LayerType = type,
        };
        if (type == LayerType.Root) {
            return layer;
        }
        layer.Name = canvas.Layers.GetLayerInfoName(id);
        layer.Visible = canvas.Layers.GetLayerInfoVisible(id);
        layer.Alpha = canvas.Layers.GetLayerInfoAlpha(id);
        layer.BlendMode = canvas.Layers.GetLayerInfoBlendMode(id);
        layer.IsClipping = canvas.Layers.GetLayerInfoIsClipping(id);
        if (type == LayerType.Folder) {
            layer.FolderIsOpen = canvas.Layers.GetLayerInfoFolderIsOpen(id);
        } else if (type == LayerType.Paper) {
            layer.IsTransparentLocked = canvas.Layers.GetLayerInfoPaperIsTransparentLocked(id);
            var image = canvas.Layers.GetBaseTexture(id);
            layer.Location = image.Location;
            layer.PixelsSize = image.Texture.Size;
            layer.Pixels = image.Texture.ToByteArray(true);
        }
        return layer;
    }

    /// <summary>
    /// Keeps only the pixels of a paper that lie inside rect where the mask is set; the paper
    /// then covers exactly rect.
    /// </summary>
    private static void cutOut(IntermediateDataLayer layer, Rectangle rect, byte[] mask) {
        var result = new byte[rect.Width * rect.Height];
        var src = layer.Pixels ?? Array.Empty<byte>();
        for (int y = 0; y < rect.Height; y++) {
            int sy = rect.Y + y - layer.Location.Y;
            if (sy < 0 || sy >= layer.PixelsSize.Height) continue;
            for (int x = 0; x < rect.Width; x++) {
                int sx = rect.X + x - layer.Location.X;
                if (sx < 0 || sx >= layer.PixelsSize.Width) continue;
                int i = y * rect.Width + x;
                if (mask[i] != 0) {
                    result[i] = src[sy * layer.PixelsSize.Width + sx];
                }
            }
        }
        layer.Location = rect.Location;
        layer.PixelsSize = rect.Size;
        layer.Pixels = result;
    }

    /// <summary>
    /// Index 0 is transparent, 1 black, 2 white; the rest start black.
    /// </summary>
    private static NztkColor[] getDefaultPalette() {
        var colors = new NztkColor[IntermediateData.PALETTE_LENGTH];
        for (int i = 0; i < colors.Length; i++) {
            colors[i] = NztkColor.Black;
        }
        colors[0] = NztkColor.Transparent;
        colors[2] = NztkColor.White;
        return colors;
    }
}
