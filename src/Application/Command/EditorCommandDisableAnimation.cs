/*
 * Turns animation off on the current canvas. Sprite animation is cleared unconditionally. Frame
 * animation is cleared only when exactly one frame remains; otherwise the user sees an OK alert
 * and nothing changes. With no canvas, or no animation set, nothing happens.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Dialog;

namespace SpriteEditor.Application.Command
{
    internal class EditorCommandDisableAnimation : IEditorCommand
    {
        private readonly DialogService dialog;

        public EditorCommandDisableAnimation(DialogService dialog)
        {
            this.dialog = dialog;
        }

        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }

            if (current.AnimationType == CanvasAnimationType.Sprite)
            {
                current.Cmd.Basis.SetAnimationType(CanvasAnimationType.None);
                return;
            }

            if (current.AnimationType == CanvasAnimationType.Frame)
            {
                // Example: a canvas with three frames falls through to the alert; only at one
                // frame is the type reset.
                if (current.Frames.Count == 1)
                {
                    current.Cmd.Basis.SetAnimationType(CanvasAnimationType.None);
                    return;
                }

                dialog.Show(SqDialogButtonType.OK, Resources.Text.Alert_CantDisableFrameAnimation);
            }
        }
    }
}
