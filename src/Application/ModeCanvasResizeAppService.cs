/*
 * Runs the canvas resize mode. A preview, a movable area and eight handle widgets sit on the
 * current board, and the service tracks how far each edge has moved. Start adds the widgets and
 * activates the mode. Dialog values arrive through SetValues, and handle or area drags through
 * events. All of them adjust the four edge offsets and CanvasSize. End removes and disposes the
 * widgets, can apply the resize, and deactivates the mode, so an instance serves one session.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class ModeCanvasResizeAppService
    {
        public event Action? EvForcedShutdown;
        public event Action? EvCanvasSizeChanged;

        public Point WindowLocation { get { return new Point(session.CanvasResizeX, session.CanvasResizeY); } }

        /// <summary>
        /// Reads the session anchor twice to build the point.
        /// </summary>
        public Point Anchor { get { return new Point(session.GetCanvasResizeAnchor().X, session.GetCanvasResizeAnchor().Y); } }

        /// <summary>
        /// The setter raises EvCanvasSizeChanged only on a real change, so assigning the same size
        /// is silent.
        /// </summary>
        public Size CanvasSize
        {
            get { return canvasSize; }
            private set
            {
                if(canvasSize != value)
                {
                    canvasSize = value;
                    EvCanvasSizeChanged?.Invoke();
                }
            }
        }

        public Size GridSize { get { return canvas.GridSize; } }

        public bool GridVisible { get { return canvas.GridVisible; } }

        /// <summary>
        /// Growth per edge in pixels relative to the current canvas, positive outward. They are
        /// floats so centred changes can hold halves; widgets and the resize use floor for left and
        /// top and ceiling for right and bottom.
        /// </summary>
        private float left;
        private float top;
        private float right;
        private float bottom;
        private Size canvasSize;

        private EditorContext context;

        private Domain.Settings.EditorSettingsSession session;

        private CanvasGridService grid;
        private ICanvas canvas;

        private CanvasBoard board;

        private CanvasWidgetCanvasResizePreview widgetPreview;
        private CanvasWidgetCanvasResizeArea widgetArea;
        private CanvasWidgetCanvasResizeHandle[] widgetHandles;
        public ModeCanvasResizeAppService(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            this.context = domains.Context;
            this.context.EvRequestToDeactivateMode += this.onRequestToDeactivateMode;

            this.session = domains.Settings.Session;

            this.grid = services.Canvas.Grid;

            CanvasWidgetArgs args = new CanvasWidgetArgs(domains, services, helpers, di);

            this.widgetPreview = new CanvasWidgetCanvasResizePreview(args);

            this.widgetArea = new CanvasWidgetCanvasResizeArea(args);
            this.widgetArea.EvMoved += this.onAreaMoved;

            // Each point is a handle's direction from the centre, for the four corners and four
            // edge midpoints; there is no centre handle.
            this.widgetHandles = [
                new CanvasWidgetCanvasResizeHandle(args, new Point(-1, -1)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(0, -1)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(1, -1)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(-1, 0)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(1, 0)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(-1, 1)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(0, 1)),
                new CanvasWidgetCanvasResizeHandle(args, new Point(1, 1)),
                ];
            foreach (CanvasWidgetCanvasResizeHandle h in widgetHandles)
            {
                h.EvResized += this.onHandleResized;
            }

            // The canvas and board are those current at construction and stay fixed for the
            // session.
            this.canvas = domains.CanvasRegistry.CurrentCanvas;
            this.board = domains.CanvasRegistry.GetCurrentCanvasBoard();
        }

        public void Start()
        {
            this.board.AddWidget(this.widgetPreview);
            this.board.AddWidget(this.widgetArea);
            foreach (CanvasWidgetCanvasResizeHandle h in widgetHandles)
            {
                this.board.AddWidget(h);
            }

            CanvasSize = canvas.Size;

            context.ActivateMode(EditorModeType.ResizeCanvas);
        }

        /// <summary>
        /// Spreads the size change over the edges according to the anchor sign. A negative anchor
        /// puts it on left or top, a positive one on right or bottom, and zero splits it. Example:
        /// 32 to 37 wide with anchor X 0 adds 2.5 to left and right; the widgets get floor 2 and
        /// ceiling 3, 5 in total.
        /// </summary>
        public void SetValues(Point anchor, Size canvasSize)
        {
            // Computed against the old CanvasSize, so this must come before the assignment below.
            float changeX = (canvasSize.Width - CanvasSize.Width);
            float changeY = (canvasSize.Height - CanvasSize.Height);

            if(anchor.X < 0)
            {
                left += changeX;
            }
            else if(anchor.X > 0)
            {
                right += changeX;
            }
            else
            {
                left += changeX / 2;
                right += changeX / 2;
            }

            if(anchor.Y < 0)
            {
                top += changeY;
            }
            else if(anchor.Y > 0)
            {
                bottom += changeY;
            }
            else
            {
                top += changeY / 2;
                bottom += changeY / 2;
            }

            CanvasSize = canvasSize;

            setValuesToWidgets();
        }

        /// <summary>
        /// The window location is stored whether or not the resize runs. The handler is detached
        /// only after DeactivateMode.
        /// </summary>
        public void End(bool executeResize, Point windowLocation)
        {
            board.RemoveWidget(this.widgetPreview);
            this.widgetPreview.Dispose();
            board.RemoveWidget(this.widgetArea);
            this.widgetArea.Dispose();
            foreach (CanvasWidgetCanvasResizeHandle h in widgetHandles)
            {
                board.RemoveWidget(h);
                h.Dispose();
            }

            session.CanvasResizeX = windowLocation.X;
            session.CanvasResizeY = windowLocation.Y;

            if(executeResize)
            {
                // Uses the same rounding as the widgets. Example: left and right of -2.5 become -3
                // and -2, shrinking by 5.
                canvas.Cmd.Basis.Resize(
                    Nztk.Floor(left), Nztk.Floor(top),
                    Nztk.Ceiling(right), Nztk.Ceiling(bottom)
                    );
                canvas.Refresh();
            }

            context.DeactivateMode();
            this.context.EvRequestToDeactivateMode -= this.onRequestToDeactivateMode;
        }

        private void setValuesToWidgets()
        {
            int l = Nztk.Floor(this.left);
            int t = Nztk.Floor(this.top);
            int r = Nztk.Ceiling(this.right);
            int b = Nztk.Ceiling(this.bottom);

            this.widgetPreview.SetValues(l, t, r, b);
            this.widgetArea.SetValues(l, t, r, b);
            foreach(CanvasWidgetCanvasResizeHandle h in widgetHandles)
            {
                h.SetValues(l, t, r, b);
            }
        }

        /// <summary>
        /// Moves the area without resizing: left and right shift in opposite directions, so their
        /// sum is constant. Example: a move of 3 gives left -3 and right +3.
        /// </summary>
        private void onAreaMoved(Point movement)
        {
            this.left -= movement.X;
            this.top -= movement.Y;
            this.right += movement.X;
            this.bottom += movement.Y;

            setValuesToWidgets();
        }

        /// <summary>
        /// Arguments are per-edge deltas, where zero means the edge was not dragged. Each edge is
        /// clamped so the width or height stays between one grid cell (1 without snapping) and
        /// 10000. Example: width 32 with right 0 and no snapping limits left to -31..9968, a width
        /// of 1..10000.
        /// </summary>
        private void onHandleResized(int left, int top, int right, int bottom)
        {
            int gridWidth = grid.IsSnapping(canvas) ? canvas.GridSize.Width : 1;
            int gridHeight = grid.IsSnapping(canvas) ? canvas.GridSize.Height : 1;

            if(left != 0)
            {
                this.left = Nztk.Clamp(left + this.left, -canvas.Size.Width - this.right + gridWidth, 10000 - canvas.Size.Width - this.right);
            }
            if (top != 0)
            {
                this.top = Nztk.Clamp(top + this.top, -canvas.Size.Height - this.bottom + gridHeight, 10000 - canvas.Size.Height - this.bottom);
            }
            // The right and bottom limits use left and top as just updated, so a corner drag
            // clamps against the new values.
            if (right != 0)
            {
                this.right = Nztk.Clamp(right + this.right, -canvas.Size.Width - this.left + gridWidth, 10000 - canvas.Size.Width - this.left);
            }
            if (bottom != 0)
            {
                this.bottom = Nztk.Clamp(bottom + this.bottom, -canvas.Size.Height - this.top + gridHeight, 10000 - canvas.Size.Height - this.top);
            }

            // Rounding copes with the halves that centred anchors leave in the offsets.
            CanvasSize = new Size(
                canvas.Size.Width + Nztk.RoundI(this.left + this.right),
                canvas.Size.Height + Nztk.RoundI(this.top + this.bottom)
                );

            setValuesToWidgets();
        }

        /// <summary>
        /// Only a request for this mode is handled: listeners are told to close the dialog, and the
        /// request is accepted.
        /// </summary>
        private void onRequestToDeactivateMode(EditorContextDeactivationRequestArgs args)
        {
            if(args.Mode == EditorModeType.ResizeCanvas)
            {
                this.EvForcedShutdown?.Invoke();
                args.AcceptRequest();
            }
        }
    }
}
