using System.Drawing;
using SpriteEditor.Domain;
using SpriteEditor.Domain.CanvasBoard;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Sets up one group's board for the editor mode: the widgets that draw the canvas (checks,
    /// onion skins, image, temporary image, grids, marquee), the camera control, and outside the
    /// normal mode a browser widget over the tools, so only scrolling and zooming reach the canvas
    /// unless the mode's own widgets take the input. Also answers for the workspace's scroll bars.
    /// </summary>
    internal class CanvasEditInteractionModeManager : IDisposable
    {
        public event Action? EvEnabledChanged;
        public event Action? EvRequestToShowMarqueeMenu;

        /// <summary>
        /// In the normal mode every group takes input; in any other mode only the current group,
        /// where the mode works.
        /// </summary>
        public bool Enabled { get; private set; }

        private CanvasGroupId id;
        private CanvasBoard board;
        private CanvasRegistry registry;
        private EditorContext context;
        private ReadOnlyCanvasSlot slot;

        private ICanvasWidget[] widgets;
        private CanvasWidgetMarquee marquee;
        private CanvasWidgetBrowser browser;
        private bool isBrowsing;

        private CanvasBoardCameraControlCanvasEditNormal cameraNormal = new();
        private CanvasBoardCameraControlCanvasEditFrameAnimation cameraFrameAnimation = new();
        private ICanvasBoardCameraControl? camera;

        public CanvasEditInteractionModeManager(CanvasGroupId id, CanvasBoard board, EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            this.id = id;
            this.board = board;
            this.registry = domains.CanvasRegistry;
            this.context = domains.Context;
            this.slot = registry.GetGroupCanvasSlot(id);

            var args = new CanvasWidgetArgs(domains, services, helpers, di);

            marquee = new CanvasWidgetMarquee(args);
            marquee.EvRequestToShowMarquee += onRequestToShowMarqueeMenu;
            browser = new CanvasWidgetBrowser(args);

            widgets = [
                new CanvasWidgetTransparencyGrid(args),
                new CanvasWidgetOnionSkinPrev(args),
                new CanvasWidgetOnionSkinNext(args),
                new CanvasWidgetCanvas(),
                new CanvasWidgetTransparencyGridForTemporary(args),
                new CanvasWidgetOnionSkinPrevForTemporary(args),
                new CanvasWidgetOnionSkinNextForTemporary(args),
                new CanvasWidgetTemporaryImage(),
                new CanvasWidgetGridSmall(args),
                new CanvasWidgetGridLarge(args),
                marquee,
                ];
            foreach (var widget in widgets)
            {
                board.AddWidget(widget);
            }

            context.EvModeChanged += onModeChanged;
            registry.EvCurrentGroupChanged += onModeChanged;

            onModeChanged();
        }

        public void Dispose()
        {
            context.EvModeChanged -= onModeChanged;
            registry.EvCurrentGroupChanged -= onModeChanged;
            marquee.EvRequestToShowMarquee -= onRequestToShowMarqueeMenu;

            if (isBrowsing)
            {
                board.RemoveWidget(browser);
            }
            browser.Dispose();
            foreach (var widget in widgets)
            {
                board.RemoveWidget(widget);
                widget.Dispose();
            }
        }

        /// <summary>
        /// Scroll bar state from the board's camera: the view position within its limits, and a
        /// thumb that shrinks as the zoomed scroll range grows.
        /// </summary>
        public CanvasEditWorkspaceScrollData GetScrollData()
        {
            var camera = board.Camera;
            if (slot.Canvas == null)
            {
                return CanvasEditWorkspaceScrollData.Empty;
            }

            var min = camera.ViewPositionLimitMin;
            var max = camera.ViewPositionLimitMax;
            float lengthX = max.X - min.X;
            float lengthY = max.Y - min.Y;
            var position = new PointF(
                lengthX > 0 ? Brabenia.Clamp((camera.ViewPosition.X - min.X) / lengthX, 0f, 1f) : 0.5f,
                lengthY > 0 ? Brabenia.Clamp((camera.ViewPosition.Y - min.Y) / lengthY, 0f, 1f) : 0.5f);
            var size = new SizeF(getBarSize(lengthX * camera.ViewScale), getBarSize(lengthY * camera.ViewScale));
            return new CanvasEditWorkspaceScrollData(Enabled, false, camera.FlipH, camera.FlipV, position, size);
        }

        /// <summary>
        /// Takes the scroll bars' thumb positions, as shown (mirrored on a flipped axis), and moves
        /// the view there. Scrolling a group also makes it the current one.
        /// </summary>
        public void SetScroll(PointF pos)
        {
            var canvas = slot.Canvas;
            if (canvas == null) return;

            var camera = board.Camera;
            var min = camera.ViewPositionLimitMin;
            var max = camera.ViewPositionLimitMax;
            float x = camera.FlipH ? 1 - pos.X : pos.X;
            float y = camera.FlipV ? 1 - pos.Y : pos.Y;

            canvas.ViewPosition = new PointF(min.X + x * (max.X - min.X), min.Y + y * (max.Y - min.Y));
            registry.SetCurrentGroup(id);
        }

        /// <summary>
        /// Maps the zoomed scroll range logarithmically onto 1 (a range of 2 pixels or less) down
        /// to 0 (a range of 2e^10 pixels or more).
        /// </summary>
        private static float getBarSize(float viewSize)
        {
            if (viewSize <= 0) return 1f;
            return 1f - Brabenia.Clamp(MathF.Log(viewSize * 0.5f) * 0.1f, 0f, 1f);
        }

        private void onModeChanged()
        {
            var mode = context.Mode;

            // Playing frames cycles the frames of the current group's canvas; every other board
            // follows the selected frame.
            ICanvasBoardCameraControl next = mode == EditorModeType.PlayFrame && registry.IsCurrentGroup(id) ? cameraFrameAnimation : cameraNormal;
            if (!ReferenceEquals(next, camera))
            {
                camera = next;
                board.SetCameraControl(next);
            }

            bool browsing = mode != EditorModeType.Normal;
            if (browsing != isBrowsing)
            {
                isBrowsing = browsing;
                if (browsing)
                {
                    board.AddWidget(browser);
                }
                else
                {
                    board.RemoveWidget(browser);
                }
            }

            setEnabled();
        }

        private void setEnabled()
        {
            bool enabled = context.Mode == EditorModeType.Normal || registry.IsCurrentGroup(id);
            if (enabled != Enabled)
            {
                Enabled = enabled;
                EvEnabledChanged?.Invoke();
            }
        }

        private void onRequestToShowMarqueeMenu()
        {
            EvRequestToShowMarqueeMenu?.Invoke();
        }
    }
}
