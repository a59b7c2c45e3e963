/*
 * Open the canvas-resize and grid-resize sub windows. Both ignore their args and do not check for
 * a canvas, leaving any change to the windows they show.
 */
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command
{
    internal class EditorCommandStartModeCanvasResize : IEditorCommand
    {
        private readonly ISubWindow sub;

        public EditorCommandStartModeCanvasResize(ISubWindow sub)
        {
            this.sub = sub;
        }

        public void Execute(EditorCommandArgs args)
        {
            sub.ShowCanvasResize();
        }
    }

    internal class EditorCommandStartModeGridResize : IEditorCommand
    {
        private readonly ISubWindow sub;

        public EditorCommandStartModeGridResize(ISubWindow sub)
        {
            this.sub = sub;
        }

        public void Execute(EditorCommandArgs args)
        {
            sub.ShowGridResize();
        }
    }
}
