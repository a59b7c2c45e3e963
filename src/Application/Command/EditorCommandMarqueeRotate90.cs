/*
 * Rotates the marquee 90 degrees within its current bounds, at scale 1 by 1 with no flips and zero
 * offset, then refreshes the canvas.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeRotate90 : IEditorCommand {
        public void Execute(EditorCommandArgs args)
        {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            canvas.Cmd.Marquee.Transform(canvas.Marquee.Bounds, 1, 1, 90, false, false, System.Drawing.Point.Empty, "");
            canvas.Refresh();
        }
    }
}
