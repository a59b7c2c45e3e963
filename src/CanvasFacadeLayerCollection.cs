/*
 * Gives views read access to a canvas's layers by hash, and relays the layer collection's change
 * events with the canvas attached. Name, visibility, alpha, blend mode and clipping come from the
 * actual layer's state, folder openness from the folder layer, and pixels from a paper's base or
 * marquee image. Visibility and folder openness are the only values set here. GetBaseTextureClone
 * draws through GLPaint into a new texture, saving the current target first and restoring it
 * afterwards.
 */
namespace SpriteEditor;

/// <summary>
/// The layers of a canvas as the views see them, by hash; undoable changes go through Cmd.Layers.
/// </summary>
internal class CanvasFacadeLayerCollection
{
    /// <summary>
    /// Empty default handlers let these events be raised when nothing has subscribed.
    /// </summary>
    public event Action<ICanvas, int, LayerAddress> EvInserted = (a, b, c) => { };
    public event Action<ICanvas, int, LayerAddress> EvRemoved = (a, b, c) => { };
    public event Action<ICanvas, int, LayerAddress> EvMoved = (a, b, c) => { };
    public event Action<ICanvas, int, string> EvLayerNameChanged = (a, b, c) => { };
    public event Action<ICanvas, int, bool> EvLayerVisibleChanged = (a, b, c) => { };
    public event Action<ICanvas, int, float> EvLayerAlphaChanged = (a, b, c) => { };
    public event Action<ICanvas, int, BlendMode> EvLayerBlendModeChanged = (a, b, c) => { };
    public event Action<ICanvas, int, bool> EvLayerIsClippingChanged = (a, b, c) => { };
    public event Action<ICanvas, int, bool> EvFolderIsOpenChanged = (a, b, c) => { };
    public event Action<ICanvas, int, bool> EvPaperIsTransparentLockedChanged = (a, b, c) => { };

    private readonly LayerCollection lc;
    /// <summary>
    /// Used only to get a layer's depth.
    /// </summary>
    private readonly CanvasGeneralMethodProvider methods;

    public CanvasFacadeLayerCollection(ICanvas canvas, CanvasModels models, CanvasServices services)
    {
        lc = models.LayerCollection;
        methods = services.MethodProvider;
        lc.EvLayerInserted += (id, a) => EvInserted(canvas, id, a);
        lc.EvLayerRemoved += (id, a) => EvRemoved(canvas, id, a);
        lc.EvLayerMoved += (id, a) => EvMoved(canvas, id, a);
        lc.EvLayerNameChanged += (id, v) => EvLayerNameChanged(canvas, id, v);
        lc.EvLayerVisibleChanged += (id, v) => EvLayerVisibleChanged(canvas, id, v);
        lc.EvLayerAlphaChanged += (id, v) => EvLayerAlphaChanged(canvas, id, v);
        lc.EvLayerBlendModeChanged += (id, v) => EvLayerBlendModeChanged(canvas, id, v);
        lc.EvLayerIsClippingChanged += (id, v) => EvLayerIsClippingChanged(canvas, id, v);
        lc.EvFolderIsOpenChanged += (id, v) => EvFolderIsOpenChanged(canvas, id, v);
        lc.EvPaperIsTransparentLockedChanged += (id, v) => EvPaperIsTransparentLockedChanged(canvas, id, v);
    }

    public IReadOnlyGLTexture32 GetViewTexture(int rootHash) => lc.GetViewTexture(rootHash);

    public int[] GetAllLayerHashes() => lc.GetAllLayerIDs();
    public int[] GetLayerHashes(int rootHash) => lc.GetLayerIDs(rootHash);
    public int[] GetLayerHashesShownOnList(int rootHash) => lc.GetLayerIDsShownOnList(rootHash);
    public int[] GetLayerChildrenHashes(int parentHash) => lc.GetLayerChildrenIDs(parentHash);
    public int[] GetLayerInfoForebearHashes(int layerHash) => lc.GetLayerInfoForebearIDs(layerHash);
    public bool ContainsLayer(int layerHash) => lc.ContainsLayer(layerHash);
    public bool ContainsRootLayer(int rootHash) => lc.ContainsRootLayer(rootHash);
    public bool IsFolder(int layerHash) => lc.GetLayer(layerHash).LayerType == LayerType.Folder;

