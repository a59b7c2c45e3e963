/*
 * Adapts the shared normal dialog to the error-dialog interface. Yes and No pass through
 * unchanged, and any other result, whatever buttons were shown, becomes Cancel.
 */
namespace SpriteEditor {
    internal class WindowsGUIErrorDialogService : IErrorDialogService {
        NormalDialog dialog;

        public WindowsGUIErrorDialogService(NormalDialog dialog) {
            this.dialog = dialog;
        }

        public ErrorDialogResult Show(DialogButtonType type, string text) {
            var res = dialog.Show(type, text);
            return res switch {
                NormalDialogResult.Yes => ErrorDialogResult.Yes,
                NormalDialogResult.No => ErrorDialogResult.No,
                _ => ErrorDialogResult.Cancel,
            };
        }
    }
}
