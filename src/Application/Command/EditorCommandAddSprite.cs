/*
 * Toggles add-sprite mode: from Normal it activates AddSprite, from AddSprite it deactivates it,
 * and in any other mode it does nothing.
 */
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandAddSprite : IEditorCommand {
        EditorContext context;

        public EditorCommandAddSprite(EditorContext context) {
            this.context = context;
        }

        public void Execute(EditorCommandArgs args) {
            if (context.Mode == EditorModeType.Normal) {
                context.ActivateMode(EditorModeType.AddSprite);
            } else if (context.Mode == EditorModeType.AddSprite) {
                context.DeactivateMode();
            }
        }
    }
}
