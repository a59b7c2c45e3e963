/*
 * Shows a strip of canvas tabs for one edit group and keeps it in step with a view model. The
 * constructor builds an item collection, a cursor panel and a layout object that receives both. It
 * subscribes to the view model's add, remove and update events, then creates one item per tab
 * returned by vm.GetTabInfo(). Each change updates the child controls and the collection together,
 * then reruns the layout unless an animation is running. Left clicks and close buttons go back to
 * the view model as select and close requests, and a right click opens a context menu.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor;

internal class CanvasEditGroupTabList : AdvancedPanel, IDefocusablePanel
{
    public CanvasEditGroupTabListItemCollection Collection
    {
        get
        {
            return collection;
        }
    }

    public DefocusAgent DefocusAgent { get; } = new(false);

    private CanvasEditGroupTabListViewModel vm;
    private CanvasEditGroupTabListItemCollection collection;
    private CanvasEditGroupTabListLayout layout;
    private AdvancedPanel cursor;



    public CanvasEditGroupTabList(CanvasEditGroupTabListViewModel vm)
    {
        this.vm = vm;
        DoubleBuffered = true;

        // The collection must exist before the layout, whose constructor takes it, and its item
        // events are wired once here, not per item.
        collection = new();
        collection.EvItemMouseDown += onCollectionItemMouseDown;
        collection.EvItemMouseDownRight += onCollectionItemMouseDownRight;
        collection.EvItemCloseButtonClicked += onCollectionItemCloseButtonClicked;

        cursor = new();

        // Built after the collection and cursor because its constructor needs both.
        layout = new(vm.Id, collection, cursor);

        Controls.Add(cursor);
        Controls.Add(DefocusAgent);

        // The colors are set on the collection, which copies them onto every current item and onto
        // each item added later through Add or Insert.
        vm.Bind.Theme.CanvasEdit(this, style =>
        {
            BackColor = style.Components.Window.Back.ToColor();
            collection.BaseColor = BackColor;
            collection.Style = style.CanvasTab;
            collection.ToolTipStyle = style.Components.ToolTip;
            cursor.BackColor = style.Cursor.ToColor();
        });
        // Loops over an array copy of the items, not the live list.
        vm.Enabled.Bind(this, (enabled) =>
        {
            foreach (CanvasEditGroupTabListItem item in collection.ToArray())
            {
                item.Enabled = enabled;
            }
        });
        vm.EvCanvasAdded += onVmItemAdded;
        vm.EvCanvasRemoved += onVmItemRemoved;
        vm.EvCanvasInfoUpdated += onVmItemUpdated;


        init();
        // Setting Height after init raises OnSizeChanged, so the layout runs again with the final
        // height.
        Height = DpiRound(24.0F);
    }

    private void init()
    {
        foreach (CanvasTabInfo info in vm.GetTabInfo())
        {
            CanvasEditGroupTabListItem item = new(info);
            Controls.Add(item);
            collection.Add(item);
        }
        setLayout();
    }

    private void setLayout()
    {
        // While an animation runs, the change is skipped; it is applied on the next size change or
        // tab change.
        if (!layout.IsAnimating)
        {
            layout.Layout(Size, DpiScale);
        }
    }

    /// <summary>
    /// Unsubscribing stops view model callbacks from reaching this control after it is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        vm.Bind.Release(this);
        vm.Enabled.Unbind(this);
        vm.EvCanvasAdded -= onVmItemAdded;
        vm.EvCanvasRemoved -= onVmItemRemoved;
        vm.EvCanvasInfoUpdated -= onVmItemUpdated;
        base.Dispose(disposing);
    }

    public void SetTargetingLayout(CanvasEditGroupTabListItem item, CanvasEditTabMoveTarget target, Rectangle viewBounds)
    {
        layout.SetTargetingLayout(item, target, viewBounds, DpiScale);
    }

    public CanvasEditTabMoveTarget GetTarget(CanvasEditGroupTabListItem item, Point pt, Rectangle realBounds)
    {
        // Turns the point into the layout's own point type and passes the control's current size.
        return layout.GetTarget(item, new(pt.X, pt.Y), Width, Height, DpiScale);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        setLayout();
    }

    /// <summary>
    /// The index is the tab's position in the view model; only the collection keeps that order,
    /// while Controls simply gets the new child added.
    /// </summary>
    private void onVmItemAdded(CanvasTabInfo info, int index)
    {
        CanvasEditGroupTabListItem item = new(info);
        Controls.Add(item);
        collection.Insert(index, item);
        setLayout();
    }

    private void onVmItemRemoved(CanvasId canvasId)
    {
        // GetById uses First, so an id that is not in the collection throws
        // InvalidOperationException before anything is removed.
        CanvasEditGroupTabListItem item = collection.GetById(canvasId);
        Controls.Remove(item);
        collection.Remove(item);
        setLayout();
    }

    private void onVmItemUpdated()
    {
        collection.UpdateItems(vm.GetTabInfo());
        setLayout();
    }

    private void onCollectionItemMouseDown(CanvasEditGroupTabListItem item)
    {
        vm.SelectTab(item.Id);
    }

    private void onCollectionItemMouseDownRight(CanvasEditGroupTabListItem item)
    {
        CanvasEditGroupTabListItemMenu menu = new(vm, item.Info);
        // Disposal is queued with BeginInvoke so the menu is not disposed while its own Closed
        // event is still running.
        menu.Closed += (x, y) =>
        {
            menu.BeginInvoke(() =>
            {
                menu.Dispose();
            });
        };
        // Cursor.Position is in screen coordinates, which is what the menu expects here.
        menu.Show(Cursor.Position);
    }

    private void onCollectionItemCloseButtonClicked(CanvasEditGroupTabListItem item)
    {
        vm.CloseTab(item.Id);
    }
}
