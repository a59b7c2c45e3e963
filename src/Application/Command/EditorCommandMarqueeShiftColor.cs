/*
 * Opens the marquee color-shift sub window through the injected sub-window service; the command
 * args are never read.
 */
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeShiftColor : IEditorCommand {
        private ISubWindow sub;

        public EditorCommandMarqueeShiftColor(ISubWindow sub) {
            this.sub = sub;
        }

        public void Execute(EditorCommandArgs args)
        {
            sub.ShowMarqueeShiftColor();
        }
    }
}
