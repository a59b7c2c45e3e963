/*
 * Exposes the layer selector's current root and layer and relays its events. Changes to the
 * current layer or to the checked layers are passed on only when they concern the root that is
 * shown now.
 */
namespace SpriteEditor;

/// <summary>
/// Which root is shown and which of its layers are current and checked.
/// </summary>
internal class CanvasFacadeLayerSelector
{
    public event EventCanvas<int> EvCurrentRootChanged = (a, b) => { };
    public event EventCanvas<int> EvCurrentLayerInCurrentRootChanged = (a, b) => { };
    public event EventCanvas<IReadOnlySet<int>> EvCheckedLayersInCurrentRootChanged = (a, b) => { };

    private readonly LayerSelector ls;
    private readonly LayerCollection lc;

    public CanvasFacadeLayerSelector(ICanvas canvas, CanvasModels models)
    {
        ls = models.LayerSelector;
        lc = models.LayerCollection;
        ls.EvCurrentRootChanged += root => EvCurrentRootChanged(canvas, root);
        // Changes made in roots other than the current one are dropped here, so the views hear
        // only about the root they show.
        ls.EvCurrentLayerChanged += (root, layer) => { if (ls.CurrentRoot?.Hash == root) EvCurrentLayerInCurrentRootChanged(canvas, layer); };
        ls.EvCheckedLayersChanged += (root, set) => { if (ls.CurrentRoot?.Hash == root) EvCheckedLayersInCurrentRootChanged(canvas, set); };
    }

    public LayerSelectorActual? CurrentRoot => ls.CurrentRoot;

    /// <summary>
    /// The current layer of the current root, or -1.
    /// </summary>
    public int GetCurrentLayer() => ls.CurrentRoot?.CurrentLayer ?? -1;

    /// <summary>
    /// True only when the current layer is a paper; with no current root, GetCurrentLayer gives -1.
    /// </summary>
    public bool IsCurrentPaper() => lc.ContainsPaperLayer(GetCurrentLayer());

    public bool HasSelectedPaperLayer()
    {
        // The checked layers include those inside checked folders. The argument true is the same
        // one the translate command passes, so both agree on which papers count as selected.
        return ls.CurrentRoot != null && ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true).Any(lc.ContainsPaperLayer);
    }
}
