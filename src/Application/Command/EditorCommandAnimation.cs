/*
 * Switch the current canvas from no animation to frame or sprite animation through its command
 * layer. Each does nothing when no canvas is open or when any animation type is already set, so
 * neither switches directly between frame and sprite.
 */
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command
{
    internal class EditorCommandEnableFrameAnimation : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }

            if (current.AnimationType == CanvasAnimationType.None)
            {
                current.Cmd.Basis.SetAnimationType(CanvasAnimationType.Frame);
            }
        }
    }

    internal class EditorCommandEnableSpriteAnimation : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }

            if (current.AnimationType == CanvasAnimationType.None)
            {
                current.Cmd.Basis.SetAnimationType(CanvasAnimationType.Sprite);
            }
        }
    }
}
