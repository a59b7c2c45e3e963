/*
 * Selects the whole canvas by clearing a canvas-sized 8-bit work texture to 255 and setting it as
 * the marquee mask at the origin.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeSelectAll : IEditorCommand {
        public void Execute(EditorCommandArgs args)
        {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            using (GLTexture8 work = new GLTexture8(canvas.Size)) {
                GLPaint.SetTarget8(work);
                GLPaint.Clear8(255);

                canvas.Cmd.Marquee.SetMask(work, System.Drawing.Point.Empty);
            }
        }
    }
}
