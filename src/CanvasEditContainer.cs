/*
 * Hosts the canvas editing area. The panel holds one group panel per canvas group, and a layout
 * object arranges them and owns the separators between groups. The view model adds and removes
 * groups through its events. Tab drags raised by the group collection become a floating ghost
 * image and a live target preview; on release, the view model moves the canvas into an existing
 * group or a new one. Files dropped from outside are passed to the view model to open, and with no
 * groups the panel paints its own plain box.
 */
#pragma warning disable CS8618
using System.Drawing;

namespace SpriteEditor;

internal class CanvasEditContainer : AdvancedPanel, IMainPanel, IDefocusablePanel
{
    private CanvasEditViewModel vm;
    private SpriteEditor.Windows.UiStateService uiState;
    
    private CanvasEditContainerGroupCollection collection;
    private CanvasEditContainerLayout layout;

    /// <summary>
    /// Floating image that follows the cursor during a tab drag. It is created on drag start and is
    /// closed and set to null on drag end or cancel, so it is null between drags.
    /// </summary>
    private DragGhost ghost;

    public PanelHighlightAgent Highlight { get; }
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    private SqStylePlainBox style = new SqStylePlainBox();

    public CanvasEditContainer(CanvasEditViewModel vm, SpriteEditor.Windows.UiStateService uiState)
    {
        this.vm = vm;
        this.uiState = uiState;
        DoubleBuffered = true;
        AllowDrop = true;
        
        collection = new CanvasEditContainerGroupCollection();
        collection.EvItemDragStart += onCollectionItemDragStart;
        collection.EvItemDragMove += onCollectionItemDragMove;
        collection.EvItemDragEnd += onCollectionItemDragEnd;
        collection.EvItemDragCancel += onCollectionItemDragCancel;
        
        layout = new CanvasEditContainerLayout(collection);

        Highlight = new(this);
        
        Controls.Add(DefocusAgent);
        Controls.AddRange(Highlight.Controls);
        
        // The theme callback sets the background, the empty-state box style that OnPaint uses, and
        // the highlight style.
        vm.Bind.Theme.CanvasEdit(this, (x) =>
        {
            BackColor = x.Components.Window.Back.ToColor();
            style = x.Body;
            Highlight.Style = x.Components.PanelHighLight;
        });
        
        vm.EvGroupAddedFromEmpty += onGroupAddedFromEmpty;
        vm.EvGroupRemoved += onGroupRemoved;

        // First layout pass at the size the panel has when built; later passes run on resize, on
        // group changes and on separator drags.
        layout.Layout(Width, Height, DpiScale);
        
        // The layout object asks for suspension around its own batch changes, and that request
        // reaches the container and every current group panel.
        layout.EvRequestToSuspendLayout += () =>
        {
            suspendAllLayout();
        };
        layout.EvRequestToResumeLayout += () =>
        {
            resumeAllLayout();
        };
    }
    
    private void suspendAllLayout()
    {
        // The container is suspended before its groups and resumed after them, so the container's
        // own ResumeLayout runs only once every group panel has resumed.
        SuspendLayout();
        foreach (var groupPanel in collection.GetAllGroups())
        {
            groupPanel.SuspendLayout();
        }
    }

