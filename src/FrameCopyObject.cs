using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor;

/// <summary>
/// Copied frames ready to paste: each frame with its own layer tree. Frames that were linked
/// (one root) stay linked to one new root.
/// </summary>
internal class FrameCopyObject {
    private readonly IntermediateData med;

    public FrameCopyObject(IntermediateData med) {
        // Copied, since the caller may dispose the data before pasting.
        this.med = new IntermediateData() {
            FormatType = med.FormatType,
            Size = med.Size,
            Palette = med.Palette.ToArray(),
            Layers = med.Layers.ToList(),
            Frames = med.Frames.ToList(),
        };
    }

    /// <summary>
    /// Number of frames the copy holds.
    /// </summary>
    public int Count => med.Frames.Count;

    /// <summary>
    /// New frames for the canvas, in copy order, each with a new root holding its layers. The
    /// roots are not yet in the canvas.
    /// </summary>
    public CanvasFrame[] CreateFrames(ICanvas canvas) {
        var roots = new Dictionary<int, CanvasLayerRoot>();
        var frames = new List<CanvasFrame>();
        foreach (var frame in med.Frames) {
            if (!roots.TryGetValue(frame.RootLayerID, out var root)) {
                root = new CanvasLayerRoot(canvas.Size);
                foreach (var child in med.GetChildren(frame.RootLayerID)) {
                    root.ParentState.Children.Add(LayerCopyObject.CreateLayer(med, child, canvas.Size, null));
                }
                roots.Add(frame.RootLayerID, root);
            }
            frames.Add(new CanvasFrame(root, frame.Name));
        }
        return frames.ToArray();
    }
}
