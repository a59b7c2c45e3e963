// The program's dialogs (Domain.Dialog) use the same result under its Sq name.
global using SqSaveDialogResult = SpriteEditor.SaveDialogResult;

namespace SpriteEditor
{
    /// <summary>
    /// FilePath is only meaningful when Success is true.
    /// </summary>
    internal struct SaveDialogResult
    {
        public readonly bool Success;
        public readonly FilePath FilePath;
        public bool IsOK => Success;

        public SaveDialogResult(bool success, FilePath filePath)
        {
            Success = success;
            FilePath = filePath;
        }

        public SaveDialogResult(bool success, string filePath) : this(success, new FilePath(filePath))
        {
        }
    }
}
