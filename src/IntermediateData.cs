using System.Collections.Generic;
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// What a canvas holds, free of GL objects and undo history: the form a .spcv file, a clipboard
/// copy or an opened image takes between the canvas and its bytes. A canvas, a layer copy, a
/// frame copy and an image all use the same members, so CanvasGenerator can build a canvas from
/// any of them; a copy fills only what it carries.
/// </summary>
internal class IntermediateData : IDisposable {
    /// <summary>
    /// What kind of data this is; it picks the signature the encoder writes.
    /// </summary>
    public IntermediateDataFormatType FormatType = IntermediateDataFormatType.None;
    /// <summary>
    /// Version of the format the data was read from, or will be written in.
    /// </summary>
    public Version FormatVersion = Editor.CanvasFormatVersion;
    /// <summary>
    /// Version of the editor that wrote the data.
    /// </summary>
    public Version EditorVersion = Editor.EditorVersion;

    /// <summary>
    /// キャンバスのサイズ
    /// </summary>
    public Size Size;
    /// <summary>
    /// The 256 palette colours; index 0 is the transparent colour.
    /// </summary>
    public NztkColor[] Palette = new NztkColor[PALETTE_LENGTH];
    /// <summary>
    /// Every layer, roots included. Parents come before their children and children keep their
    /// order (index 0 first), so adding them in list order rebuilds the tree.
    /// </summary>
    public List<IntermediateDataLayer> Layers = new List<IntermediateDataLayer>();
    /// <summary>
    /// Animation frames in order; each names the root layer it shows.
    /// </summary>
    public List<IntermediateDataFrame> Frames = new List<IntermediateDataFrame>();
    /// <summary>
    /// Sprite rectangles of a sprite sheet, all of one size.
    /// </summary>
    public IntermediateDataSpriteContainer Sprites = new IntermediateDataSpriteContainer();

    /// <summary>
    /// グリッドのサイズ
    /// </summary>
    public Size GridSize;
    /// <summary>
    /// グリッドの可視化を有効にするか
    /// </summary>
    public bool GridVisible;
    /// <summary>
    /// アニメーションの種類
    /// </summary>
    public CanvasAnimationType AnimationType = CanvasAnimationType.None;
    /// <summary>
    /// フレームアニメーションの再生速度 (frames per second)
    /// </summary>
    public float AnimationSpeed = DEFAULT_ANIMATION_SPEED;
    /// <summary>
    /// Path of the image last exported from the canvas, or null when none was.
    /// </summary>
    public string? ExportImagePath;
    /// <summary>
    /// Scale of the image last exported from the canvas.
    /// </summary>
    public float ExportScale = 1f;

    /// <summary>
    /// Layer copies of a selection: the selection's mask and place. Null when whole layers were
    /// copied.
    /// </summary>
    public IntermediateDataMarquee? Marquee;
    /// <summary>
    /// The stamp the source canvas got when the layers were copied (ICanvas.LayerCopyTimeStamp),
    /// so a paste can tell it goes back into the same canvas.
    /// </summary>
    public long LayerCopyTimeStamp;
    /// <summary>
    /// Palette copies: which entries from PaletteLocation on were selected. Null otherwise.
    /// </summary>
    public bool[]? PaletteMask;
    /// <summary>
    /// Palette copies: index of the first entry the mask covers.
    /// </summary>
    public int PaletteLocation;

    /// <summary>
    /// A plain picture of the copied content, put on the clipboard beside the data so other
    /// programs can paste it. It is not part of the encoded bytes.
    /// </summary>
    public IntermediateDataImage? Image;

    public const int PALETTE_LENGTH = 256;
    public const float DEFAULT_ANIMATION_SPEED = 10f;

    /// <summary>
    /// ID 番号でレイヤーを探す; null when no layer has it.
    /// </summary>
    public IntermediateDataLayer? GetLayer(int id) {
        foreach (var layer in Layers) {
            if (layer.ID == id) return layer;
        }
        return null;
    }

    /// <summary>
    /// Direct children of a layer, in their order.
    /// </summary>
    public IntermediateDataLayer[] GetChildren(int parentID) {
        var list = new List<IntermediateDataLayer>();
        foreach (var layer in Layers) {
            if (layer.ParentID == parentID && layer.LayerType != LayerType.Root) list.Add(layer);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Root layers in their order.
    /// </summary>
    public IntermediateDataLayer[] GetRoots() {
        var list = new List<IntermediateDataLayer>();
        foreach (var layer in Layers) {
            if (layer.LayerType == LayerType.Root) list.Add(layer);
        }
        return list.ToArray();
    }

    public void Dispose() {
        Image?.Dispose();
        Image = null;
    }
}
