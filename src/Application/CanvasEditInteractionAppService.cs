/*
 * Connects one canvas group's editing panel to that group's CanvasBoard. Viewport, tick and mouse
 * input go to the board, and scroll goes to the mode manager. Board and manager events are raised
 * again for the UI. The mode and tool managers are built on the same board. GetDisplayData joins
 * the board's graphics with the mode manager's scroll state. Dispose detaches every handler and
 * disposes both managers.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.CanvasBoard;
using SpriteEditor.Infrastructure;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class CanvasEditInteractionAppService : IDisposable
    {
        public event Action? EvEnabledChanged;
        public event Action? EvDisplayDataChanged;
        public event Action? EvCursorTypeChanged;
        public event Action<bool>? EvRequestToShowMarqueeMenu;

        public bool Enabled => mode.Enabled;
        public GuiCursorType CursorType { get { return board.CursorType; } }

        private CanvasGroupId id;

        private CanvasRegistry registry;

        private CanvasBoard board;

        private CanvasEditInteractionModeManager mode;

        private CanvasEditInteractionToolManager tool;

        /// <summary>
        /// The board is looked up by group id, so the registry must already hold a board for this
        /// id.
        /// </summary>
        public CanvasEditInteractionAppService(CanvasGroupId id, EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            this.id = id;

            this.registry = domains.CanvasRegistry;

            this.board = registry.GetCanvasBoard(id);
            this.board.EvGraphicDataChanged += this.onDisplayDataChanged;
            this.board.EvCursorTypeChanged += this.onBoardCursorTypeChanged;

            this.mode = new CanvasEditInteractionModeManager(id, board, domains, services, helpers, di);
            this.mode.EvEnabledChanged += this.onEnabledChanged;
            this.mode.EvRequestToShowMarqueeMenu += this.onRequestToShowMarqueeMenu;

            this.tool = new CanvasEditInteractionToolManager(board, domains, services, helpers, di);
            this.tool.EvRequestToShowMarqueeMenu += this.onRequestToShowMarqueeMenu;
        }

        /// <summary>
        /// Handlers are removed before the managers are disposed so no event reaches this service
        /// during their teardown.
        /// </summary>
        public void Dispose()
        {
            this.board.EvGraphicDataChanged -= this.onDisplayDataChanged;
            this.board.EvCursorTypeChanged -= this.onBoardCursorTypeChanged;

            this.mode.EvEnabledChanged -= this.onEnabledChanged;
            this.mode.EvRequestToShowMarqueeMenu -= this.onRequestToShowMarqueeMenu;
            this.mode.Dispose();

            this.tool.EvRequestToShowMarqueeMenu -= this.onRequestToShowMarqueeMenu;
            this.tool.Dispose();
        }

        public CanvasEditWorkspaceDisplayData GetDisplayData()
        {
            CanvasBoardGraphicsData graph = this.board.GetGraphicsData();
            CanvasEditWorkspaceScrollData scroll = this.mode.GetScrollData();
            return new CanvasEditWorkspaceDisplayData(graph, scroll);
        }

        public void SetViewport(float dpiScale, Size panelSize)
        {
            board.SetViewport(dpiScale, panelSize);
        }

        public void SetScroll(PointF pos)
        {
            this.mode.SetScroll(pos);
        }

        public void Tick(float delta)
        {
            this.board.Tick(delta);
        }

        public void MouseDown(SqMouseEventArgs args)
        {
            // The group becomes current before the board sees the press, so a click on any group's
            // panel selects that group first.
            this.registry.SetCurrentGroup(id);
            this.board.MouseDown(args);
        }

        public void MouseMove(SqMouseEventArgs args)
        {
            this.board.MouseMove(args);
        }

        public void MouseUp(SqMouseEventArgs args)
        {
            this.board.MouseUp(args);
        }

        public void MouseEnter()
        {
            this.board.MouseEnter();
        }

        public void MouseLeave()
        {
            this.board.MouseLeave();
        }

        public void MouseWheel(SqMouseEventArgs args)
        {
            this.board.MouseWheel(args);
        }

        private void onEnabledChanged()
        {
            EvEnabledChanged?.Invoke();
        }

        private void onDisplayDataChanged()
        {
            EvDisplayDataChanged?.Invoke();
        }

        private void onBoardCursorTypeChanged()
        {
            EvCursorTypeChanged?.Invoke();
        }

        /// <summary>
        /// Both managers request the marquee menu through this handler. The flag is taken from the
        /// registry's current canvas and is false when there is none.
        /// </summary>
        private void onRequestToShowMarqueeMenu()
        {
            ICanvas canvas = registry.CurrentCanvas;
            EvRequestToShowMarqueeMenu?.Invoke(canvas != null ? canvas.Marquee.Enabled : false);
        }
    }
}
