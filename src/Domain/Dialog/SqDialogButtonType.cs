/*
 * Button combinations for dialogs, from a lone OK to three-button sets.
 */
namespace SpriteEditor.Domain.Dialog;

internal enum SqDialogButtonType {
    OK,
    OKCancel,
    YesNo,
    YesNoCancel,
    SaveDontSaveCancel,
}
