/*
 * Opens the marquee transform sub window through the injected sub-window service; the command args
 * are never read.
 */
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeTransform : IEditorCommand {
        private ISubWindow sub;

        public EditorCommandMarqueeTransform(ISubWindow sub) {
            this.sub = sub;
        }

        public void Execute(EditorCommandArgs args)
        {
            sub.ShowMarqueeTransform();
        }
    }
}
