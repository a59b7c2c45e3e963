using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SpriteEditor;

/// <summary>
/// Copied layers (or an image) ready to paste, either as new layers or as a floating selection.
/// Pixels keep their palette indices, except for an image, whose colours are matched to the
/// nearest colours of the canvas palette.
/// </summary>
internal class LayerCopyObject {
    private readonly IntermediateData med;
    private readonly int rootID;

    public LayerCopyObject(IntermediateData med) {
        // The data is read again on each paste, so it is copied rather than kept: the caller may
        // dispose it.
        this.med = new IntermediateData() {
            FormatType = med.FormatType,
            Size = med.Size,
            Palette = med.Palette.ToArray(),
            Layers = med.Layers.ToList(),
            Marquee = med.Marquee,
            LayerCopyTimeStamp = med.LayerCopyTimeStamp,
        };
        var roots = this.med.GetRoots();
        this.rootID = roots.Length > 0 ? roots[0].ID : -1;
    }

    /// <summary>
    /// A copy taken from a selection (or an image) can go in as a floating selection, provided it
    /// holds at least one paper.
    /// </summary>
    public bool CanPasteAsMarquee(ICanvas canvas) {
        return med.Marquee != null && getPapers().Length > 0;
    }

    /// <summary>
    /// New layers for the canvas, one per copied top-level layer; folders hold their copied
    /// content. The layers are not yet in the canvas.
    /// </summary>
    public ICanvasLayerActual[] CreateLayers(ICanvas canvas) {
        var map = getColorMap(canvas);
        return med.GetChildren(rootID).Select(x => CreateLayer(med, x, canvas.Size, map)).ToArray();
    }

    /// <summary>
    /// The selection to float, or null when the copy holds no selection or no paper.
    /// </summary>
    public LayerCopyObjectMarqueeInformation? CreateMarqueeInformation(ICanvas canvas) {
        if (!CanPasteAsMarquee(canvas)) {
            return null;
        }
        var marquee = med.Marquee!;
        var map = getColorMap(canvas);
        var papers = getPapers();
        var mask = IntermediateDataGenerator.CreateTexture(marquee.Size, marquee.Mask);

        // Back into the canvas it was copied from, with every copied paper still there: each
        // paper gets its own pixels again.
        if (med.LayerCopyTimeStamp != 0 && med.LayerCopyTimeStamp == canvas.LayerCopyTimeStamp) {
            var ids = canvas.Layers.GetAllLayerHashes();
            if (papers.All(x => ids.Contains(x.ID) && canvas.Layers.GetLayerInfoLayerType(x.ID) == LayerType.Paper)) {
                var textures = new Dictionary<int, IReadOnlyGLTexture8>();
                foreach (var paper in papers) {
                    textures.Add(paper.ID, createMarqueeTexture(paper, map));
                }
                return new LayerCopyObjectMarqueeInformation(mask, marquee.Location, textures, null);
            }
        }

        // Anywhere else the topmost copied paper goes onto the current layer.
        return new LayerCopyObjectMarqueeInformation(mask, marquee.Location, null, createMarqueeTexture(papers[0], map));
    }

    private IntermediateDataLayer[] getPapers() {
        return med.Layers.Where(x => x.LayerType == LayerType.Paper && x.Pixels != null).ToArray();
    }

    /// <summary>
    /// The paper's pixels over the selection's rectangle.
    /// </summary>
    private GLTexture8 createMarqueeTexture(IntermediateDataLayer paper, byte[]? map) {
        var marquee = med.Marquee!;
        var pixels = new byte[marquee.Size.Width * marquee.Size.Height];
        for (int y = 0; y < marquee.Size.Height; y++) {
            int sy = marquee.Location.Y + y - paper.Location.Y;
            if (sy < 0 || sy >= paper.PixelsSize.Height) continue;
            for (int x = 0; x < marquee.Size.Width; x++) {
                int sx = marquee.Location.X + x - paper.Location.X;
                if (sx < 0 || sx >= paper.PixelsSize.Width) continue;
                pixels[y * marquee.Size.Width + x] = paper.Pixels![sy * paper.PixelsSize.Width + sx];
            }
        }
        return IntermediateDataGenerator.CreateTexture(marquee.Size, remap(pixels, map));
    }

