using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Application.Command
{
    /// <summary>
    /// Shows or hides the grid of the current canvas; each canvas keeps its own visibility.
    /// </summary>
    internal class EditorCommandGridVisible : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            if (args.CurrentCanvas == null)
            {
                return;
            }
            args.CurrentCanvas.GridVisible = !args.CurrentCanvas.GridVisible;
        }
    }

    /// <summary>
    /// Snapping is a global setting, so it applies to every canvas whose grid is visible.
    /// </summary>
    internal class EditorCommandGridSnap : IEditorCommand
    {
        private readonly EditorSettings settings;

        public EditorCommandGridSnap(EditorSettings settings)
        {
            this.settings = settings;
        }

        public void Execute(EditorCommandArgs args)
        {
            settings.CanvasEdit.GridSnap = !settings.CanvasEdit.GridSnap;
        }
    }
}
