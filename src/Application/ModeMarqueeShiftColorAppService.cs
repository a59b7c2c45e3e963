/*
 * Runs the marquee shift-color-index mode. Each session issues its shift commands under its own id
 * built from a static counter. Start applies a zero shift, SetValues applies the chosen amount,
 * and End stores the dialog location. On cancel End deletes the newest undo entry, then
 * deactivates the mode.
 */
using SpriteEditor.Domain;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class ModeMarqueeShiftColorAppService
    {
        private const string ID_BASE = "shift_";
        /// <summary>
        /// Shared by all instances and incremented before use, so the first session's id is
        /// "shift_2".
        /// </summary>
        private static int id = 1;

        public Point WindowLocation { get { return new Point(session.ShiftColorX, session.ShiftColorY); } }

        private EditorContext context;

        private Domain.Settings.EditorSettingsSession session;

        private ICanvas canvas;

        public ModeMarqueeShiftColorAppService(EditorContext context, Domain.Settings.EditorSettings settings, CanvasRegistry registry)
        {
            this.context = context;
            this.session = settings.Session;

            this.canvas = registry.CurrentCanvas;
        }

        public void Start()
        {
            context.ActivateMode(EditorModeType.ShiftColorIndex);

            ModeMarqueeShiftColorAppService.id++;
            // The zero shift means a command under this id has run before End, whose cancel path
            // deletes the newest undo entry without checking.
            canvas.Cmd.Marquee.ShiftColorIndex(0, ID_BASE + ModeMarqueeShiftColorAppService.id.ToString());
            canvas.Refresh();
        }

        public void SetValues(int shiftAmount)
        {
            // Each call passes the absolute amount under the same session id.
            canvas.Cmd.Marquee.ShiftColorIndex(shiftAmount, ID_BASE + ModeMarqueeShiftColorAppService.id.ToString());
            canvas.Refresh();
        }

        public void End(bool execute, Point windowLocation)
        {
            session.ShiftColorX = windowLocation.X;
            session.ShiftColorY = windowLocation.Y;

            if (!execute)
            {
                this.canvas.Cmd.DeleteNewestUndoEntry(true);
                this.canvas.Refresh();
            }

            this.context.DeactivateMode();
        }
    }
}
