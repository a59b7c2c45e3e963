/*
 * Mirrors IDialog.Show exactly; only the type differs.
 */
namespace SpriteEditor.Domain.Dialog;

/// <summary>
/// エラーダイアログ
/// </summary>
internal interface IErrorDialog {
    SqDialogResult Show(string text, string title, string yesText, string noText, string cancelText);
}
