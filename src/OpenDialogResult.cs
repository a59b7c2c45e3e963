// The program's dialogs (Domain.Dialog) use the same result under its Sq name.
global using SqOpenDialogResult = SpriteEditor.OpenDialogResult;

namespace SpriteEditor
{
    /// <summary>
    /// FilePath is only meaningful when Success is true.
    /// </summary>
    internal struct OpenDialogResult
    {
        public readonly bool Success;
        public readonly FilePath FilePath;
        public bool IsOK => Success;

        public OpenDialogResult(bool success, FilePath filePath)
        {
            Success = success;
            FilePath = filePath;
        }

        public OpenDialogResult(bool success, string filePath) : this(success, new FilePath(filePath))
        {
        }
    }
}
