/*
 * Exposes the shared normal dialog through the normal-dialog interface and returns its result
 * unchanged.
 */
namespace SpriteEditor {
    internal class WindowsGUINormalDialogService : INormalDialogService {
        NormalDialog dialog;

        public WindowsGUINormalDialogService(NormalDialog dialog) {
            this.dialog = dialog;
        }

        public NormalDialogResult Show(DialogButtonType type, string text) {
            return dialog.Show(type, text);
        }
    }
}
