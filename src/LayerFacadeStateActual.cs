namespace SpriteEditor.LayerFacade;

/// <summary>
/// State shared by paper and folder layers: place in the tree, name, visibility and how the layer
/// is blended. Each change raises its event with the layer and asks the root for a rebuild.
/// </summary>
internal class LayerFacadeStateActual
{
    public event Action<ICanvasLayer, string> EvNameChanged = (a, b) => { };
    public event Action<ICanvasLayer, bool> EvVisibleChanged = (a, b) => { };
    public event Action<ICanvasLayer, float> EvAlphaChanged = (a, b) => { };
    public event Action<ICanvasLayer, BlendMode> EvBlendModeChanged = (a, b) => { };
    public event Action<ICanvasLayer, bool> EvIsClippingChanged = (a, b) => { };

    private readonly ICanvasLayer owner;
    private string name = "";
    private bool visible = true;
    private float alpha = 1f;
    private BlendMode blendMode = BlendMode.Normal;
    private bool isClipping;

    public LayerFacadeStateActual(ICanvasLayer owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// The parent holding the layer; null while the layer is not in a tree. Set by the parent's
    /// child list.
    /// </summary>
    public ICanvasLayerParent? Parent { get; internal set; }

    public string Name
    {
        get => name;
        set
        {
            if (name == value) return;
            name = value;
            EvNameChanged(owner, value);
        }
    }

    public bool Visible
    {
        get => visible;
        set
        {
            if (visible == value) return;
            visible = value;
            CanvasLayerRoot.ReserveRefreshOf(owner);
            EvVisibleChanged(owner, value);
        }
    }

    /// <summary>
    /// Opacity from 0 to 1.
    /// </summary>
    public float Alpha
    {
        get => alpha;
        set
        {
            if (alpha == value) return;
            alpha = value;
            CanvasLayerRoot.ReserveRefreshOf(owner);
            EvAlphaChanged(owner, value);
        }
    }

    public BlendMode BlendMode
    {
        get => blendMode;
        set
        {
            if (blendMode == value) return;
            blendMode = value;
            CanvasLayerRoot.ReserveRefreshOf(owner);
            EvBlendModeChanged(owner, value);
        }
    }

    /// <summary>
    /// A clipping layer is drawn only where the layer below it has pixels.
    /// </summary>
    public bool IsClipping
    {
        get => isClipping;
        set
        {
            if (isClipping == value) return;
            isClipping = value;
            CanvasLayerRoot.ReserveRefreshOf(owner);
            EvIsClippingChanged(owner, value);
        }
    }

    public void CopyFrom(LayerFacadeStateActual other)
    {
        Name = other.Name;
        Visible = other.Visible;
        Alpha = other.Alpha;
        BlendMode = other.BlendMode;
        IsClipping = other.IsClipping;
    }
}