    private void resumeAllLayout()
    {
        foreach (var groupPanel in collection.GetAllGroups())
        {
            groupPanel.ResumeLayout();
        }
        ResumeLayout();
    }
    
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        layout.Layout(Width, Height, DpiScale);
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        // Paints only when there are no groups. The border rectangle is one pixel smaller because
        // DrawRectangle covers Width+1 pixels, so on a 200 pixel wide panel the border runs from x
        // 0 to x 199.
        if (collection.Count == 0)
        {
            using (var brush = new SolidBrush(style.Back.ToColor()))
            {
                e.Graphics.FillRectangle(brush, 0, 0, Width, Height);
            }
            using (var pen = new Pen(style.Border.ToColor()))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }    
        }
    }

    //------------------------------------------
    // Drag & Drop of files
    //------------------------------------------
    
    protected override void OnDragEnter(DragEventArgs e)
    {
        base.OnDragEnter(e);
        // Only file drops get the Copy effect; other data gets no effect here.
        if (e.Data?.GetDataPresent(DataFormats.FileDrop) == true)
        {
            e.Effect = DragDropEffects.Copy;
        }
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);
        if (e.Data != null)
        {
            var dataObj = e.Data.GetData(DataFormats.FileDrop);
            if (dataObj != null)
            {
                // Brings the editor's form forward after a drop from another window.
                this.FindForm()?.Activate();
            
                // FileDrop data is an array of file paths.
                var paths = (string[])dataObj;
                vm.OpenFileByDragAndDrop(paths);
            }
        }
    }
    
    //------------------------------------------
    // As a callback of the actions done the model
    //------------------------------------------
    
    private void onGroupAddedFromEmpty(CanvasEditGroupViewModel groupVm)
    {
        // The panel must be in the collection before GetGroupById can return it for Controls.Add.
        collection.Add(groupVm.Id, new CanvasEditGroupPanel(groupVm, uiState));
        layout.SetGroup(groupVm.Id);
        Controls.Add(collection.GetGroupById(groupVm.Id));
        
        layout.Layout(Width, Height, DpiScale);

        this.FindForm()?.Activate();
    }
    
    private void onGroupRemoved(CanvasGroupId id)
    {
        // Removal order: detach the group panel, let the layout drop the group and hand back its
        // separator, detach that separator, then forget and dispose the panel before laying out
        // what remains.
        var groupPanel = collection.GetGroupById(id);
        Controls.Remove(groupPanel);
        var spr = layout.RemoveGroup(id);
        Controls.Remove(spr);
        
        collection.Remove(id);
        groupPanel.Dispose();
        
        layout.Layout(Width, Height, DpiScale);
    }
    
    //------------------------------------------
    // Tab drag and drop inside CanvasEditContainer
    //------------------------------------------

    private void onCollectionItemDragStart(CanvasEditGroupTabListItem item, IReadOnlyDragAndDrop drag)
    {
        var bmp = item.CreateGhost();
        ghost = new DragGhost(bmp, item.Style.Body.Body.Normal.Back.ToColor(), 0.4f);
        // The ghost keeps the grab offset. With the cursor at screen (500,300) and a grab point of
        // (12,8) inside the tab, the ghost sits at (488,292).
        ghost.SetLocation(new Point(Cursor.Position.X - drag.BeginLocation.X, Cursor.Position.Y - drag.BeginLocation.Y));
        ghost.Show();
    }

    private void onCollectionItemDragMove(CanvasEditGroupTabListItem item, IReadOnlyDragAndDrop drag)
    {
        ghost?.SetLocation(new Point(Cursor.Position.X - drag.BeginLocation.X, Cursor.Position.Y - drag.BeginLocation.Y));

        // Converts the screen cursor to client coordinates by subtracting the panel's screen
        // origin: origin (100,50) and cursor (340,210) give (240,160). The target found there is
        // shown as a preview layout.
        var pt1 = PointToScreen(Point.Empty);
        var ptCursor = new Point(Cursor.Position.X - pt1.X, Cursor.Position.Y - pt1.Y);
        var target = layout.GetTarget(item, ptCursor, Width, Height, DpiScale);
        layout.SetTargetingLayout(item, target, Width, Height, DpiScale);
    }
    
    private void onCollectionItemDragEnd(CanvasEditGroupTabListItem item, IReadOnlyDragAndDrop drag)
    {
        var pt1 = PointToScreen(Point.Empty);
        var ptCursor = new Point(Cursor.Position.X - pt1.X, Cursor.Position.Y - pt1.Y);
        var target = layout.GetTarget(item, ptCursor, Width, Height, DpiScale);

        // Layout is suspended across the move so the panels and any new controls are arranged when
        // layout resumes.
        suspendAllLayout();
        // A None target moves nothing, and an Into target with tab index -1 also moves nothing.
        if (target.Direction != CanvasEditTabMoveDirection.None)
        {
            var beginGroup = collection.GetGroupByItem(item);
            if (target.Direction == CanvasEditTabMoveDirection.Into &&
                target.TabListIndex != -1)
            {
                vm.MoveCanvas(item.Id, target.GroupId, target.TabListIndex);
            }
            else if (target.Direction != CanvasEditTabMoveDirection.Into)
            {
                // Any other direction splits the canvas off. The view model makes a new group
                // holding it, and the layout places that group by the target and returns a new
                // separator, whose drags resize groups through onSeparatorDragMove.
                var groupVm = vm.MoveCanvasToNewGroup(item.Id);
                collection.Add(groupVm.Id, new CanvasEditGroupPanel(groupVm, uiState));
                var spr = layout.AddGroup(groupVm.Id, target);
                spr.EvDragMove += onSeparatorDragMove;
                Controls.Add(collection.GetGroupById(groupVm.Id));
                Controls.Add(spr);

                this.FindForm()?.Activate();
                
                layout.Layout(Width, Height, DpiScale);
            }
            // Clears the preview from drag move by targeting nothing.
            layout.SetTargetingLayout(item, new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.None, CanvasGroupId.Empty, -1), Width, Height, DpiScale);
        }
        resumeAllLayout();
        
        ghost?.Close();
        ghost = null;
    }

    private void onCollectionItemDragCancel(CanvasEditGroupTabListItem item)
    {
        // Cancel only drops the ghost; while it is null, the ghost update in drag move is skipped
        // by the null check.
        ghost?.Close();
        ghost = null;
    }

    private void onSeparatorDragMove(CanvasEditContainerSeparator sender, Point pt)
    {
        // A separator move re-runs the full layout so the groups on both sides follow the new
        // position.
        layout.SetSeparatorLocation(sender, pt, Width, Height);
        layout.Layout(Width, Height, DpiScale);
    }
}
