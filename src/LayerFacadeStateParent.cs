using System.Collections.ObjectModel;

namespace SpriteEditor.LayerFacade;

/// <summary>
/// The children of a root or folder, topmost first. Putting a layer in the list makes this layer
/// its parent; taking it out clears the parent. Either way the root is asked for a rebuild.
/// </summary>
internal class LayerFacadeStateParent
{
    public LayerChildCollection Children { get; }

    public LayerFacadeStateParent(ICanvasLayerParent owner)
    {
        Children = new LayerChildCollection(owner);
    }
}

/// <summary>
/// Child list of a parent layer; keeps each child's Parent in step with the list.
/// </summary>
internal class LayerChildCollection : Collection<ICanvasLayerActual>
{
    private readonly ICanvasLayerParent owner;

    public LayerChildCollection(ICanvasLayerParent owner)
    {
        this.owner = owner;
    }

    protected override void InsertItem(int index, ICanvasLayerActual item)
    {
        base.InsertItem(index, item);
        item.ActualState.Parent = owner;
        CanvasLayerRoot.ReserveRefreshOf(owner);
    }

    protected override void RemoveItem(int index)
    {
        var item = this[index];
        base.RemoveItem(index);
        item.ActualState.Parent = null;
        CanvasLayerRoot.ReserveRefreshOf(owner);
    }

    protected override void SetItem(int index, ICanvasLayerActual item)
    {
        this[index].ActualState.Parent = null;
        base.SetItem(index, item);
        item.ActualState.Parent = owner;
        CanvasLayerRoot.ReserveRefreshOf(owner);
    }

    protected override void ClearItems()
    {
        foreach (var item in this)
            item.ActualState.Parent = null;
        base.ClearItems();
        CanvasLayerRoot.ReserveRefreshOf(owner);
    }

    public ICanvasLayerActual[] ToArray() => this.ToList().ToArray();
}
