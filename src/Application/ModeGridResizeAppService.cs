/*
 * Runs the grid resize mode. Grid visibility and size are written to the current canvas as the
 * dialog changes them, and the prior values come back on cancel. Start saves the originals and
 * activates the mode. End stores the dialog location, restores the originals if not executed, and
 * deactivates the mode.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class ModeGridResizeAppService
    {
        public Point WindowLocation { get { return new Point(session.GridResizeX, session.GridResizeY); } }

        public Size GridSize { get { return canvas.GridSize; } }

        public bool GridVisible { get { return canvas.GridVisible; } }

        private EditorContext context;

        private Domain.Settings.EditorSettingsSession session;

        private ICanvas canvas;
        private bool originalGridVisible;
        private Size originalGridSize;

        public ModeGridResizeAppService(EditorDomainFactory domains, EditorServiceFactory services)
        {
            this.context = domains.Context;

            this.session = domains.Settings.Session;

            this.canvas = domains.CanvasRegistry.CurrentCanvas;
        }

        /// <summary>
        /// Must run before End, which restores whatever was saved here.
        /// </summary>
        public void Start()
        {
            originalGridVisible = canvas.GridVisible;
            originalGridSize = canvas.GridSize;

            context.ActivateMode(EditorModeType.ResizeGrid);
        }

        /// <summary>
        /// Writes straight to the canvas, so the change shows while the dialog is open.
        /// </summary>
        public void SetValues(bool gridVisible, Size gridSize)
        {
            canvas.GridVisible = gridVisible;
            canvas.GridSize = gridSize;
        }

        public void End(bool executeResize, Point windowLocation)
        {
            session.GridResizeX = windowLocation.X;
            session.GridResizeY = windowLocation.Y;

            // On cancel both values are restored. On confirm the values from the last SetValues
            // stay.
            if (!executeResize)
            {
                canvas.GridVisible = originalGridVisible;
                canvas.GridSize = originalGridSize;
            }

            context.DeactivateMode();
        }
    }
}
