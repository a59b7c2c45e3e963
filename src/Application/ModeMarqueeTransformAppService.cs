/*
 * Runs the marquee transform mode. A drag widget is added to the board, and every change
 * re-transforms the original marquee rectangle. Each call passes the full current scale, angle,
 * flips and accumulated movement, under a per-session id. SetValues and drags both issue the
 * command. End stores the location and drops the newest undo entry on cancel only if a transform
 * ran. It then advances the id and removes the widget.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
using System.Drawing;
using System.Numerics;
namespace SpriteEditor.Application
{
    internal class ModeMarqueeTransformAppService
    {
        private const string ID_PREFIX = "Transform";

        /// <summary>
        /// Shared static counter. It changes only in End, so every command in one session uses the
        /// same id, for example "Transform0".
        /// </summary>
        private static int id = 0;

        public Point WindowLocation { get { return new Point(session.ShiftColorX, session.ShiftColorY); } }

        /// <summary>
        /// Captured at construction; transforms always start from this rectangle, so each command
        /// carries absolute values.
        /// </summary>
        public Rectangle OriginalMarqueeRect { get; }

        private EditorContext context;

        private Domain.Settings.EditorSettingsSession session;

        private CanvasBoard board;

        private ICanvas canvas;

        private CanvasWidgetMarqueeTransform widgetMarquee;

        /// <summary>
        /// Scale starts at 1 so a drag before any SetValues moves the marquee without scaling it.
        /// </summary>
        private float scaleX = 1;
        private float scaleY = 1;
        private float angle;
        private bool flipH;
        private bool flipV;
        private Point totalMovement;
        /// <summary>
        /// Set once any transform command is issued, so cancelling an untouched session deletes no
        /// undo entry.
        /// </summary>
        private bool transformed;

        public ModeMarqueeTransformAppService(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            this.context = domains.Context;

            this.session = domains.Settings.Session;

            this.board = domains.CanvasRegistry.GetCurrentCanvasBoard();

            this.canvas = domains.CanvasRegistry.CurrentCanvas;

            CanvasWidgetArgs args = new CanvasWidgetArgs(domains, services, helpers, di);

            this.widgetMarquee = new CanvasWidgetMarqueeTransform(args);
            this.widgetMarquee.EvTranslated += this.onTranslated;

            this.OriginalMarqueeRect = new Rectangle(canvas.Marquee.Location, canvas.Marquee.Size);
        }

        public void Start()
        {
            context.ActivateMode(EditorModeType.TransformMarquee);

            board.AddWidget(this.widgetMarquee);
        }

        /// <summary>
        /// Keeps the values so later drags repeat them alongside the new offset.
        /// </summary>
        public void SetValues(float scaleX, float scaleY, float angle, bool flipH, bool flipV)
        {
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.angle = angle;
            this.flipH = flipH;
            this.flipV = flipV;
            this.transformed = true;
            this.canvas.Cmd.Marquee.Transform(this.OriginalMarqueeRect, scaleX, scaleY, angle, flipH, flipV, totalMovement, ID_PREFIX + id.ToString());
            this.canvas.Refresh();
        }

        public void End(bool execute, Point windowLocation)
        {
            session.ShiftColorX = windowLocation.X;
            session.ShiftColorY = windowLocation.Y;

            if (!execute && this.transformed)
            {
                this.canvas.Cmd.DeleteNewestUndoEntry(true);
                this.canvas.Refresh();
            }

            // Advanced whether or not the transform was kept, so the next session uses a new id.
            ModeMarqueeTransformAppService.id++;

            board.RemoveWidget(this.widgetMarquee);
            this.context.DeactivateMode();
        }

        private void onTranslated(Point movement)
        {
            // Zero movement is ignored, so an empty drag issues no command and leaves transformed
            // unchanged.
            if(movement.X == 0 && movement.Y == 0)
            {
                return;
            }

            // Movement adds up over the session. Example: (3,0) then (-1,2) gives (2,2).
            totalMovement = new Point(totalMovement.X + movement.X, totalMovement.Y + movement.Y);
            this.transformed = true;
            this.canvas.Cmd.Marquee.Transform(this.OriginalMarqueeRect, scaleX, scaleY, angle, flipH, flipV, totalMovement, ID_PREFIX + id.ToString());
            this.canvas.Refresh();
        }
    }
}
