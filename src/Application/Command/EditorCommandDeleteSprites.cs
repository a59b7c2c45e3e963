/*
 * Runs the sprite delete through the current canvas's sprite-frame commands; with no current
 * canvas it returns without doing anything.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandDeleteSprites : IEditorCommand {

        public EditorCommandDeleteSprites() {
        }
        
        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }

            args.CurrentCanvas.Cmd.SpriteFrames.DeleteSprite();
        }
    }
}
