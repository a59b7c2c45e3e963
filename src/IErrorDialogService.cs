/*
 * Shows an error message with the chosen buttons and returns the answer as an ErrorDialogResult.
 */
namespace SpriteEditor
{
    internal interface IErrorDialogService
    {
        ErrorDialogResult Show(DialogButtonType type, string text);
    }
}
