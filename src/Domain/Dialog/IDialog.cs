/*
 * Shows text and a title with three custom button labels and returns a SqDialogResult.
 */
namespace SpriteEditor.Domain.Dialog;
interface IDialog {
    SqDialogResult Show(string text, string title, string yesText, string noText, string cancelText);
}