    public LayerType GetLayerInfoLayerType(int layerHash) => lc.GetLayer(layerHash).LayerType;
    public LayerAddress GetLayerInfoAddress(int layerHash) => lc.GetLayerInfoAddress(layerHash);
    public int GetLayerInfoDepth(int layerHash) => methods.GetLayerInfoDepth(layerHash);
    public bool GetLayerInfoDrawable(int layerHash) => lc.GetLayer(layerHash).IsDrawable;
    public bool GetLayerInfoShown(int layerHash) => lc.GetLayer(layerHash).IsShown;
    public string GetLayerInfoName(int layerHash) => lc.GetActualLayer(layerHash).ActualState.Name;
    public bool GetLayerInfoVisible(int layerHash) => lc.GetActualLayer(layerHash).ActualState.Visible;
    public float GetLayerInfoAlpha(int layerHash) => lc.GetActualLayer(layerHash).ActualState.Alpha;
    public BlendMode GetLayerInfoBlendMode(int layerHash) => lc.GetActualLayer(layerHash).ActualState.BlendMode;
    public bool GetLayerInfoIsClipping(int layerHash) => lc.GetActualLayer(layerHash).ActualState.IsClipping;
    /// <summary>
    /// Only a folder hash is valid here, while the transparent-lock getter below tests the layer
    /// type first.
    /// </summary>
    public bool GetLayerInfoFolderIsOpen(int layerHash) => lc.GetFolderLayer(layerHash).FolderState.IsOpen;
    /// <summary>
    /// The ContainsPaperLayer test makes any hash that is not a paper, such as a folder or -1, give
    /// false instead of reaching GetPaperLayer.
    /// </summary>
    public bool GetLayerInfoPaperIsTransparentLocked(int layerHash) => lc.ContainsPaperLayer(layerHash) && lc.GetPaperLayer(layerHash).PaperState.IsTransparentLocked;

    /// <summary>
    /// Visibility and folder opening are view state: they change at once, without an undo step.
    /// </summary>
    public void SetLayerInfoVisible(int layerHash, bool visible) => lc.GetActualLayer(layerHash).ActualState.Visible = visible;
    public void SetLayerInfoFolderIsOpen(int layerHash, bool isOpen) => lc.GetFolderLayer(layerHash).FolderState.IsOpen = isOpen;

    /// <summary>
    /// Unlike GetBaseTextureClone, no new texture is made here; the caller gets whatever
    /// GetOriginalTexture returns.
    /// </summary>
    public LayerBaseImageArgs GetBaseTexture(int layerHash) => lc.GetPaperLayer(layerHash).BaseImage.GetOriginalTexture();

    /// <summary>
    /// The pixels a marquee has lifted off the paper and holds floating; null when none float.
    /// </summary>
    public LayerBaseImageArgs? GetMarqueeTexture(int layerHash)
    {
        // The marquee image of a paper holds floating pixels only when its Texture is set.
        var marquee = lc.GetPaperLayer(layerHash).MarqueeImage;
        // The marquee's texture and location are wrapped as they are, not copied.
        return marquee.Texture != null ? new LayerBaseImageArgs(marquee.Texture, marquee.Location) : null;
    }

    /// <summary>
    /// A canvas-sized copy of the paper's pixels, placed as they are shown.
    /// </summary>
    public GLTexture8 GetBaseTextureClone(int layerHash)
    {
        var baseImage = lc.GetPaperLayer(layerHash).BaseImage;
        var root = lc.GetRootLayer(lc.GetLayerInfoRootID(layerHash));
        // Sized like the view texture of the paper's root, not like the base texture, so the base
        // can sit at its own location inside the result.
        var result = new GLTexture8(root.Images.ViewTexture.Size);
        // The current target is saved under a name and restored after the copy, so a caller in the
        // middle of drawing keeps its own target.
        GLPaint.SaveTarget("_canvas_facade_layers");
        GLPaint.SetTarget8(result);
        // Copying at the base location puts the pixels where the canvas shows them. For example, a
        // 4×4 base at (2,3) fills columns 2–5 and rows 3–6 of the result.
        GLPaint.CopyTexture8To8(baseImage.Texture, baseImage.Location.X, baseImage.Location.Y);
        GLPaint.RestoreTarget("_canvas_facade_layers");
        return result;
    }

    /// <summary>
    /// The colour index of the paper at the canvas point pt; 0 outside its pixels.
    /// </summary>
    public byte GetPixelByBaseImage(int layerHash, Point pt)
    {
        var baseImage = lc.GetPaperLayer(layerHash).BaseImage;
        // Converts the canvas point into base-texture coordinates. For example, pt (5,7) with the
        // base at (2,3) reads texel (3,4).
        var p = new Point(pt.X - baseImage.Location.X, pt.Y - baseImage.Location.Y);
        // A point left of, above, or past the edge of the base texture reads as index 0, so the
        // texture is never read outside its size.
        if (p.X < 0 || p.Y < 0 || p.X >= baseImage.Texture.Width || p.Y >= baseImage.Texture.Height) return 0;
        return baseImage.Texture.GetPixel(p);
    }
}
