/*
 * Routes mouse, wheel, key and tick input from the board to canvas widgets and tracks the pointer
 * cursor type. It works as a small state machine: while no button is held it hit-tests widgets
 * top-down on each move and sends Enter, Move and Leave to the widget under the pointer. A press
 * over a widget starts a drag bound to that widget until release or cancel, after which
 * hit-testing resumes. Slot events for canvas changes, undo, redo and root or layer switches drop
 * or refresh the hover, and Dispose detaches those handlers.
 */
using SpriteEditor.DataTransferObject;
using System;
using System.Windows.Forms;

namespace SpriteEditor.Domain.CanvasBoard;

internal class CanvasBoardOperation : IDisposable
{
    private ReadOnlyCanvasSlot slot;
    private CanvasWidgetCollection collection;
    private ICanvasBoardCamera camera;

    /// <summary>
    /// Shared with idle and drag handlers through their event args; handlers set its Type, and
    /// changes are forwarded as EvCursorTypeChanged.
    /// </summary>
    private CanvasBoardOperationDataCursor cursor;
    public event Action? EvCursorTypeChanged;
    public GuiCursorType CursorType => cursor.Type;

    /// <summary>
    /// The hovered widget while idle, and the widget being dragged while a drag is active.
    /// </summary>
    private ICanvasOperatableWidget? currentWidget;
    /// <summary>
    /// None means idle; any other value is the button that started the current drag.
    /// </summary>
    private SqButtonType? dragButton = SqButtonType.None;
    /// <summary>
    /// Start, current and end points of the drag in canvas and in device pixels; the same instances
    /// are passed to drag handlers on every event.
    /// </summary>
    private DragAndDrop dragCanvasPx = new();
    private DragAndDrop dragDevicePx = new();

    /// <summary>
    /// Last position and modifiers seen by MouseMove, replayed by modifier keys, state refreshes
    /// and Tick when no new move arrives.
    /// </summary>
    private SqMouseEventArgs? lastMouseEventArgs;

    public CanvasBoardOperation(ReadOnlyCanvasSlot slot, CanvasWidgetCollection collection, ICanvasBoardCamera camera)
    {
        this.slot = slot;
        this.collection = collection;
        this.camera = camera;
        cursor = new CanvasBoardOperationDataCursor();
        cursor.EvChanged += () => EvCursorTypeChanged?.Invoke();
        slot.EvChanging += onCanvasChanging;
        slot.EvUndoExecuted += onCanvasStateChanged;
        slot.EvRedoExecuted += onCanvasStateChanged;
        slot.EvCurrentRootChanged += onCanvasStateChanged;
        slot.EvCurrentLayerInCurrentRootChanged += onCanvasStateChanged;
    }

    public void Dispose()
    {
        slot.EvChanging -= onCanvasChanging;
        slot.EvUndoExecuted -= onCanvasStateChanged;
        slot.EvRedoExecuted -= onCanvasStateChanged;
        slot.EvCurrentRootChanged -= onCanvasStateChanged;
        slot.EvCurrentLayerInCurrentRootChanged -= onCanvasStateChanged;
    }

