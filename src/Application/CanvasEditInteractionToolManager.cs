/*
 * Maps each tool to a widget built once in the constructor and keeps exactly the current tool's
 * widget added to the board. setTool runs on every CurrentTool change: it first sets the shared
 * shape widget's ShapeType for the four shape tools, then removes the old widget and adds the new
 * one only when the widget object differs. The magic wand and rectangular marquee widgets' menu
 * requests are forwarded through this manager's own event.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Tool;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Keeps the widget of the current tool on one board: every tool has one widget, made once,
    /// and a tool change swaps the widget on the board. The four shapes share one widget set to
    /// the chosen shape.
    /// </summary>
    internal class CanvasEditInteractionToolManager : IDisposable
    {
        /// <summary>
        /// Raised for the magic wand and rectangular marquee widgets, which both forward their
        /// marquee menu requests here.
        /// </summary>
        public event Action? EvRequestToShowMarqueeMenu;

        private CanvasBoard board;
        private CurrentTool currentTool;

        /// <summary>
        /// Several keys may hold the same widget object, so values are not unique.
        /// </summary>
        private Dictionary<Tools, ICanvasWidget> widgets = new();
        private CanvasHostWidgetToolGeometricShape shape;
        private CanvasHostWidgetToolMagicWand magicWand;
        private CanvasHostWidgetToolRectangularMarquee rectangularMarquee;

        /// <summary>
        /// The widget now on the board, or null when the tool has none.
        /// </summary>
        private ICanvasWidget? current;

        public CanvasEditInteractionToolManager(CanvasBoard board, EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            this.board = board;
            this.currentTool = domains.CurrentTool;

            var args = new CanvasWidgetArgs(domains, services, helpers, di);

            shape = new CanvasHostWidgetToolGeometricShape(args);
            magicWand = new CanvasHostWidgetToolMagicWand(args);
            magicWand.EvRequestToShowMarqueeMenu += onRequestToShowMarqueeMenu;
            rectangularMarquee = new CanvasHostWidgetToolRectangularMarquee(args);
            rectangularMarquee.EvRequestToShowMarqueeMenu += onRequestToShowMarqueeMenu;

            widgets[Tools.Pen] = new CanvasHostWidgetToolPen(args);
            widgets[Tools.Eraser] = new CanvasHostWidgetToolEraser(args);
            widgets[Tools.Bucket] = new CanvasHostWidgetToolBucket(args);
            widgets[Tools.Eyedropper] = new CanvasHostWidgetToolEyedropper(args);
            widgets[Tools.Move] = new CanvasHostWidgetToolMove(args);
            widgets[Tools.Hand] = new CanvasHostWidgetToolHand(args);
            widgets[Tools.Zoom] = new CanvasHostWidgetToolZoom(args);
            widgets[Tools.Line] = new CanvasHostWidgetToolLine(args);
            widgets[Tools.DrawRectangle] = shape;
            widgets[Tools.FillRectangle] = shape;
            widgets[Tools.DrawEllipse] = shape;
            widgets[Tools.FillEllipse] = shape;
            widgets[Tools.RectangularMarquee] = rectangularMarquee;
            widgets[Tools.MagicWand] = magicWand;
            widgets[Tools.MarqueePen] = new CanvasHostWidgetToolMarqueePen(args);

            currentTool.EvChanged += setTool;
            // Places the initial tool's widget, since no change event has fired yet.
            setTool();
        }

        public void Dispose()
        {
            currentTool.EvChanged -= setTool;
            if (current != null)
            {
                // Taken off the board before any widget is disposed.
                board.RemoveWidget(current);
                current = null;
            }
            magicWand.EvRequestToShowMarqueeMenu -= onRequestToShowMarqueeMenu;
            rectangularMarquee.EvRequestToShowMarqueeMenu -= onRequestToShowMarqueeMenu;
            // The shape widget stands under four tools but is disposed once.
            foreach (var widget in widgets.Values.Distinct())
            {
                widget.Dispose();
            }
        }

        private void setTool()
        {
            var tool = currentTool.Type;
            // Setting ShapeType before the swap matters: going from DrawRectangle to FillEllipse
            // finds the same widget, so the reference check returns early and only the shape type
            // changes.
            switch (tool)
            {
                case Tools.DrawRectangle: shape.ShapeType = CanvasEditDrawShapeType.DrawRectangle; break;
                case Tools.FillRectangle: shape.ShapeType = CanvasEditDrawShapeType.FillRectangle; break;
                case Tools.DrawEllipse: shape.ShapeType = CanvasEditDrawShapeType.DrawEllipse; break;
                case Tools.FillEllipse: shape.ShapeType = CanvasEditDrawShapeType.FillEllipse; break;
            }

            // Tools.None, or a tool with no widget, leaves the board without a tool.
            widgets.TryGetValue(tool, out var next);
            // Also returns when both are null, as when moving between two tools without widgets.
            if (ReferenceEquals(next, current)) return;

            if (current != null)
            {
                board.RemoveWidget(current);
            }
            current = next;
            if (current != null)
            {
                // Only the current widget sits on the board; the others stay built but detached.
                board.AddWidget(current);
            }
        }

        private void onRequestToShowMarqueeMenu()
        {
            EvRequestToShowMarqueeMenu?.Invoke();
        }
    }
}
