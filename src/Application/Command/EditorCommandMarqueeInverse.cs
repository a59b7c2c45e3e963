/*
 * Inverts the selection by painting into a canvas-sized 8-bit work texture, then installing that
 * texture as the marquee mask at the origin.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeInverse : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }
            
            using (GLTexture8 work = new GLTexture8(canvas.Size)) {
                GLPaint.SetTarget8(work);
                // With an active mask, the area outside the mask at its location is filled with
                // 255; with no selection, the whole texture becomes 255.
                if (canvas.Marquee.Enabled && canvas.Marquee.Mask != null) {
                    GLPaint.ReverseFillMask8(canvas.Marquee.Mask, new System.Drawing.Rectangle(System.Drawing.Point.Empty, work.Size), new System.Drawing.Rectangle(canvas.Marquee.Location, canvas.Marquee.Mask.Size), 255);
                } else {
                    GLPaint.FillRect8(new System.Drawing.Rectangle(System.Drawing.Point.Empty, work.Size), 255);
                }

                // Set inside the using block, because the work texture is disposed when the block
                // ends.
                canvas.Cmd.Marquee.SetMask(work, System.Drawing.Point.Empty);
            }
        }
    }
}
