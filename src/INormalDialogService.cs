/*
 * Shows a message with the chosen buttons and returns a NormalDialogResult.
 */
namespace SpriteEditor
{
    internal interface INormalDialogService
    {
        NormalDialogResult Show(DialogButtonType type, string text);
    }
}
