using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// A folder layer: its children are composed into its own picture, which is then blended into its
/// parent like a paper.
/// </summary>
internal class CanvasLayerFolder : ICanvasLayerFolder
{
    private Size size;

    public int ID { get; set; } = -1;
    public LayerType LayerType => LayerType.Folder;
    public ICanvasLayerRoot Root => CanvasLayerRoot.FindRoot(this)!;
    public LayerFacadeImageManager Images { get; }
    public LayerFacadeStateActual ActualState { get; }
    public LayerFacadeStateParent ParentState { get; }
    public LayerFacadeStateFolder FolderState { get; }
    public bool IsDrawable => false;
    public bool IsShown => ActualState.Visible && (ActualState.Parent?.IsShown ?? false);

    public CanvasLayerFolder(Size size)
    {
        this.size = size;
        Images = new LayerFacadeImageManager(size);
        ActualState = new LayerFacadeStateActual(this);
        ParentState = new LayerFacadeStateParent(this);
        FolderState = new LayerFacadeStateFolder(this);
    }

    public void Dispose()
    {
        Images.Dispose();
    }

    public void Refresh(CanvasLayerRefreshArgs args)
    {
        CanvasLayerRoot.ComposeChildren(this, Images.Texture, args);
    }

    public void ComposeTemporaryImage(CanvasLayerTemporaryImageArgs args, bool useTxB)
    {
    }

    public void Resize(int left, int top, int right, int bottom)
    {
        size = new Size(size.Width + left + right, size.Height + top + bottom);
        Images.Resize(size);
    }

    /// <summary>
    /// A detached copy of the folder and everything in it, with new IDs to be given on insertion.
    /// </summary>
    public CanvasLayerFolder Clone()
    {
        var f = new CanvasLayerFolder(size);
        f.ActualState.CopyFrom(ActualState);
        f.FolderState.IsOpen = FolderState.IsOpen;
        foreach (var child in ParentState.Children)
        {
            ICanvasLayerActual c = child is CanvasLayerPaper p ? p.Clone() : ((CanvasLayerFolder)child).Clone();
            f.ParentState.Children.Add(c);
        }
        return f;
    }
}