    public void MouseDown(SqMouseEventArgs args)
    {
        // Only a press over a hovered widget starts a drag; a press during a drag cancels it
        // instead of starting another.
        if (dragButton == SqButtonType.None)
        {
            // Start drag event
            if (currentWidget is not null)
            {
                dragStart(args);
            }
        }
        else
        {
            // breaking drag event
            if (currentWidget is not null)
            {
                dragCancel(args);
            }
        }
    }
    /// <summary>
    /// During a drag, a move whose button differs from dragButton cancels the drag; every move is
    /// then remembered in lastMouseEventArgs.
    /// </summary>
    public void MouseMove(SqMouseEventArgs args)
    {
        if (dragButton == SqButtonType.None)
        {
            // Idle move
            idleMove(args);
        }
        else if (currentWidget is not null)
        {
            // Drag moving
            if (args.Button == dragButton)
            {
                dragMove(args);
            }
            else
            {
                dragCancel(args);
            }
        }
        lastMouseEventArgs = args;
    }
    /// <summary>
    /// Ends the drag whichever button is released; with no drag active a release does nothing.
    /// </summary>
    public void MouseUp(SqMouseEventArgs args)
    {
        if (dragButton != SqButtonType.None)
        {
            // End drag event
            dragEnd(args);
        }
    }
    public void MouseEnter()
    {
    }
    /// <summary>
    /// Only the hover is cleared; an active drag keeps its button and widget.
    /// </summary>
    public void MouseLeave()
    {
        if (currentWidget is not null)
        {
            currentWidget.Operation.IdleEvent?.Leave(getIdleChangeEventArgs(), CanvasWidgetIdleLeaveReason.ToOutside);
            currentWidget = null;
        }
    }
    public void MouseWheel(SqMouseEventArgs args)
    {
        if (currentWidget is not null)
        {
            currentWidget.Operation.WheelEvent?.Wheel(getWheelEventArgs(args));
        }
    }
    /// <summary>
    /// Replays the idle move at the last pointer position so the hovered widget can update the
    /// cursor as a modifier goes down or up.
    /// </summary>
    public void ModifierKeyDown(EditorKeyEventArgs e)
    {
        if (lastMouseEventArgs is not null)
        {
            lastMouseEventArgs.UpdateModifierKeys(e);
            idleRefresh();
        }
    }
    public void ModifierKeyUp(EditorKeyEventArgs e)
    {
        if (lastMouseEventArgs is not null)
        {
            lastMouseEventArgs.UpdateModifierKeys(e);
            idleRefresh();
        }
    }

