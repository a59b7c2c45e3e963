/*
 * Both Show overloads take a SqFileType, and the second also takes an initial path.
 */
namespace SpriteEditor.Domain.Dialog;

/// <summary>
/// 開くダイアログ
/// </summary>
internal interface IOpenDialog {
    SqOpenDialogResult Show(SqFileType type);
    SqOpenDialogResult Show(SqFileType type, FilePath initialPath);
}
