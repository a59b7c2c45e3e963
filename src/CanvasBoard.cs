/*
 * Runs one canvas group's board. It builds a widget collection, a camera, an operation handler and
 * a graphics producer that all read the same slot, and forwards mouse, key and tick input to the
 * operation handler. Cursor changes from the operation and updates from the graphics are re-raised
 * as this board's own events, so a view can change its cursor or redraw. An optional camera
 * control pushes its view data into the camera on each of its updates. Tick steps the camera
 * control, the operation and the graphics in that order.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.CanvasBoard;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasBoard : IDisposable
{
    public event Action? EvCursorTypeChanged;

    public event Action? EvGraphicDataChanged;

    private readonly ReadOnlyCanvasSlot slot;
    private readonly CanvasWidgetCollection collection;
    private readonly CanvasBoardCamera camera;
    private readonly CanvasBoardOperation operation;
    private readonly CanvasBoardGraphics graphics;

    /// <summary>
    /// Null until SetCameraControl is first called; after that only a later SetCameraControl
    /// replaces it.
    /// </summary>
    private ICanvasBoardCameraControl? cameraControl;

    public ICanvasBoardCamera Camera => camera;

    public GuiCursorType CursorType => operation.CursorType;

    public CanvasBoard(ReadOnlyCanvasSlot slot)
    {
        this.slot = slot;
        collection = new CanvasWidgetCollection();
        // The camera is created before the operation and graphics because both take it in their
        // constructors.
        camera = new CanvasBoardCamera(slot);

        operation = new CanvasBoardOperation(slot, collection, camera);
        operation.EvCursorTypeChanged += onOperationCursorTypeChanged;

        graphics = new CanvasBoardGraphics(slot, collection, camera);
        graphics.EvUpdated += onGraphicsUpdated;
    }

    public void Dispose()
    {
        // The camera control is detached first, so its updates stop reaching the camera while the
        // parts are disposed.
        removeCameraControl();

        collection.Dispose();
        camera.Dispose();
        operation.Dispose();
    }

    public void SetViewport(float dpiScale, Size size)
    {
        camera.SetViewport(dpiScale, size);
    }

    /// <summary>
    /// The previous control's event and slot are detached before the new one is attached, so only
    /// the newest control's EvUpdated drives the camera's view.
    /// </summary>
    public void SetCameraControl(ICanvasBoardCameraControl cameraControl)
    {
        removeCameraControl();
        setCameraControl(cameraControl);
    }

    public void AddWidget(ICanvasWidget widget)
    {
        collection.Add(widget);
    }

    public void RemoveWidget(ICanvasWidget widget)
    {
        collection.Remove(widget);
    }

    public void MouseDown(SqMouseEventArgs args)
    {
        operation.MouseDown(args);
    }

    public void MouseMove(SqMouseEventArgs args)
    {
        operation.MouseMove(args);
    }

    public void MouseUp(SqMouseEventArgs args)
    {
        operation.MouseUp(args);
    }

    public void MouseEnter()
    {
        operation.MouseEnter();
    }

    public void MouseLeave()
    {
        operation.MouseLeave();
    }

    public void MouseWheel(SqMouseEventArgs args)
    {
        operation.MouseWheel(args);
    }

    public void ModifierKeyDown(EditorKeyEventArgs args)
    {
        operation.ModifierKeyDown(args);
    }

    public void ModifierKeyUp(EditorKeyEventArgs args)
    {
        operation.ModifierKeyUp(args);
    }

    public void NavigationKeyDown(EditorKeyEventArgs args)
    {
        operation.NavigationKeyDown(args);
    }

    public void NavigationKeyUp(EditorKeyEventArgs args)
    {
        operation.NavigationKeyUp(args);
    }

    public void Tick(float delta)
    {
        // The camera control ticks first, so a view update it raises during its tick reaches the
        // camera before the operation and graphics tick.
        cameraControl?.Tick(delta);
        operation.Tick(delta);
        graphics.Tick(delta);
    }

    public CanvasBoardGraphicsData GetGraphicsData()
    {
        return graphics.GetData();
    }

    private void setCameraControl(ICanvasBoardCameraControl cameraControl)
    {
        this.cameraControl = cameraControl;
        cameraControl.SetCanvasSlot(slot);
        cameraControl.EvUpdated += onCameraControlUpdated;
        // Applies the control's current view at once instead of waiting for its next EvUpdated.
        camera.SetView(cameraControl.Data);
    }

    private void removeCameraControl()
    {
        if (cameraControl != null)
        {
            cameraControl.EvUpdated -= onCameraControlUpdated;
            cameraControl.RemoveCanvasSlot();
        }
    }

    private void onOperationCursorTypeChanged()
    {
        EvCursorTypeChanged?.Invoke();
    }

    private void onGraphicsUpdated()
    {
        EvGraphicDataChanged?.Invoke();
    }

    private void onCameraControlUpdated()
    {
        // Guards the case where no control has been attached.
        if (cameraControl != null)
        {
            camera.SetView(cameraControl.Data);
        }
    }
}