    /// <summary>
    /// Offers the key to widgets from the top down; the first handler that returns true keeps it
    /// from widgets below.
    /// </summary>
    public void NavigationKeyDown(EditorKeyEventArgs e)
    {
        foreach (ICanvasOperatableWidget widget in collection.GetOperatableWidgetArrayTopDown())
        {
            if (widget.Operation.KeyEvent is not null)
            {
                if (widget.Operation.KeyEvent.KeyDown(getKeyEventArgs(e)))
                {
                    break;
                }
            }
        }
    }
    public void NavigationKeyUp(EditorKeyEventArgs e)
    {
        foreach (ICanvasOperatableWidget widget in collection.GetOperatableWidgetArrayTopDown())
        {
            if (widget.Operation.KeyEvent is not null)
            {
                if (widget.Operation.KeyEvent.KeyUp(getKeyEventArgs(e)))
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Gives the drag handler a tick with the last known mouse state, so it keeps running while the
    /// pointer is still.
    /// </summary>
    public void Tick(float delta)
    {
        if (currentWidget is not null && lastMouseEventArgs is not null)
        {
            if (dragButton == SqButtonType.Left)
            {
                currentWidget.Operation.LeftDragEvent?.Tick(getDragEventArgs(lastMouseEventArgs), delta);
            }
            else if (dragButton == SqButtonType.Right)
            {
                currentWidget.Operation.RightDragEvent?.Tick(getDragEventArgs(lastMouseEventArgs), delta);
            }
            else if (dragButton == SqButtonType.Middle)
            {
                currentWidget.Operation.MiddleDragEvent?.Tick(getDragEventArgs(lastMouseEventArgs), delta);
            }
        }
    }

    /// <summary>
    /// Top-down order makes the topmost colliding widget win; null when none collides.
    /// </summary>
    private ICanvasOperatableWidget? getCollidedWidget(SqMouseEventArgs args)
    {
        foreach (ICanvasOperatableWidget widget in collection.GetOperatableWidgetArrayTopDown())
        {
            CanvasWidgetCollisionArgs collisionArgs = new(slot.Canvas, camera, args.Location, args.ModifierKeys);
            if (widget.Operation.IsCollided(collisionArgs))
            {
                return widget;
            }
        }
        return null;
    }

    private void idleMove(SqMouseEventArgs args)
    {
        // Update widget that mouse over
        ICanvasOperatableWidget? widget = getCollidedWidget(args);
        // On a change of hovered widget, the old one gets Leave with ToWidget even when nothing is
        // under the pointer now. The new one gets Enter with FromOutside if nothing was hovered
        // before, otherwise FromWidget.
        if (ReferenceEquals(widget, currentWidget) == false)
        {
            currentWidget?.Operation.IdleEvent?.Leave(getIdleChangeEventArgs(), CanvasWidgetIdleLeaveReason.ToWidget);
            if (currentWidget is null)
            {
                widget?.Operation.IdleEvent?.Enter(getIdleChangeEventArgs(), CanvasWidgetIdleEnterReason.FromOutside);
            }
            else
            {
                widget?.Operation.IdleEvent?.Enter(getIdleChangeEventArgs(), CanvasWidgetIdleEnterReason.FromWidget);
            }
            currentWidget = widget;
        }

        // Call Idle move event in current widget
        // Idle cursor setup here
        if (currentWidget is not null && currentWidget.Operation.IdleEvent is not null)
        {
            currentWidget.Operation.IdleEvent.Move(getIdleMoveEventArgs(args));
        }
        else
        {
            // With no hovered widget or no idle handler nothing else sets the cursor, so it falls
            // back to Default.
            cursor.Type = GuiCursorType.Default;
        }
    }
    /// <summary>
    /// Acts only when idle, with a hovered widget that has an idle handler and a remembered
    /// pointer, and repeats idleMove so hover and cursor match the new state.
    /// </summary>
    private void idleRefresh()
    {
        if (currentWidget is not null && currentWidget.Operation.IdleEvent is not null)
        {
            if (dragButton == SqButtonType.None)
            {
                if (lastMouseEventArgs is not null)
                {
                    idleMove(lastMouseEventArgs);
                }
            }
        }
    }

    private void dragStart(SqMouseEventArgs args)
    {
        // A press with no button reported leaves the operation idle.
        if (args.Button == SqButtonType.None)
        {
            return;
        }
        // The drag state is entered even when the widget has no handler for this button, so later
        // moves and the release still take the drag path.
        dragButton = args.Button;
        dragCanvasPx.Start(camera.DevicePxToCanvasPx(args.Location));
        dragDevicePx.Start(args.Location);
        ICanvasWidgetDragEvent? dragEvent = null;
        switch (args.Button)
        {
            case SqButtonType.Left: dragEvent = currentWidget?.Operation.LeftDragEvent; break;
            case SqButtonType.Right: dragEvent = currentWidget?.Operation.RightDragEvent; break;
            case SqButtonType.Middle: dragEvent = currentWidget?.Operation.MiddleDragEvent; break;
        }
        if (dragEvent is not null)
        {
            currentWidget?.Operation.IdleEvent?.Leave(getIdleChangeEventArgs(), CanvasWidgetIdleLeaveReason.ToDragEvent);
            dragEvent.DragStart(getDragEventArgs(args));
        }
    }
    private void dragMove(SqMouseEventArgs args)
    {
        dragCanvasPx.Update(camera.DevicePxToCanvasPx(args.Location));
        dragDevicePx.Update(args.Location);
        if (dragButton is not null)
        {
            switch (dragButton)
            {
                case SqButtonType.Left: currentWidget?.Operation.LeftDragEvent?.DragMove(getDragEventArgs(args)); break;
                case SqButtonType.Right: currentWidget?.Operation.RightDragEvent?.DragMove(getDragEventArgs(args)); break;
                case SqButtonType.Middle: currentWidget?.Operation.MiddleDragEvent?.DragMove(getDragEventArgs(args)); break;
            }
        }
    }
    private void dragEnd(SqMouseEventArgs args)
    {
        dragCanvasPx.End(camera.DevicePxToCanvasPx(args.Location));
        dragDevicePx.End(args.Location);
        ICanvasWidgetDragEvent? dragEvent = null;
        // The handler is picked from the released button.
        switch (args.Button)
        {
            case SqButtonType.Left: dragEvent = currentWidget?.Operation.LeftDragEvent; break;
            case SqButtonType.Right: dragEvent = currentWidget?.Operation.RightDragEvent; break;
            case SqButtonType.Middle: dragEvent = currentWidget?.Operation.MiddleDragEvent; break;
        }
        if (dragEvent is not null)
        {
            dragEvent.DragEnd(getDragEventArgs(args));
        }

        // Back to idle before re-testing which widget is under the pointer, since the drag may end
        // over another one; it gets Enter with FromDragEvent and a Move so it can set the cursor.
        dragButton = SqButtonType.None;

        currentWidget = getCollidedWidget(args);
        currentWidget?.Operation.IdleEvent?.Enter(getIdleChangeEventArgs(), CanvasWidgetIdleEnterReason.FromDragEvent);
        currentWidget?.Operation.IdleEvent?.Move(getIdleMoveEventArgs(args));
    }
    /// <summary>
    /// Runs on a second press or a mid-drag button change. It mirrors dragEnd but calls DragCancel
    /// on the handler of the button that started the drag.
    /// </summary>
    private void dragCancel(SqMouseEventArgs args)
    {
        dragCanvasPx.End(camera.DevicePxToCanvasPx(args.Location));
        dragDevicePx.End(args.Location);
        ICanvasWidgetDragEvent? dragEvent = null;
        switch (dragButton)
        {
            case SqButtonType.Left: dragEvent = currentWidget?.Operation.LeftDragEvent; break;
            case SqButtonType.Right: dragEvent = currentWidget?.Operation.RightDragEvent; break;
            case SqButtonType.Middle: dragEvent = currentWidget?.Operation.MiddleDragEvent; break;
        }
        if (dragEvent is not null)
        {
            dragEvent.DragCancel(getDragEventArgs(args));
        }

        dragButton = SqButtonType.None;

        currentWidget = getCollidedWidget(args);
        currentWidget?.Operation.IdleEvent?.Enter(getIdleChangeEventArgs(), CanvasWidgetIdleEnterReason.FromDragEvent);
        currentWidget?.Operation.IdleEvent?.Move(getIdleMoveEventArgs(args));
    }

    private CanvasWidgetIdleChangeEventArgs getIdleChangeEventArgs()
    {
        return new(slot.Canvas, camera, cursor);
    }
    private CanvasWidgetIdleMoveEventArgs getIdleMoveEventArgs(SqMouseEventArgs args)
    {
        return new(slot.Canvas, camera, cursor, args.Location, args.ModifierKeys);
    }
    private CanvasWidgetDragEventArgs getDragEventArgs(SqMouseEventArgs args)
    {
        return new(slot.Canvas, camera, cursor, dragDevicePx, dragCanvasPx, args.Location, args.ModifierKeys);
    }
    private CanvasWidgetWheelEventArgs getWheelEventArgs(SqMouseEventArgs args)
    {
        return new(slot.Canvas, camera, args.Location, args.ModifierKeys, args.Delta);
    }
    private CanvasWidgetKeyEventArgs getKeyEventArgs(EditorKeyEventArgs args)
    {
        return new(slot.Canvas, camera, args);
    }

    /// <summary>
    /// Before the canvas changes while idle, the hovered widget gets Leave with CanvasChange and
    /// the hover is cleared, so the next move re-enters with FromOutside.
    /// </summary>
    private void onCanvasChanging()
    {
        if (currentWidget is not null && currentWidget.Operation.IdleEvent is not null)
        {
            if (dragButton == SqButtonType.None)
            {
                if (lastMouseEventArgs is not null)
                {
                    currentWidget.Operation.IdleEvent.Leave(getIdleChangeEventArgs(), CanvasWidgetIdleLeaveReason.CanvasChange);
                    currentWidget = null;
                }
            }
        }
    }

    /// <summary>
    /// Undo, redo and root or layer switches refresh the hover at the last pointer position without
    /// a new mouse move.
    /// </summary>
    private void onCanvasStateChanged()
    {
        idleRefresh();
    }
}
