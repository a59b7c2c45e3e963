/*
 * Cancel is the first member, so it is the default value (0).
 */
namespace SpriteEditor.Domain.Dialog;

internal enum SqDialogResult {
    Cancel,
    Yes,
    No,
}
