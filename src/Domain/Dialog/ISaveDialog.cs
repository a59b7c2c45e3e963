/*
 * Save-side counterpart of IOpenDialog with the same overloads, returning SqSaveDialogResult.
 */
namespace SpriteEditor.Domain.Dialog;
interface ISaveDialog {
    SqSaveDialogResult Show(SqFileType type);
    SqSaveDialogResult Show(SqFileType type, FilePath initialPath);
}