    /// <summary>
    /// A new paper or folder (with its content) from one layer of the data, for a canvas of
    /// canvasSize. map, when set, replaces each pixel's palette index.
    /// </summary>
    internal static ICanvasLayerActual CreateLayer(IntermediateData med, IntermediateDataLayer source, Size canvasSize, byte[]? map) {
        if (source.LayerType == LayerType.Folder) {
            var folder = new CanvasLayerFolder(canvasSize);
            setActualState(folder, source);
            folder.FolderState.IsOpen = source.FolderIsOpen;
            foreach (var child in med.GetChildren(source.ID)) {
                folder.ParentState.Children.Add(CreateLayer(med, child, canvasSize, map));
            }
            return folder;
        }

        // The pixels go onto a canvas-sized texture at the origin, as the commands that write to a
        // base expect; what lies beyond the canvas is cut off.
        var texture = new GLTexture8(canvasSize);
        if (source.Pixels != null && source.PixelsSize.Width > 0 && source.PixelsSize.Height > 0) {
            using var pixels = IntermediateDataGenerator.CreateTexture(source.PixelsSize, remap(source.Pixels, map));
            GLPaint.SaveTarget("_layer_copy");
            GLPaint.SetTarget8(texture);
            GLPaint.CopyTexture8To8(pixels, source.Location.X, source.Location.Y);
            GLPaint.RestoreTarget("_layer_copy");
        }
        var paper = new CanvasLayerPaper(canvasSize, texture, Point.Empty);
        setActualState(paper, source);
        paper.PaperState.IsTransparentLocked = source.IsTransparentLocked;
        return paper;
    }

    private static void setActualState(ICanvasLayerActual layer, IntermediateDataLayer source) {
        layer.ActualState.Name = source.Name;
        layer.ActualState.Visible = source.Visible;
        layer.ActualState.Alpha = source.Alpha;
        layer.ActualState.BlendMode = source.BlendMode;
        layer.ActualState.IsClipping = source.IsClipping;
    }

    /// <summary>
    /// For an image, each of its palette entries mapped to the nearest colour of the canvas
    /// palette (transparent to 0); null when indices are kept as they are.
    /// </summary>
    private byte[]? getColorMap(ICanvas canvas) {
        if (med.FormatType != IntermediateDataFormatType.Image) {
            return null;
        }
        var target = new NztkColor[IntermediateData.PALETTE_LENGTH];
        for (int i = 0; i < target.Length; i++) {
            target[i] = canvas.Palette.GetSurfaceColor(i);
        }
        var map = new byte[IntermediateData.PALETTE_LENGTH];
        for (int i = 1; i < map.Length; i++) {
            map[i] = (byte)findNearest(target, med.Palette[i]);
        }
        return map;
    }

    /// <summary>
    /// The index of the closest colour by squared ARGB distance; a transparent colour goes to 0,
    /// and index 0 is used for nothing else.
    /// </summary>
    private static int findNearest(NztkColor[] palette, NztkColor color) {
        if (color.A == 0) {
            return 0;
        }
        int best = 1;
        long bestDistance = long.MaxValue;
        for (int i = 1; i < palette.Length; i++) {
            var c = palette[i];
            long da = c.A - color.A, dr = c.R - color.R, dg = c.G - color.G, db = c.B - color.B;
            long d = da * da + dr * dr + dg * dg + db * db;
            if (d < bestDistance) {
                bestDistance = d;
                best = i;
            }
        }
        return best;
    }

    private static byte[] remap(byte[] pixels, byte[]? map) {
        if (map == null) {
            return pixels;
        }
        var result = new byte[pixels.Length];
        for (int i = 0; i < pixels.Length; i++) {
            result[i] = map[pixels[i]];
        }
        return result;
    }
}
