using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// Top of a layer tree. Builds the canvas picture from its children into Images.ViewTexture; any
/// change below it marks it updated so the next refresh rebuilds it.
/// </summary>
internal class CanvasLayerRoot : ICanvasLayerRoot
{
    private Size size;
    private Rectangle updatedRect;

    public int ID { get; set; } = -1;
    public LayerType LayerType => LayerType.Root;
    public ICanvasLayerRoot Root => this;
    public LayerFacadeImageManager Images { get; }
    public LayerFacadeStateParent ParentState { get; }
    public bool IsDrawable => false;
    public bool IsShown => true;
    public bool IsUpdated { get; private set; } = true;
    public Rectangle UpdatedRect => updatedRect;

    public CanvasLayerRoot(Size size)
    {
        this.size = size;
        Images = new LayerFacadeImageManager(size);
        ParentState = new LayerFacadeStateParent(this);
        updatedRect = new Rectangle(Point.Empty, size);
    }

    public void Dispose()
    {
        Images.Dispose();
    }

    /// <summary>
    /// Marks the whole canvas for rebuilding.
    /// </summary>
    public void ReserveRefresh()
    {
        ReserveRefresh(new Rectangle(Point.Empty, size));
    }

    public void ReserveRefresh(Rectangle rect)
    {
        updatedRect = IsUpdated ? Rectangle.Union(updatedRect, rect) : rect;
        IsUpdated = true;
    }

    /// <summary>
    /// Marks the root above layer for rebuilding; a layer outside any tree has none.
    /// </summary>
    public static void ReserveRefreshOf(ICanvasLayer layer)
    {
        if (layer.Root is CanvasLayerRoot root)
            root.ReserveRefresh();
    }

    /// <summary>
    /// The root of a layer: the parent chain is walked up to the first root.
    /// </summary>
    public static ICanvasLayerRoot? FindRoot(ICanvasLayerActual layer)
    {
        ICanvasLayerParent? p = layer.ActualState.Parent;
        while (p != null)
        {
            if (p is ICanvasLayerRoot root) return root;
            p = (p as ICanvasLayerActual)?.ActualState.Parent;
        }
        return null;
    }

    public void Refresh(CanvasLayerRefreshArgs args)
    {
        ComposeChildren(this, Images.Texture, args);
        IsUpdated = false;
        updatedRect = Rectangle.Empty;
    }

    public void ComposeTemporaryImage(CanvasLayerTemporaryImageArgs args, bool useTxB)
    {
    }

    public void Resize(int left, int top, int right, int bottom)
    {
        size = new Size(size.Width + left + right, size.Height + top + bottom);
        Images.Resize(size);
        ReserveRefresh();
    }

    /// <summary>
    /// Draws the visible children of parent into target, bottom (last) child first. A clipping
    /// layer is drawn onto the first non-clipping layer below it, which is then blended with its
    /// own alpha and blend mode; a clipping layer with nothing below is drawn as a normal one.
    /// </summary>
    internal static void ComposeChildren(ICanvasLayerParent parent, GLTexture32 target, CanvasLayerRefreshArgs args)
    {
        var children = parent.ParentState.Children.ToArray();
        var full = new Rectangle(Point.Empty, target.Size);

        GLPaint.SaveTarget("_canvas_layer_compose" + parent.ID);
        GLPaint.SetTarget32(target);
        GLPaint.Clear32();

        int i = children.Length - 1;
        while (i >= 0)
        {
            var b = children[i];
            int j = i - 1;
            if (b.ActualState.Visible)
            {
                var bTex = renderLayer(b, args);
                while (j >= 0 && children[j].ActualState.IsClipping)
                {
                    var c = children[j];
                    if (c.ActualState.Visible)
                    {
                        var cTex = renderLayer(c, args);
                        GLPaint.SetTarget32(bTex);
                        GLPaint.ClippingBlendTexture32To32(cTex, full, full, c.ActualState.BlendMode, new GLDrawTextureOption(c.ActualState.Alpha));
                    }
                    j--;
                }
                GLPaint.SetTarget32(target);
                GLPaint.BlendTexture32To32(bTex, 0, 0, b.ActualState.BlendMode, new GLDrawTextureOption(b.ActualState.Alpha));
            }
            else
            {
                // The layers clipped to a hidden layer are hidden with it.
                while (j >= 0 && children[j].ActualState.IsClipping)
                    j--;
            }
            i = j;
        }

        GLPaint.RestoreTarget("_canvas_layer_compose" + parent.ID);
    }

    private static GLTexture32 renderLayer(ICanvasLayerActual layer, CanvasLayerRefreshArgs args)
    {
        layer.Refresh(args);
        return layer.Images.Texture;
    }
}
