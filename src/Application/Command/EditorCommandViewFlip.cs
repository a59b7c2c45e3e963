namespace SpriteEditor.Application.Command
{
    /// <summary>
    /// Mirrors the current canvas left to right on screen. Only the display flips; the image is
    /// left as it is.
    /// </summary>
    internal class EditorCommandViewFlipH : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            if (args.CurrentCanvas == null)
            {
                return;
            }
            args.CurrentCanvas.ViewFlipH = !args.CurrentCanvas.ViewFlipH;
        }
    }

    /// <summary>
    /// Mirrors the current canvas top to bottom on screen, like ViewFlipH.
    /// </summary>
    internal class EditorCommandViewFlipV : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            if (args.CurrentCanvas == null)
            {
                return;
            }
            args.CurrentCanvas.ViewFlipV = !args.CurrentCanvas.ViewFlipV;
        }
    }
}
