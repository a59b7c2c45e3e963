/*
 * File type passed to the Show methods of the open and save dialogs.
 */
namespace SpriteEditor.Domain.Dialog;

internal enum SqFileType {
    All,
    Canvas,
    CanvasOnly,
    ImageOnly,
}
