using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.CanvasBoard;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Connects a board of its own, over the main canvas slot, to a view that shows the canvas
    /// through a camera control, and re-raises the board's events. The board shows the background
    /// checks and the canvas image, and takes the pointer through one browser widget.
    /// </summary>
    internal abstract class CanvasBoardInteractionAppService
    {
        public event Action? EvEnabledChanged;
        public event Action? EvDisplayDataChanged;
        public event Action? EvCursorTypeChanged;

        public abstract bool Enabled { get; }
        public GuiCursorType CursorType => board.CursorType;

        protected readonly ReadOnlyCanvasSlot slot;
        private CanvasBoard board;

        protected CanvasBoardInteractionAppService(EditorDomainFactory domains, ICanvasBoardCameraControl cameraControl, params ICanvasWidget[] widgets)
        {
            slot = domains.CanvasRegistry.GetMainCanvasSlot();
            slot.EvChanged += onEnabledChanged;
            slot.EvEmptied += onEnabledChanged;

            board = new CanvasBoard(slot);
            board.SetCameraControl(cameraControl);
            foreach (var widget in widgets)
            {
                board.AddWidget(widget);
            }
            board.EvGraphicDataChanged += () => EvDisplayDataChanged?.Invoke();
            board.EvCursorTypeChanged += () => EvCursorTypeChanged?.Invoke();
        }

        public CanvasBoardGraphicsData GetDisplayData() => board.GetGraphicsData();

        public void SetViewport(float dpiScale, Size panelSize) => board.SetViewport(dpiScale, panelSize);

        public void Tick(float delta) => board.Tick(delta);

        public void MouseDown(SqMouseEventArgs args) => board.MouseDown(args);

        public void MouseMove(SqMouseEventArgs args) => board.MouseMove(args);

        public void MouseUp(SqMouseEventArgs args) => board.MouseUp(args);

        public void MouseEnter() => board.MouseEnter();

        public void MouseLeave() => board.MouseLeave();

        public void MouseWheel(SqMouseEventArgs args) => board.MouseWheel(args);

        protected void onEnabledChanged() => EvEnabledChanged?.Invoke();
    }

    /// <summary>
    /// The preview: the whole current frame, panned and zoomed apart from the canvas view.
    /// Enabled while a canvas is open.
    /// </summary>
    internal class PreviewInteractionAppService : CanvasBoardInteractionAppService
    {
        public override bool Enabled => slot.Canvas != null;

        public PreviewInteractionAppService(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
            : base(domains, new CanvasBoardCameraControlPreview(), createWidgets(new CanvasWidgetArgs(domains, services, helpers, di)))
        {
        }

        private static ICanvasWidget[] createWidgets(CanvasWidgetArgs args)
            => [new CanvasWidgetTransparencyGrid(args), new CanvasWidgetCanvas(), new CanvasWidgetPreviewBrowser(args)];
    }

    /// <summary>
    /// Zooms the preview and locks its camera. Each does nothing without a canvas.
    /// </summary>
    internal class PreviewOperationAppService
    {
        private ReadOnlyCanvasSlot slot;
        private CanvasPreviewCameraService camera;

        public PreviewOperationAppService(CanvasRegistry registry, CanvasPreviewCameraService camera)
        {
            slot = registry.GetMainCanvasSlot();
            this.camera = camera;
        }

        public void ZoomIn()
        {
            if (slot.Canvas != null) camera.ZoomIn(slot.Canvas);
        }

        public void ZoomOut()
        {
            if (slot.Canvas != null) camera.ZoomOut(slot.Canvas);
        }

        /// <summary>
        /// A locked preview keeps its position and scale.
        /// </summary>
        public void ToggleCameraLocked()
        {
            if (slot.Canvas != null) slot.Canvas.PreviewLocked = !slot.Canvas.PreviewLocked;
        }
    }

    /// <summary>
    /// The sprite player: one sprite at a time, played while the sprites play. Enabled while the
    /// main canvas has sprites.
    /// </summary>
    internal class SpritePlayerInteractionAppService : CanvasBoardInteractionAppService
    {
        public override bool Enabled => slot.Canvas != null && slot.Canvas.AnimationType == CanvasAnimationType.Sprite && slot.Canvas.SpriteFrames.Count > 0;

        public SpritePlayerInteractionAppService(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
            : base(domains, new CanvasBoardCameraControlSpritePlayer(helpers.SpritePlayback), createWidgets(new CanvasWidgetArgs(domains, services, helpers, di)))
        {
            slot.EvAnimationTypeChanged += onEnabledChanged;
            slot.EvFirstSpriteFrameAdded += onEnabledChanged;
            slot.EvSpriteFrameEmptied += onEnabledChanged;
        }

        private static ICanvasWidget[] createWidgets(CanvasWidgetArgs args)
            => [new CanvasWidgetTransparencyGrid(args), new CanvasWidgetCanvas(), new CanvasWidgetSpriteBrowser(args)];
    }
}
